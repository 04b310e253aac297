/*
 * Covers the screen with the theme's background color and fades it out over a quarter second. A
 * singleton persists across scenes, and its overlay object starts hidden. DoTransition shows the
 * overlay, starts the fade and schedules Disable, which hides it again and clears isFading.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFadeInOut : MonoBehaviour {
    public static ScreenFadeInOut Instance;
    /// <summary>
    /// Stays true from DoTransition until Disable runs, so other code can tell a fade is in
    /// progress.
    /// </summary>
    public bool isFading;

    public Image image;
    public GameObject imageGO;
    
    void Awake() {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            imageGO.SetActive(false);
        } else {
            if (Instance != this) {
                Destroy(gameObject);
            }
        }
    }

    public void DoTransition() {
        image.color = ThemeManager.Instance.themes[ThemeManager.Instance.themeId].gameCameraBackgroundColor;
        imageGO.SetActive(true);
        isFading = true;
        // CrossFadeAlpha only changes the drawn alpha, so it is set back to opaque before each fade.
        image.canvasRenderer.SetAlpha(1f);
        image.CrossFadeAlpha(0f, 0.25f, false);
        CancelInvoke("Disable");
        // Disable is timed to the fade length, and cancelling first means a repeat call restarts
        // the full 0.25 s.
        Invoke("Disable", 0.25f);
    }

    void Disable() {
        imageGO.SetActive(false);
        isFading = false;
    }
}
