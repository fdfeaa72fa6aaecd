/*
 * Runs the level countdown and the pause, fail, retry and home controls. Start sets timeLeft from
 * the saved "level_number" and starts LoseTime, which takes one second off per second of scaled
 * time. Update shows the time left each frame. Once the time reaches zero, it stops the countdown,
 * shows the time-up object and starts Load, which shows the fail panel two seconds later. The ads
 * flag is shared by Update and Pause, so this component triggers the interstitial logic at most
 * once.
 */
using UnityEngine;
using System.Collections;
using admob;
using UnityEngine.UI;

public class Timerrs : MonoBehaviour
{
    /// <summary>
    /// The default of 90 stays in effect only when "level_number" is outside 0 to 14.
    /// </summary>
    public int timeLeft = 90; //Seconds Overall
    public AudioSource click;
    public GameObject pausepanel,timeup,loading;
    public Text countdownText;
    public GameObject failpanel;
    public bool paused;
  public static bool timerstart;
    private bool ads;

    // Use this for initialization
    void Start()
    {
       // The first decrement comes only after a one-second wait, so the countdown starts from the
       // level-based value set below.
       StartCoroutine("LoseTime");
      timerstart = false;
       
        // Time scale and listener volume are global and survive scene loads, so a slowdown or mute
        // left by an earlier screen is undone here.
        Time.timeScale = 1f;
        AudioListener.volume = 1;
        paused = false;

        // The chain works out to 120 + 10 * level for levels 0 to 14; for example, level 5 gives
        // 170 seconds.
        if (PlayerPrefs.GetInt("level_number") == 0)
            timeLeft = 120;

        else if(PlayerPrefs.GetInt("level_number") == 1)
            timeLeft = 130;

        else if (PlayerPrefs.GetInt("level_number") == 2)
            timeLeft = 140;

        else if (PlayerPrefs.GetInt("level_number") == 3)
            timeLeft = 150;

        else if (PlayerPrefs.GetInt("level_number") == 4)
            timeLeft = 160;

        else if (PlayerPrefs.GetInt("level_number") == 5)
            timeLeft = 170;

        else if (PlayerPrefs.GetInt("level_number") == 6)
            timeLeft = 180;

        else if (PlayerPrefs.GetInt("level_number") == 7)
            timeLeft = 190;

        else if (PlayerPrefs.GetInt("level_number") == 8)
            timeLeft = 200;

        else if (PlayerPrefs.GetInt("level_number") == 9)
            timeLeft = 210;

        else if (PlayerPrefs.GetInt("level_number") == 10)
            timeLeft = 220;

        else if (PlayerPrefs.GetInt("level_number") == 11)
            timeLeft = 230;

        else if (PlayerPrefs.GetInt("level_number") == 12)
            timeLeft = 240;

        else if (PlayerPrefs.GetInt("level_number") == 13)
            timeLeft = 250;

        else if (PlayerPrefs.GetInt("level_number") == 14)
            timeLeft = 260;
    }

    // Update is called once per frame
    void Update()
    {

        // timeLeft / 60 is already integer division, so 130 gives minutes 2 and seconds 10, shown
        // as "2:10"; seconds are not zero-padded, so 125 shows "2:5".
        float minutes = Mathf.Floor(timeLeft / 60);
        float seconds = timeLeft % 60;
        countdownText.text = (minutes + ":" + seconds);
        if (timeLeft<=0)
        {
            StopCoroutine("LoseTime");
            StartCoroutine("Load");
            timeup.SetActive(true);
            if (!ads)
            {
                ads = true;
                if (admob.Admob.Instance().isInterstitialReady())
                {
                    admob.Admob.Instance().showInterstitial();
                    admob.Admob.Instance().loadInterstitial();
                }

                else
                    admob.Admob.Instance().loadInterstitial();
            }
        }



    }
    IEnumerator LoseTime()
    {
        while (true)
        {
            // Scaled time: while paused at a scale of 0.0001, the countdown effectively stops.
            yield return new WaitForSeconds(1);
            timeLeft--;
        }
    }
    IEnumerator Load()
    {
        yield return new WaitForSeconds(2f);
        failpanel.SetActive(true);
    }
    public void resume()
    {
        AudioListener.volume = 1;

        pausepanel.SetActive(false);
        Time.timeScale = 1f;
        click.Play();
    }
    public static bool decrease = true;
    public void Pause()
    {
        AudioListener.volume = 0;
        pausepanel.SetActive(true);
        // The game is nearly frozen until resume sets the scale back to 1; an ad handled here sets
        // the shared ads flag, so none follows at time-up.
        Time.timeScale = 0.0001f;
        click.Play();
       AudioListener.volume = 0;
        pausepanel.SetActive(true);
        Time.timeScale = 0.0001f;
        if (!ads)
        {
            ads = true;
            if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                admob.Admob.Instance().loadInterstitial();
            }

            else
                admob.Admob.Instance().loadInterstitial();
        }
    }

    public void retry()
    {
       
        AudioListener.volume = 1;
        Application.LoadLevel("Gameplay");
        click.Play();
    }

    public void home()
    {
        loading.SetActive(true);
        // Normal speed is restored before leaving, because the paused time scale would otherwise
        // carry over into the "ui" scene.
        Time.timeScale = 1;
        Application.LoadLevel("ui");
        click.Play();
    }
}
