/*
 * Turns img on and off every six seconds; each method schedules the other, starting six seconds
 * after Start.
 */
using UnityEngine;

public class eyesbliking : MonoBehaviour {
    public GameObject img;
	// Use this for initialization
	void Start () {
        Invoke("eyesblink", 6f);

    }

   public void eyesblink()
    {
        img.SetActive(true);
        Invoke("eyesblink2", 6f);
    }

   public void eyesblink2()
    {
        
        img.SetActive(false);
        Invoke("eyesblink", 6f);
    }
}
