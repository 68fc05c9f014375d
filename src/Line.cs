using UnityEngine;

public class Line : MonoBehaviour {

    public Vector3 originPosition;


    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Spawns the given prefab at this segment's position. The segment's rotation is not copied.
    /// </summary>
    public void Zangeki(GameObject obj)
    {
        GameObject zangeki =  Instantiate(obj);
        zangeki.transform.localPosition = gameObject.transform.localPosition;
    }
}
