using UnityEngine;

public class Sakura : MonoBehaviour {

    int count;
	// Use this for initialization
	void Start () {
        count = 0;
	}
	
	// Update is called once per frame
	void Update () {
        count++;
        // Destroys itself after 9 frames, so its lifetime depends on frame rate.
        if (count > 8) { Destroy(gameObject); }
	}
}
