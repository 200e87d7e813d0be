/*
 * Keeps one overlay object alive across scene loads and drives its screens each frame from
 * game-wide static flags: BodyTriggerJS.finish shows the win screen, using the last-level variant
 * on scene 20, and possibly the rate prompt, while Motorcycle_ControllerJS.crashed shows the
 * restart screen unless the level is finished. Button handlers request an interstitial ad before
 * loading a scene. The rate-prompt level index is kept in PlayerPrefs so it persists between runs.
 */
using System;
using UnityEngine;

[Serializable]
public class inGameMenuManagerNew : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance, so the first Start keeps its object across loads and any later
    /// copy, such as one in a reloaded scene, destroys its own object.
    /// </summary>
    [NonSerialized]
    private static bool created;

    public GameObject WinScreen;

    public GameObject WinScreenLastLevel;

    public GameObject RestartScreen;

    public Camera myCamera;

    public GameObject MenuBackground;

    public GameObject RateUsScreen;

    public int RateMeScreenReminder;

    public string StoreLink;

    public GameObject MobileControllsManager;

    public virtual void Start()
    {
        // A missing key reads as 5, and a stored 0 is also reset to 5.
        this.RateMeScreenReminder = PlayerPrefs.GetInt("RateMeScreenReminder", 5);
        if (this.RateMeScreenReminder == 0)
        {
            PlayerPrefs.SetInt("RateMeScreenReminder", 5);
            this.RateMeScreenReminder = 5;
        }
        if (!created)
        {
            UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
            created = true;
        }
        else
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    public virtual void Update()
    {
        if (this.MobileControllsManager == null)
        {
            this.MobileControllsManager = GameObject.Find("MobileControlsManager");
        }
        if (BodyTriggerJS.finish)
        {
            if (Application.loadedLevel != 20)
            {
                this.WinScreen.SetActive(true);
            }
            else
            {
                this.WinScreenLastLevel.SetActive(true);
            }
            // The prompt appears when the finished scene index equals the reminder, e.g. 5 by
            // default; RemindMelater pushes it to 10, while RateMe and NoThanks set it to 25.
            if (((this.RateMeScreenReminder == Application.loadedLevel) && (Application.loadedLevel != 0)) && (Application.platform == RuntimePlatform.Android))
            {
                this.RateUsScreen.SetActive(true);
            }
            else
            {
                this.RateUsScreen.SetActive(false);
            }
        }
        else
        {
            this.WinScreen.SetActive(false);
            this.WinScreenLastLevel.SetActive(false);
            this.RateUsScreen.SetActive(false);
        }
        if (Motorcycle_ControllerJS.crashed && !BodyTriggerJS.finish)
        {
            this.RestartScreen.SetActive(true);
        }
        else
        {
            this.RestartScreen.SetActive(false);
        }
        // Runs after the checks above, so on scenes 0 and 21 the restart and win screens stay
        // hidden whatever the flags say; the rate screen is not touched here.
        if ((Application.loadedLevel == 0) || (Application.loadedLevel == 0x15))
        {
            this.RestartScreen.SetActive(false);
            this.WinScreen.SetActive(false);
            this.WinScreenLastLevel.SetActive(false);
        }
    }

    public virtual void LoadLevelSelectScreen()
    {
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel("menu");
        PlayerPrefs.SetInt("LoadLevelSelect", 1);
    }

    public virtual void LoadMainMenu()
    {
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel("menu");
        PlayerPrefs.SetInt("LoadLevelSelect", 0);
    }

    public virtual void Restart()
    {
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void LoadNextLevel()
    {
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public virtual void RateMe()
    {
        PlayerPrefs.SetInt("RateMeScreenReminder", this.RateMeScreenReminder = 0x19);
        Application.OpenURL(this.StoreLink);
    }

    public virtual void RemindMelater()
    {
        // The compound assignment yields the new value, so the field and the stored key both move
        // ahead by five, e.g. from 5 to 10.
        PlayerPrefs.SetInt("RateMeScreenReminder", this.RateMeScreenReminder += 5);
    }

    public virtual void NoThanks()
    {
        PlayerPrefs.SetInt("RateMeScreenReminder", this.RateMeScreenReminder = 0x19);
    }

    public virtual void OnLevelWasLoaded(int index)
    {
        // Unity calls this after each scene load; the persistent camera is active only on scene 1.
        if (index != 1)
        {
            this.myCamera.gameObject.SetActive(false);
        }
        else
        {
            this.myCamera.gameObject.SetActive(true);
        }
    }
}
