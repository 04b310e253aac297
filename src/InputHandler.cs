/*
 * Turns single-pointer mouse or touch input into game actions, depending on GameLogic's state.
 * Outside a run, a release below the top tenth of the screen and off UI starts play from the menu,
 * unless the press was recorded on a UI element. During a run it tracks touchDown, its duration
 * and the world-space start, current and end points, which GameLogic reads each frame. Input is
 * ignored in hero selection, and menu taps are blocked during a screen fade.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputHandler : MonoBehaviour
{
    public static InputHandler Instance;
    public bool touchDown;
    public float touchDuration;

    public Vector3 touchStart;
    public Vector3 touchEnd;
    public Vector3 touchPos;

    public float touchStartTime;
    public float touchEndTime;

    private GameObject currentUIGO;

    private int fingerId;

    private void Awake()
    {
        Instance = this;

        // Single touch lets touches come through the mouse-button API used below.
        Input.multiTouchEnabled = false;
        // IsPointerOverGameObject takes a pointer id: -1 for the mouse and 0 for the first touch
        // on mobile.
        fingerId = -1;
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            fingerId = 0;
        }
    }

    private void Update()
    {
        if (GameLogic.Instance.state == GameLogic.STATE.HeroSelection) return;

        if (GameLogic.Instance.state != GameLogic.STATE.GameRunning)
        {
            touchDown = false;

            if (!ScreenFadeInOut.Instance.isFading)
            {
                #region CLICK
                if (Input.GetMouseButtonDown(0))
                {
                    // The top 10% of the screen is excluded; at a screen height of 1920 px, only y
                    // below 1728 counts.
                    if (Input.mousePosition.y < Screen.height * 0.9f)
                    {
                        if (EventSystem.current.IsPointerOverGameObject(fingerId))
                        {
                            // Records a press that began on UI so that its release does not also
                            // count as a play tap.
                            currentUIGO = EventSystem.current.currentSelectedGameObject;
                        }
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    if (Input.mousePosition.y < Screen.height * 0.9f)
                    {
                        if (!EventSystem.current.IsPointerOverGameObject(fingerId))
                        {
                            // Play fires only when nothing was recorded at press time and the
                            // state is Menu; any other release just clears the record.
                            if (currentUIGO == null && GameLogic.Instance.state == GameLogic.STATE.Menu)
                            {
                                MenuLogic.Instance.PressMenuButtonPlay();
                            }
                            else
                            {
                                currentUIGO = null;
                            }
                        }
                        else
                        {
                            currentUIGO = null;
                        }
                    }
                    else
                    {
                        currentUIGO = null;
                    }
            }
                #endregion
            }
        }
        else if (GameLogic.Instance.state == GameLogic.STATE.GameRunning)
        {
            // Grows by scaled frame time, so at gameTimeScale 1.4 it runs faster than real time.
            if (touchDown) touchDuration += Time.deltaTime;

            if (Input.GetMouseButtonDown(0))
            {
                if (Input.mousePosition.y < Screen.height * 0.9f)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(fingerId))
                    {
                        // Touch points are stored in world space through Camera.main.
                        touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        touchDown = true;
                        touchStart = touchPos;
                        touchEnd = touchPos;
                        touchDuration = 0f;
                        // timeSinceLevelLoad is scaled time since the scene loaded.
                        touchStartTime = Time.timeSinceLevelLoad;
                    }
                    else
                    {
                        currentUIGO = EventSystem.current.currentSelectedGameObject;
                    }
                }
            }
            if (Input.GetMouseButton(0))
            {
                touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            if (Input.GetMouseButtonUp(0))
            {
                touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A release clears touchDown wherever it happens, even over UI or in the top
                // strip.
                touchDown = false;
                touchEnd = touchPos;
                touchEndTime = Time.timeSinceLevelLoad;
            }
        }
        else touchDown = false;
    }
}
