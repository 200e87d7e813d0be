/*
 * Captures one screenshot named "Logs.png" at four times the screen resolution when the component
 * starts.
 */
using UnityEngine;

public class ScreenShotter : MonoBehaviour {
	void Start() {
		Application.CaptureScreenshot( "Logs.png", 4);
	}

	void Update () {
		
	}
}
