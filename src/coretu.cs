using UnityEngine;
using System.Collections;

public class coretu : MonoBehaviour {
    public GameObject joystick;
	// Use this for initialization
	void Start () {
        StartCoroutine("HideJoystick");
	}

    // Update is called once per frame
    void Update () {
      
       }

    IEnumerator HideJoystick()

    {
        // Hides the joystick two seconds after start, counted in scaled time.
        yield return new WaitForSeconds(2.00f);
        joystick.SetActive(false);
  }

	}
