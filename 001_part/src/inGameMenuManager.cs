/*
 * Sets up an end-of-level overlay and maps taps or clicks on it to scene loads. Start swaps the
 * nextLevel texture on scene 20, destroys the MobileControlsManager object and its children if
 * present, and stretches every child GUITexture to cover the screen. Update reads only the first
 * touch in its Began phase, or a left click whose ray hits any collider, and splits the upper
 * screen area in half: the right half advances one scene, with 20 wrapping to 1, and the left half
 * loads scene 21.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class inGameMenuManager : MonoBehaviour
{
    public Texture2D firstLevel;

    public GUITexture finishedLevel;

    public GUITexture failedLevel;

    public virtual void Start()
    {
        // On scene 20 the next button gets the firstLevel texture, which matches the wrap to scene
        // 1 in Update.
        if (Application.loadedLevel == 20)
        {
            ((GUITexture)GameObject.Find("nextLevel").GetComponent(typeof(GUITexture))).texture = this.firstLevel;
        }
        if (GameObject.Find("MobileControlsManager"))
        {
            IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObject.Find("MobileControlsManager"));
            while (enumerator.MoveNext())
            {
                object current = enumerator.Current;
                Transform child = (Transform)((!(current is Transform)) ? Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform)) : current);
                UnityEngine.Debug.Log("here4");
                UnityEngine.Object.Destroy(child.gameObject);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
            }
            UnityEngine.Object.Destroy(GameObject.Find("MobileControlsManager"));
        }
        IEnumerator e = base.transform.GetEnumerator();
        while (e.MoveNext())
        {
            object childObject = e.Current;
            Transform child = (Transform)((!(childObject is Transform)) ? Boo.Lang.Runtime.RuntimeServices.Coerce(childObject, typeof(Transform)) : childObject);
            // Multiplying and dividing by the same constant gives Screen.height back, e.g. 1080 *
            // 768 / 768 = 1080, so each inset ends up as tall and, below, as wide as the screen.
            int height = Screen.height * 0x300 / 0x300;
            // pixelInset hands back a Rect struct copy, so the field is edited on a local and
            // assigned back for the change to reach the texture.
            Rect pixelInset = ((GUITexture)child.gameObject.GetComponent(typeof(GUITexture))).pixelInset;
            pixelInset.height = height;
            ((GUITexture)child.gameObject.GetComponent(typeof(GUITexture))).pixelInset = pixelInset;
            UnityScript.Lang.UnityRuntimeServices.Update(e, child);
            int width = Screen.width * 0x400 / 0x400;
            Rect widthInset = ((GUITexture)child.gameObject.GetComponent(typeof(GUITexture))).pixelInset;
            widthInset.width = width;
            ((GUITexture)child.gameObject.GetComponent(typeof(GUITexture))).pixelInset = widthInset;
            UnityScript.Lang.UnityRuntimeServices.Update(e, child);
        }
    }

    public virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                // Unity screen coordinates start at the bottom-left, so this is the right half
                // above a line one twelfth of the height below the middle: on 1024x768, x > 512
                // and y > 320. A point exactly on x = 512 matches neither branch.
                if ((touch.position.x > (Screen.width / 2)) && (touch.position.y > ((Screen.height / 2) - (Screen.height / 12))))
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
                if ((touch.position.x < (Screen.width / 2)) && (touch.position.y > ((Screen.height / 2) - (Screen.height / 12))))
                {
                    Application.LoadLevel(0x15);
                }
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hitInfo = new RaycastHit();
            // A click only counts when the ray from the cursor hits some collider; which collider
            // is not checked, and the same two screen regions as the touch path then decide the
            // load.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitInfo))
            {
                if ((Input.mousePosition.x > (Screen.width / 2)) && (Input.mousePosition.y > ((Screen.height / 2) - (Screen.height / 12))))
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
                if ((Input.mousePosition.x < (Screen.width / 2)) && (Input.mousePosition.y > ((Screen.height / 2) - (Screen.height / 12))))
                {
                    Application.LoadLevel(0x15);
                }
            }
        }
    }
}
