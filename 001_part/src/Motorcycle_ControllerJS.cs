using System;
using UnityEngine;

[Serializable]
public class Motorcycle_ControllerJS : MonoBehaviour
{
    public static bool crashed;

    public virtual void Start()
    {
        // A level starts uncrashed; the bike's physics sets this when the rider falls.
        Motorcycle_ControllerJS.crashed = false;
    }
}
