/*
 * Works as a hover-then-press menu button: mouse enter and exit set and clear a hover flag, and
 * while it is set each Fire1 press runs whichever actions are enabled. Restart reloads the current
 * scene, menu loads scene 21, and next advances one scene, wrapping from 20 to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class inGameMenuButton : MonoBehaviour
{
    private bool buttonActive;

    public bool restartButton;

    public bool menuButton;

    public bool nextButton;

    public virtual void Update()
    {
        if (this.buttonActive && Input.GetButtonDown("Fire1"))
        {
            // The flags are checked independently, so an object with several flags set issues
            // several loads on one press.
            if (this.restartButton)
            {
                Application.LoadLevel(Application.loadedLevel);
            }
            if (this.menuButton)
            {
                Application.LoadLevel(0x15);
            }
            if (this.nextButton)
            {
                if (Application.loadedLevel != 20)
                {
                    Application.LoadLevel(Application.loadedLevel + 1);
                }
                else
                {
                    Application.LoadLevel(1);
                }
            }
        }
    }

    public virtual void OnMouseEnter()
    {
        UnityEngine.Debug.Log("Enter");
        this.buttonActive = true;
    }

    public virtual void OnMouseExit()
    {
        UnityEngine.Debug.Log("Exit");
        this.buttonActive = false;
    }
}
