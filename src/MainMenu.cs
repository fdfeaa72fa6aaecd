/*
 * Runs the main menu: it switches between the main and level-selection panels, unlocks level
 * buttons from saved progress, and on a level pick saves the number, loads the gameplay scene and
 * tries one interstitial ad. Progress is kept in PlayerPrefs as level_number, the chosen level,
 * and levelCount, the highest unlocked index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using admob;

public class MainMenu : MonoBehaviour
{
    public AudioSource sound;
    public GameObject Loding;
    public GameObject mainpanel, levelselection;
    public Button[] Levelbtn;

    bool ads;

    void Awake()
    {
        AudioListener.volume = 1.0f;
        Time.timeScale = 1.0f;
        // When the static isnextclick flag is set, the menu opens straight on level selection and
        // clears the flag, so a later visit starts on the main panel.
        if (Level_complete.isnextclick == true)
        {
            mainpanel.SetActive(false);
            levelselection.SetActive(true);
            Level_complete.isnextclick = false;
        }
        // levelCount only rises to match level_number, and missing keys read as 0. Example:
        // levelCount 2 and level_number 4 unlock buttons 0 to 4 and colour button 4 green.
        if (PlayerPrefs.GetInt("levelCount") < PlayerPrefs.GetInt("level_number"))
        {
            PlayerPrefs.SetInt("levelCount", PlayerPrefs.GetInt("level_number"));
        }
        for (int i = 0; i <= PlayerPrefs.GetInt("levelCount"); i++)
        {
            Levelbtn[i].interactable = true;
        }

        Levelbtn[PlayerPrefs.GetInt("levelCount")].GetComponent<Image>().color = Color.green;   
    }
    void Update()
    {
    }
    public void select(int num)
    {
        PlayerPrefs.SetInt("level_number", num);
        Loding.SetActive(true);
        SceneManager.LoadScene("gameplay");
        sound.Play();

        // ads belongs to this instance, so each menu instance tries at most one interstitial; if
        // none is ready, it only requests a load.
        if (!ads)
        {
            ads = true;
            if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
                Admob.Instance().loadInterstitial();
            }
            else
            {
                Admob.Instance().loadInterstitial();
            }
        } 


    }
    public void play()
    {
        mainpanel.SetActive(false);
        levelselection.SetActive(true);
        sound.Play();
    }
    public void back()
    {
        levelselection.SetActive(false);
        mainpanel.SetActive(true);
        sound.Play();
    }
    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Alvorix.Free.Forest.Horror");
    }
    public void privcy()
    {
        Application.OpenURL("https://sites.google.com/view/alvorix/");
    }
}
