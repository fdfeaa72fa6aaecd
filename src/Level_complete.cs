/*
 * Completes a level when an object tagged "comp" enters this trigger. The trigger handler swaps
 * every damaged door object for its intact one, hides the arrow and timer, shows the
 * congratulation object, sets a static flag on look1 and starts Load. Load raises the saved
 * "level_number" at most once per component. After six seconds it slows time, shows the completion
 * panel and handles an interstitial ad once. LoadMenu sets the static isnextclick flag, loads the
 * "ui" scene and restores normal time.
 */
using UnityEngine;
using System.Collections;

public class Level_complete : MonoBehaviour {
    public GameObject timer;
    public GameObject arrow;

    public static bool isnextclick;
    public GameObject congragulation;
    public GameObject o4_door, DamagedDoor4,o3_door, DamagedDoor3,o2_door, DamagedDoor2,o1_door, DamagedDoor1,o_door, DamagedDoor;

    public GameObject door_ori, door_dam, dam_door, orignl_door, Level_complet, dami_door, orignal_door, dami_door1, orignal_door1,dmadoor4;

    private bool ads;
    public bool pendingLevelIncrement = true;
    
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }
    /// <summary>
    /// Fires on every trigger entry, so a second "comp" entry starts another Load;
    /// pendingLevelIncrement and ads stop the level bump and ad from repeating.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "comp")
        {
            arrow.SetActive(false);
            door_ori.SetActive(true);
            door_dam.SetActive(false);
            dam_door.SetActive(false);
            orignl_door.SetActive(true);
            dami_door.SetActive(false);
            orignal_door.SetActive(true);
            dami_door1.SetActive(false);
            o_door.SetActive(true);
            DamagedDoor.SetActive(false);
            orignal_door1.SetActive(true);
            o1_door.SetActive(true);
            DamagedDoor1.SetActive(false);
            o2_door.SetActive(true);
            DamagedDoor2.SetActive(false);
            o3_door.SetActive(true);
            DamagedDoor3.SetActive(false);
            o4_door.SetActive(true);
            DamagedDoor4.SetActive(false);
            dmadoor4.SetActive(false);
            congragulation.SetActive(true);
            timer.SetActive(false);
            StartCoroutine("Load");
            look1.TargetAchieve = true;
        }
    }
    IEnumerator Load()
    {
        if (pendingLevelIncrement)
        {
            // A stored 13 becomes 14, while 14 or more stays unchanged, so this never pushes the
            // number past 14.
            if (PlayerPrefs.GetInt("level_number") < 14)
            {
                PlayerPrefs.SetInt("level_number", PlayerPrefs.GetInt("level_number") + 1);
            }
            pendingLevelIncrement = false;
    }

        // The wait runs in scaled time, so it must come before the slowdown; at a time scale of
        // 0.001 the same wait would last about 6000 real seconds.
        yield return new WaitForSeconds(6.00f);
        Time.timeScale = 0.001f;
        Level_complet.SetActive(true);
        if (!ads)
        {
            ads = true;
            // A ready interstitial is shown and another is requested at once; if none is ready,
            // one is only requested.
            if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                admob.Admob.Instance().loadInterstitial();
            }

            else
                admob.Admob.Instance().loadInterstitial();
        }
    }
    public void LoadMenu()
    {
        isnextclick = true;
        Application.LoadLevel("ui");
        // Time.timeScale is global and persists across scene loads, so it is restored to 1 here.
        Time.timeScale = 1;
    }
}
