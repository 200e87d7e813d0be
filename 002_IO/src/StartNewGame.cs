/*
 * Switches the menu to level select once when a saved flag asks, and on click loads level1 or the
 * level select scene by saved progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartNewGame : MonoBehaviour
{
	public GameObject loadingScreen;
	public GameObject mainMenu;
	public GameObject levelSelect;
	public List<EventDelegate> onClick = new List<EventDelegate>();	



	void Start ()
	{	
		if(PlayerPrefs.GetInt("LoadLevelSelect")==1)
		{
			// Clearing the flag means later starts show the main menu again.
			PlayerPrefs.SetInt("LoadLevelSelect", 0);
			mainMenu.SetActive(false);
			levelSelect.SetActive(true);
		}
	}


	void Update ()
	{	
		

	}

	public void Clicker()
	{
		// An unset key reads as 0, so new players go straight to level1.
		if(PlayerPrefs.GetInt("levelMax")<=1)
		{
			if (loadingScreen != null){
				loadingScreen.SetActive(true);
			}
			Application.LoadLevelAsync("level1");
		}
		else{
			if (loadingScreen != null){
				loadingScreen.SetActive(true);
			}
			Application.LoadLevelAsync("LevelSelect");
		}
	}

}
