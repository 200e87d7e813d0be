/*
 * A level-select button: Start compares its level number with the highest unlocked level saved in
 * PlayerPrefs and shows either the lock or the label. LoadLevel, once unlocked, hides the menu
 * pages, captions and root-level extras, shows the loading screen and loads the level
 * asynchronously.
 */
using UnityEngine;

public class LevelButtonScript : MonoBehaviour {

    public int LevelName;
    public GameObject Lock;
    public GameObject Label;
    public GameObject LoadScreen;
    /// <summary>
    /// Stays true until Start unlocks it, so LoadLevel does nothing for locked buttons.
    /// </summary>
    bool LevelLocked = true;

    void Start()
    {
        // GetInt returns 0 for a missing key, so on first run level 1 is seeded as unlocked.
        if (PlayerPrefs.GetInt("levelMax") == 0) {
            PlayerPrefs.SetInt("levelMax", 1);
        }
        // With levelMax 3, buttons 1 to 3 unlock; button 4 keeps its lock and hides its label.
        if (LevelName <= PlayerPrefs.GetInt("levelMax")) {
            Lock.SetActive(false);
            LevelLocked = false;
        }
        else
        {
            Label.SetActive(false);
        }
    }

    public void LoadLevel()
    {
        if (!LevelLocked)
        {
            // GameObject.Find returns only active objects, so pages already hidden are skipped.
            if (GameObject.Find("LevelPage1"))
            {
                GameObject.Find("LevelPage1").SetActive(false);
            }
            if (GameObject.Find("LevelPage2"))
            {
                GameObject.Find("LevelPage2").SetActive(false);
            }
            if (GameObject.Find("LevelPage3"))
            {
                GameObject.Find("LevelPage3").SetActive(false);
            }
            if (GameObject.Find("LevelSelectCaption"))
            {
                GameObject.Find("LevelSelectCaption").SetActive(false);
            }
            // These are looked up by name under the root of this button's hierarchy, not
            // scene-wide.
            if (this.transform.root.FindChild("Mute"))
            {
                this.transform.root.FindChild("Mute").gameObject.SetActive(false);
            }
            if (this.transform.root.FindChild("AdvertFrame"))
            {
                this.transform.root.FindChild("AdvertFrame").gameObject.SetActive(false);
            }
            if (this.transform.root.FindChild("Advert"))
            {
                this.transform.root.FindChild("Advert").gameObject.SetActive(false);
            }
            if (this.transform.root.FindChild("MoreGames"))
            {
                this.transform.root.FindChild("MoreGames").gameObject.SetActive(false);
            }
            LoadScreen.SetActive(true);
            // LevelName is passed as the scene build index.
            Application.LoadLevelAsync(LevelName);
        }

    }
}
