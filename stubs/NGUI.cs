// Stand-in for the NGUI user-interface plug-in: a label's text, and the click delegates a button holds.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class EventDelegate { }
