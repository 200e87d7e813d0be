using System;
using UnityEngine;

[Serializable]
public class BodyTriggerJS : MonoBehaviour
{
    public static bool finish;

    public virtual void Start()
    {
        // A level starts unfinished; the body's trigger sets this when the finish is reached.
        BodyTriggerJS.finish = false;
    }
}
