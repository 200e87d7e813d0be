// Stand-in for the AdMob ad plug-in: there is no ad network here, so a request is only printed.
using System;

public class AdmobAd
{
    static AdmobAd instance;

    public static AdmobAd Instance() { return instance ?? (instance = new AdmobAd()); }

    public void LoadInterstitialAd(bool option) { Console.WriteLine("AdmobAd interstitial requested"); }
}
