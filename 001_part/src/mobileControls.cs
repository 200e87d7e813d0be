/*
 * Positions five on-screen control GUITextures, found as children named brake, throttle, left,
 * right and ollie, by rescaling a layout given in a 1024 by 768 frame to the current screen. Start
 * first checks a local flag fixed at false, so it always queues its children and its own object
 * for destruction; Object.Destroy takes effect after the current frame's updates, so the lookups
 * and layout that follow still run. Widths and x positions scale by Screen.width / 1024 and
 * heights and y positions by Screen.height / 768, in integer pixels.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class mobileControls : MonoBehaviour
{
    public GameObject bracke;

    public GameObject throttle;

    public GameObject left;

    public GameObject right;

    public GameObject ollie;

    /// <summary>
    /// The standard fields are sizes and positions in the 1024 by 768 frame; the ratio and ration
    /// fields hold them converted to screen pixels in Start.
    /// </summary>
    private int standardWidthSizeBrackeAndThrottle = 130;

    private int standardHeightSizeThrottle = 340;

    private int standardHeightSizeBracke = 200;

    private int standardUpArrowYPos = 150;

    private int standardUpArrowXPos = 90;

    /// <summary>
    /// The brake and throttle x positions are floats, so their conversion is cast to int instead of
    /// using integer division.
    /// </summary>
    private float standardxPosBracke = 728.6f;

    private float standardxPosThrottle = 878.6f;

    private int standardyPosBracke = 70;

    private int standardyPosThrottle = 40;

    private int standardSizeArrows = 120;

    private int standardxPosLeftArrows = 15;

    private int standardxPosRightArrows = 170;

    private int standardyPosArrows = 22;

    private int ratioXsize;

    private int ratioYsize;

    private int ratioYsizeBrake;

    private int ratioYposBrake;

    private int rationXposThrottle;

    private int rationXposBracke;

    private int ratioSizeArrows;

    private int rationYPosArrows;

    private int rationXPosLeftArrow;

    private int rationXPosRightArrow;

    private int ratioYPositionUpArrow;

    private int ratioXPositionUpArrow;

    private int ratioYPosThrottle;

    public virtual void Start()
    {
        bool mobileControlsEnabled = false;
        if (!mobileControlsEnabled)
        {
            IEnumerator enumerator = base.transform.GetEnumerator();
            while (enumerator.MoveNext())
            {
                object current = enumerator.Current;
                Transform child = (Transform)((!(current is Transform)) ? Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform)) : current);
                UnityEngine.Object.Destroy(child.gameObject);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
            }
            UnityEngine.Object.Destroy(base.gameObject);
        }
        this.bracke = base.transform.FindChild("brake").gameObject;
        this.throttle = base.transform.FindChild("throttle").gameObject;
        this.left = base.transform.FindChild("left").gameObject;
        this.right = base.transform.FindChild("right").gameObject;
        this.ollie = base.transform.FindChild("ollie").gameObject;
        // Arrow size comes from the width alone and is used for both sides, so the ollie, left and
        // right buttons stay square: 2048 wide gives 2048 * 120 / 1024 = 240, and 800 wide gives
        // 93.75, truncated to 93.
        this.ratioSizeArrows = Screen.width * this.standardSizeArrows / 0x400;
        this.rationYPosArrows = Screen.height * this.standardyPosArrows / 0x300;
        this.ratioYposBrake = Screen.height * this.standardyPosBracke / 0x300;
        this.ratioYPositionUpArrow = Screen.height * this.standardUpArrowYPos / 0x300;
        this.ratioXPositionUpArrow = Screen.width * this.standardUpArrowXPos / 0x400;
        this.ratioYPosThrottle = Screen.height * this.standardyPosThrottle / 0x300;
        this.ratioXsize = Screen.width * this.standardWidthSizeBrackeAndThrottle / 0x400;
        this.ratioYsize = Screen.height * this.standardHeightSizeThrottle / 0x300;
        this.ratioYsizeBrake = Screen.height * this.standardHeightSizeBracke / 0x300;
        // Float multiplication, then truncation: 1280 * 878.6 / 1024 = 1098.25, stored as 1098.
        this.rationXposThrottle = (int)(Screen.width * this.standardxPosThrottle / 0x400);
        this.rationXposBracke = (int)(Screen.width * this.standardxPosBracke / 0x400);
        this.rationXPosLeftArrow = Screen.width * this.standardxPosLeftArrows / 0x400;
        this.rationXPosRightArrow = Screen.width * this.standardxPosRightArrows / 0x400;

        GUITexture throttleTexture = (GUITexture)this.throttle.GetComponent(typeof(GUITexture));
        GUITexture brakeTexture = (GUITexture)this.bracke.GetComponent(typeof(GUITexture));
        GUITexture ollieTexture = (GUITexture)this.ollie.GetComponent(typeof(GUITexture));
        GUITexture leftTexture = (GUITexture)this.left.GetComponent(typeof(GUITexture));
        GUITexture rightTexture = (GUITexture)this.right.GetComponent(typeof(GUITexture));

        // Each Rect field is written on a local copy and assigned back to pixelInset, then re-read
        // before the next change, so every edit lands on the texture.
        Rect inset = throttleTexture.pixelInset;
        inset.width = this.ratioXsize;
        throttleTexture.pixelInset = inset;
        inset = throttleTexture.pixelInset;
        inset.height = this.ratioYsize;
        throttleTexture.pixelInset = inset;
        inset = throttleTexture.pixelInset;
        inset.y = this.ratioYPosThrottle;
        throttleTexture.pixelInset = inset;

        // Brake and throttle share one width; the brake uses its own shorter height.
        inset = brakeTexture.pixelInset;
        inset.width = this.ratioXsize;
        brakeTexture.pixelInset = inset;
        inset = brakeTexture.pixelInset;
        inset.height = this.ratioYsizeBrake;
        brakeTexture.pixelInset = inset;

        inset = throttleTexture.pixelInset;
        inset.x = this.rationXposThrottle;
        throttleTexture.pixelInset = inset;

        // The brake gets both x and y here; its x sits 150 reference units left of the throttle's,
        // 728.6 against 878.6.
        inset = brakeTexture.pixelInset;
        inset.x = this.rationXposBracke;
        brakeTexture.pixelInset = inset;
        inset = brakeTexture.pixelInset;
        inset.y = this.ratioYposBrake;
        brakeTexture.pixelInset = inset;

        inset = ollieTexture.pixelInset;
        inset.width = this.ratioSizeArrows;
        ollieTexture.pixelInset = inset;
        inset = ollieTexture.pixelInset;
        inset.height = this.ratioSizeArrows;
        ollieTexture.pixelInset = inset;
        inset = ollieTexture.pixelInset;
        inset.x = this.ratioXPositionUpArrow;
        ollieTexture.pixelInset = inset;
        inset = ollieTexture.pixelInset;
        inset.y = this.ratioYPositionUpArrow;
        ollieTexture.pixelInset = inset;

        inset = leftTexture.pixelInset;
        inset.width = this.ratioSizeArrows;
        leftTexture.pixelInset = inset;
        inset = leftTexture.pixelInset;
        inset.height = this.ratioSizeArrows;
        leftTexture.pixelInset = inset;

        inset = rightTexture.pixelInset;
        inset.width = this.ratioSizeArrows;
        rightTexture.pixelInset = inset;
        inset = rightTexture.pixelInset;
        inset.height = this.ratioSizeArrows;
        rightTexture.pixelInset = inset;

        // The left and right arrows only get new x and y values and share one y, while the ollie
        // is placed from the separate up-arrow values.
        inset = leftTexture.pixelInset;
        inset.x = this.rationXPosLeftArrow;
        leftTexture.pixelInset = inset;

        inset = rightTexture.pixelInset;
        inset.x = this.rationXPosRightArrow;
        rightTexture.pixelInset = inset;
        inset = rightTexture.pixelInset;
        inset.y = this.rationYPosArrows;
        rightTexture.pixelInset = inset;

        inset = leftTexture.pixelInset;
        inset.y = this.rationYPosArrows;
        leftTexture.pixelInset = inset;
    }
}
