/*
 * Drives a level-select scene whose clickable objects are named by scene index. Start disables the
 * MeshRenderer on objects 1 through the saved levelMax and sizes an optional loading screen to
 * fill the display, centred. Update loads the scene named by any clicked or tapped object whose
 * renderer is disabled, and returns to the menu scene on the undo object or the Escape key.
 */
using System;
using UnityEngine;

[Serializable]
public class select_level_menu : MonoBehaviour
{
    public GameObject loadingScreen;

    public virtual void Start()
    {
        // GetInt returns 0 for a missing key, so a first run starts with level 1 available.
        if (PlayerPrefs.GetInt("levelMax") == 0)
        {
            PlayerPrefs.SetInt("levelMax", 1);
        }
        // With levelMax 3 the objects named 1, 2 and 3 get their renderers turned off; a disabled
        // renderer is what Update treats as selectable.
        for (int i = 1; i < PlayerPrefs.GetInt("levelMax") + 1; i++)
        {
            ((MeshRenderer)GameObject.Find(i.ToString()).GetComponent(typeof(MeshRenderer))).enabled = false;
        }
        if (loadingScreen != null)
        {
            GUITexture loadingTexture = (GUITexture)this.loadingScreen.GetComponent(typeof(GUITexture));
            int height = Screen.height * 480 / 480;
            Rect pixelInset = loadingTexture.pixelInset;
            pixelInset.height = height;
            loadingTexture.pixelInset = pixelInset;
            // The inset origin is moved back by half the size, computed after the size is written back,
            // so the texture is centred on its position.
            float halfHeight = loadingTexture.pixelInset.height / 2;
            pixelInset = loadingTexture.pixelInset;
            pixelInset.y = -halfHeight;
            loadingTexture.pixelInset = pixelInset;
            int width = Screen.width * 800 / 800;
            pixelInset = loadingTexture.pixelInset;
            pixelInset.width = width;
            loadingTexture.pixelInset = pixelInset;
            float halfWidth = loadingTexture.pixelInset.width / 2;
            pixelInset = loadingTexture.pixelInset;
            pixelInset.x = -halfWidth;
            loadingTexture.pixelInset = pixelInset;
        }
    }

    public virtual void Update()
    {
        RaycastHit raycastHit = default(RaycastHit);
        // The ray is cast every frame but only acted on when the left button went down in this
        // frame.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out raycastHit) && Input.GetMouseButtonDown(0))
        {
            if (!((MeshRenderer)raycastHit.collider.gameObject.GetComponent(typeof(MeshRenderer))).enabled)
            {
                Application.LoadLevel(int.Parse(raycastHit.collider.gameObject.name));
            }
            if (raycastHit.collider.gameObject.name == "undo")
            {
                Application.LoadLevel("menu");
            }
        }
        Touch[] touches = Input.touches;
        int index = 0;
        int length = touches.Length;
        while (index < length)
        {
            if (touches[index].phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(touches[index].position);
                RaycastHit touchHit = default(RaycastHit);
                if (Physics.Raycast(ray, out touchHit) && !((MeshRenderer)touchHit.collider.gameObject.GetComponent(typeof(MeshRenderer))).enabled)
                {
                    // Only the touch path turns on the loading screen before loading.
                    if (loadingScreen != null)
                    {
                        loadingScreen.SetActive(true);
                    }
                    Application.LoadLevel(int.Parse(touchHit.collider.gameObject.name));
                }
            }
            index++;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("menu");
        }
    }
}
