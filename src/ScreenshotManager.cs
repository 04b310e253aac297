/*
 * Renders a themed result card near where the car crashed and saves it as a PNG. A singleton
 * camera rig persists across scenes and is parked away from play by OnGameInit. A capture fills in
 * the labels, moves the rig to the crash x position and renders once into renderTexture. The
 * camera is then turned off again. MakePostImage must run after a capture has finished, because it
 * reads whatever renderTexture holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class ScreenshotManager : MonoBehaviour {
    public static ScreenshotManager Instance;
    public Text labelTitle;
    public Text labelLevel;
    public Text labelScore;
    public Text labelBestScore;
    public Camera screenShotCamera;    
    Transform tr;
    public Transform pivotTR;
    public Texture2D imageTexture;    
    public RenderTexture renderTexture;


	void Awake () {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            // tr is set only on the first instance, the one that stays.
            tr = GetComponent<Transform>();
        } else {
            if (Instance != this) {
                Destroy(gameObject);
            }
        }   	        
	}

    void Start() {
        // Sizes the camera from the game camera and screen shape. For example, a 1080 by 1920
        // screen gives 1920 / 1080 × 0.5633803, about 1.0, so the size is close to
        // cameraSizeInGame.
        screenShotCamera.orthographicSize = GameCamera.Instance.cameraSizeInGame * Screen.height / Screen.width * 0.5633803f;
        // The camera stays off until a capture, so it never renders on its own each frame.
        screenShotCamera.enabled = false;
    }



    public void OnGameInit(){
        // Parks the rig far below the level between captures.
        tr.position = new Vector3(0f, -2000f, 0f);
    }


    public void CaptureWithDelay() {
        StartCoroutine(_CaptureWithDelay());
    }

    public void Capture() {
        StartCoroutine(_CaptureNow());
    }

    IEnumerator _CaptureWithDelay() {
        // Waits 0.3 s before capturing.
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(_CaptureNow());
    }
    IEnumerator _CaptureNow() {
        Vector3 __locPos = Vector3.zero;
        // Level 2 moves the pivot back by 10 units on z; other levels keep it at 0.
        if (GameMode.Instance.levelId == 2) {
            __locPos.z = -10f;
        } else {
            __locPos.z = 0f;            
        }
        pivotTR.localPosition = __locPos;
        
        screenShotCamera.backgroundColor = ThemeManager.Instance.themes[ThemeManager.Instance.themeId].gameCameraBackgroundColor;
        labelTitle.color = ThemeManager.Instance.themes[ThemeManager.Instance.themeId].screenShotTextColor;       
        labelLevel.color = ThemeManager.Instance.themes[ThemeManager.Instance.themeId].screenShotTextColor;
        labelLevel.text = "LEVEL " + GameMode.Instance.levelId.ToString();
        labelScore.color = ThemeManager.Instance.themes[ThemeManager.Instance.themeId].screenShotTextColor;        
        labelScore.text = "SCORE " + ScoreManager.Instance.GetCurrentScore().ToString();
        labelBestScore.color = ThemeManager.Instance.themes[ThemeManager.Instance.themeId].screenShotTextColor;

        if (GameLogic.Instance.systemLanguage == SystemLanguage.French) {
            // The best-score label says RECORD when the system language is French and BEST
            // otherwise.
            labelBestScore.text = "RECORD " + ScoreManager.Instance.GetBestScore().ToString();
        } else {
            labelBestScore.text = "BEST " + ScoreManager.Instance.GetBestScore().ToString();
        }

        Vector3 __pos = tr.position;
        // Only the crash x is used; y and z are set to 0 so the rig stays at a fixed height.
        __pos.x = Car.Instance.crashPosition.x;

        __pos.y = 0f;
        __pos.z = 0f;
        tr.position = __pos;

        screenShotCamera.enabled = true;
        screenShotCamera.targetTexture = renderTexture;
        // Render is called after the end of the frame, once the label and position changes are in
        // place.
        yield return new WaitForEndOfFrame();
        screenShotCamera.Render();
        yield return new WaitForEndOfFrame();  

        // Turning the camera off after the second wait returns it to its idle state. targetTexture
        // stays set, so renderTexture keeps the last image.
        screenShotCamera.enabled = false;
    }



    public void MakePostImage() {
        if (imageTexture != null) {
            // Any texture left from before is destroyed, so each call starts a new 512 by 512
            // texture.
            Destroy(imageTexture);
            imageTexture = null;
        }
        imageTexture = new Texture2D(512, 512, TextureFormat.ARGB32, false);
        RenderTexture.active = renderTexture;
        // ReadPixels copies from RenderTexture.active, which is why renderTexture is made active
        // first. It reads the 512 by 512 block at the lower-left corner.
        imageTexture.ReadPixels(new Rect(0, 0, 512, 512), 0, 0);
        imageTexture.Apply();        
        byte[] bytes = imageTexture.EncodeToPNG();
        // Each call overwrites the same screenshot.png in the app's persistent data folder.
        File.WriteAllBytes(Application.persistentDataPath +"/screenshot.png", bytes);
        RenderTexture.active = null;
        Destroy(imageTexture);
        imageTexture = null;
    }

}
