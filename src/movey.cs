using UnityEngine;

public class movey : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 100 degrees per second around Z, regardless of frame rate.
        transform.Rotate(0, 0, 100 * Time.deltaTime);
    }
}
