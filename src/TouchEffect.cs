using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// An empty behaviour with no effect of its own.
/// </summary>
public class TouchEffect : MonoBehaviour
{
    // Use this for initialization

    void Start()
    {        

    }

    // Update is called once per frame
    void Update()
    {

    }

}
