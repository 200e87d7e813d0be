/*
 * Loads the "menu" scene asynchronously at start while, each frame, a timer steps a loading label
 * through five text fields at one-second marks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PreloadController : MonoBehaviour {
	private float loadingTimer = 0;

	public string loadingText1;
	public string loadingText2;
	public string loadingText3;
	public string loadingText4;
	public string loadingText5;

	IEnumerator Start() {
		AsyncOperation async = Application.LoadLevelAsync("menu");
		yield return async;
		Debug.Log( "Loading complete" );
	}
	
	void Update() {
		loadingTimer += Time.deltaTime;

		UILabel loadingText = GameObject.FindGameObjectWithTag( "NGUI" ).transform.Find("Loading").transform.Find("LoadingText").GetComponent<UILabel>();

		// The checks are not chained, so the last threshold passed wins: at 3.5 s the label shows
		// loadingText3, and past 5 s it stays on loadingText5.
		if ( loadingTimer >= 1f )
			loadingText.text = loadingText1;
		if ( loadingTimer >= 2f )
			loadingText.text = loadingText2;
		if ( loadingTimer >= 3f )
			loadingText.text = loadingText3;
		if ( loadingTimer >= 4f )
			loadingText.text = loadingText4;
		if ( loadingTimer >= 5f )
			loadingText.text = loadingText5;
	}
}
