/*
 * Logs each button click as an analytics event, then opens a store publisher page via Unity's URL
 * opener.
 */
using UnityEngine;

public class MoreGamesButton : MonoBehaviour {
	public enum Platforms{
		GooglePlay,
		Amazon,
		iTunes,
		WebPlayer,
		WindowsPhone
	}
	public Platforms Platform;
	public void OpenStore(){
		// Each click builds one hit in order: begin it, add its fields, then send it.
		Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		Analytics.gua.addEventCategory("MoreGamesButton");
		Analytics.gua.addScreenName("Clicked");
		Analytics.gua.addSessionControl(false);
		Analytics.gua.sendHit();
		Application.OpenURL("http://www.windowsphone.com/en-GB/store/publishers?publisherId=Sample%20Studio");
	}
}
