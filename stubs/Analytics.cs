// Stand-in for the Google Universal Analytics plug-in: there is no analytics server here, so a hit
// is built from its fields and printed in the measurement protocol's URL-encoded form.
using System;
using System.Collections.Generic;

public class GoogleUniversalAnalytics
{
    public enum HitType { Event }

    readonly List<string> fields = new List<string>();

    public void beginHit(HitType type)
    {
        fields.Clear();
        Add("t", type.ToString().ToLowerInvariant());
    }

    public void addEventCategory(string category) { Add("ec", category); }

    public void addScreenName(string screenName) { Add("cd", screenName); }

    public void addSessionControl(bool start) { Add("sc", start ? "start" : "end"); }

    public void sendHit() { Console.WriteLine("analytics hit " + string.Join("&", fields)); }

    void Add(string key, string value) { fields.Add(key + "=" + Uri.EscapeDataString(value)); }
}

public static class Analytics
{
    public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}
