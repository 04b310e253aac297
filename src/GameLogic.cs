/*
 * Owns the game state and runs the round lifecycle, passing each phase on to the other singletons.
 * Start loads saved data and opens the menu. GameInit resets every system for a new round and
 * places the car and camera. GameStart raises the time scale and sets GameRunning. GameOver slows
 * time and, after 0.4 s, runs DoGameOver, showing an interstitial ad first when AdsManager says
 * one is due. Update turns a held touch into doCarMoveForward during a run and quits on a second
 * Escape press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameLogic : MonoBehaviour
{
    public enum STATE
    {
        None,
        Menu,
        GameRunning,
        GameOver,
        HeroSelection,
        GameModeSelection
    }

    public static GameLogic Instance;
    
    public bool isLandscape;
    public bool doCarMoveForward;
    /// <summary>
    /// InputHandler reads this to decide how input is handled.
    /// </summary>
    public STATE state;

    public Transform spawnPointPlayer;
    public Light gameLight;

    public bool forceLanguage;
    public SystemLanguage systemLanguage;

    public float currentTimeScale = 1f;
    public float menuTimeScale = 1f;
    public float gameTimeScale = 1.4f;
    public float gameOverTimeScale = 0.5f;

    private bool pressedAndroidBack;

    private void Awake()
    {
        Instance = this;

        // When forceLanguage is set, the inspector value of systemLanguage is kept instead of the
        // device language.
        if (!forceLanguage) systemLanguage = Application.systemLanguage;

        currentTimeScale = menuTimeScale;
        // Time.timeScale scales game time and physics; the three presets are swapped in per phase.
        Time.timeScale = currentTimeScale;
        // The following lines keep the screen awake, cap the frame rate at 60 fps, use 2x MSAA and
        // turn off shadows on the light.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        QualitySettings.antiAliasing = 2;
        gameLight.shadows = LightShadows.None;
    }

    private void Start()
    {
        ScoreManager.Instance.LoadData();
        MenuStart();
    }

    private void Update()
    {
        #region CAR CONTROLLER
        // Cleared every frame so the car accelerates only on frames where the touch is still held.
        doCarMoveForward = false;
        if (state == STATE.GameRunning)
        {
            if (InputHandler.Instance.touchDown)
            {
                doCarMoveForward = true;
                MessageHowTo.Instance.OnCarAccelerate();
            }
        }
        #endregion

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!pressedAndroidBack)
            {
                StartCoroutine(PressedAndroidBackButton());
                // The first press opens a 2 second window and shows a toast; a second press inside
                // that window quits. On Android the back button arrives as Escape.
                AndroidToast.ShowToastNotification("Press Again to Quit Game");
            }
            else Application.Quit();
        }
    }

    private IEnumerator PressedAndroidBackButton()
    {
        pressedAndroidBack = true;
        yield return new WaitForSeconds(2f);
        pressedAndroidBack = false;
    }

    #region MENU START
    private void MenuStart()
    {
        ScoreManager.Instance.CoinUpdate();

        MenuLogic.Instance.ShowPanelMenu(true);
        state = STATE.Menu;
    }
    #endregion

    #region GAME INIT
    public void GameInit()
    {
        currentTimeScale = menuTimeScale;
        Time.timeScale = currentTimeScale;

        ScreenshotManager.Instance.OnGameInit();
        WordBonusManager.Instance.OnGameInit();
        AdsManager.Instance.OnGameInit();
        FXExplosion.Instance.OnGameInit();
        FXLava.Instance.OnGameInit();
        ForegroundCycle.Instance.OnGameInit();
        BackgroundCycle.Instance.OnGameInit();
        MessageHowTo.Instance.OnGameInit();
        HudNewHighScore.Instance.OnGameInit();
        EggExplode.Instance.OnGameInit();
        LevelSectionManager.Instance.OnGameInit();
        
        // The car is placed at the spawn point before GameCamera.OnGameInit, which reads the car's
        // transform and rigidbody and positions the rig from it.
        Car.Instance.OnGameInit(spawnPointPlayer.position);
        GameCamera.Instance.OnGameInit();
    }
    #endregion

    #region GAME START
    public void GameStart()
    {
        currentTimeScale = gameTimeScale;
        Time.timeScale = currentTimeScale;

        WordBonusManager.Instance.OnGameStart();
        SoundManager.Instance.PlayGameStart();
        ScoreManager.Instance.OnGameStart();
        AdsManager.Instance.OnGameStart();
        ForegroundCycle.Instance.OnGameStart();
        BackgroundCycle.Instance.OnGameStart();
        LevelSectionManager.Instance.OnGameStart();
        
        Car.Instance.OnGameStart();
        GameCamera.Instance.OnGameStart();

        MenuLogic.Instance.OnGameStart();
        MenuLogic.Instance.UpdateGame();

        state = STATE.GameRunning;
    }
    #endregion

    #region GAME OVER
    public void GameOver()
    {
        // Only a running game can end, so repeated calls during the delay are ignored once state
        // is GameOver.
        if (state == STATE.GameRunning)
        {
            currentTimeScale = gameOverTimeScale;
            Time.timeScale = currentTimeScale;
            
            state = STATE.GameOver;

            // Invoke waits in scaled time, so at gameOverTimeScale 0.5 the 0.4 s delay lasts 0.8
            // real seconds.
            if (AdsManager.Instance.WillShowInterstialAd())
            {
                CancelInvoke("ShowInterstitialAd");
                Invoke("ShowInterstitialAd", 0.4f);    
            }
            else
            {
                CancelInvoke("DoGameOver");
                Invoke("DoGameOver", 0.4f);    
            }
        }
    }

    private void ShowInterstitialAd()
    {
        AdsManager.Instance.ShowInterstitalAd();

        // The rest of game-over handling runs right after the ad is requested.
        DoGameOver();
    }

    private void DoGameOver()
    {
        AdsManager.Instance.OnGameOver();

        WordBonusManager.Instance.OnGameOver();
        ScoreManager.Instance.OnGameOver();

        Car.Instance.OnGameOver();
        // The attached egg gets its own game-over call after the car's.
        Car.Instance.eggAttached.OnGameOver();
        ForegroundCycle.Instance.OnGameOver();
        BackgroundCycle.Instance.OnGameOver();
        MessageHowTo.Instance.OnGameOver();
        ScreenshotManager.Instance.CaptureWithDelay();
        SoundManager.Instance.PlayGameOver();
        GameCamera.Instance.OnGameOver();

        MenuLogic.Instance.OnGameOver();
    }
    #endregion
}
