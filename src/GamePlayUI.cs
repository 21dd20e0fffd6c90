/*
 * Handles the in-game UI buttons: pause and resume, restart and menu exits, the level end panels,
 * the info screen, rating and promotion links. Each handler first plays the shared button click,
 * but only if SoundManager.instance is not null. Any handler that loads a scene first sets
 * Time.timeScale back to 1, because the time scale is global and would carry a pause into the next
 * scene. Scene 1 is reloaded to replay a level, and scene 0 is loaded to go back to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class GamePlayUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so that other scripts can reach these panels from their Start. If more than one
    /// copy wakes, the last one to run keeps the reference.
    /// </summary>
    public static GamePlayUI _instance;
    public GameObject pauseBtn;
    public GameObject timer, successPanel, failPanel, timesUpPanel, pausePanel, playercarPanel, playerCharacterPanel, objectivPanel, rateUsPanel,vehiclePanel,characterPanel;

    public GameObject mc, fireExting,su,sd,infoscreen;

    void Awake()
    {
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void pause()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // A tiny non-zero scale nearly stops scaled time, which freezes movement and delays
        // scaled-time Invoke calls while the pause panel is open.
        Time.timeScale = .000001f;
        AdsNetwork.ShowNonIncentiveAd("chartboost");
        pausePanel.SetActive(true);
        AndroidModel.AdShowVideoAd();
    }
    public void ActiveInfo()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        infoscreen.SetActive(true);
    }
    public void deActiveInfo()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        infoscreen.SetActive(false);
    }
    public void resume()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Restores normal speed after pause; without this line the game stays almost frozen once
        // the panel closes.
        Time.timeScale = 1f;
        
        pausePanel.SetActive(false);
    }
    
    public void pauseRestart()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Time.timeScale = 1f;
        
        AdsNetwork.ShowNonIncentiveAd("admob");
        SceneManager.LoadScene(1);
    }

    public void pauseMainMenu()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Time.timeScale = 1f;
        
        AdsNetwork.ShowNonIncentiveAd("admob");
        SceneManager.LoadScene(0);
        AndroidModel.AdShowVideoAd();
    }

    public void levelEndMainMenu()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Time.timeScale = 1f;
        
        AdsNetwork.ShowNonIncentiveAd("admob");
        SceneManager.LoadScene(0);
    }

    



    public void levelCompRestart()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Time.timeScale = 1f;
        // Lowers the stored "levelno" by one before reloading scene 1, so a stored 4 becomes 3.
        // LevelsManager chooses which level to build from this key.
        int levelno = PlayerPrefs.GetInt("levelno");
        levelno--;
        PlayerPrefs.SetInt("levelno", levelno);
        AdsNetwork.ShowNonIncentiveAd("admob");
        SceneManager.LoadScene(1);
    }

    public void levelFailRestart()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        Time.timeScale = 1f;
        
        AdsNetwork.ShowNonIncentiveAd("admob");
        SceneManager.LoadScene(1);
    }

    public void next()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        PlayerPrefs.SetInt("levelselection", 1);
        Time.timeScale = 1f;
        
        AdsNetwork.ShowNonIncentiveAd("unity");
        SceneManager.LoadScene(0);
        AndroidModel.AdShowVideoAd();
    }
    public void skipObjective()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // The timer object is shown only once the objective panel is closed. A Timer on that
        // object starts its once-a-second count in Start, which runs the first time the object is
        // active.
        objectivPanel.SetActive(false);
        timer.SetActive(true);
    }
    public void rateUS()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        // Passes a fixed store link to AndroidModel.AdNopLinker, then closes the rating prompt.
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=com.example.app01");

        rateUsPanel.SetActive(false);

    }
    /// <summary>
    /// Closes the rating prompt without opening any link.
    /// </summary>
    public void no()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        rateUsPanel.SetActive(false);
    }
    /// <summary>
    /// The promotion handlers differ only in the link they pass; none of them changes panels, time
    /// scale or scenes.
    /// </summary>
    public void promotionImpossibleTracks()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=com.example.app02");
    }
    public void promotionUSTruck()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=com.example.app03");
    }
    public void promotionPoliceHorse()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=com.example.app04");
    }
    public void promotionCoastGuardBeachRescue()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=com.example.app05");
    }
    public void promotionWaterSurfer()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=com.example.app06");
    }
    public void promotionMonsterHero()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=com.example.app07");
    }
    public void promotionSuperSpider()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=com.example.app08");
    }
    public void promotionCrimeFighter()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();
        }
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=com.example.app09");
    }
}
