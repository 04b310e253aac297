/*
 * Switches the game's UI panels on and off and keeps GameLogic.Instance.state in step with which
 * one is open: menu, shop, level selection, in-game HUD or game over. Button handlers call into
 * GameLogic, ShopManager, ScoreManager and ThemeManager. The public On… and Update… methods are
 * called from outside to refresh texts and colours from ScoreManager and the current theme.
 * Instance is assigned only in Awake, so code that reads it earlier finds null. Picking a level
 * unlocks it through ScoreManager and then loads a scene named after the level id.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The menu, shop, level selection, in-game HUD and game-over panels, and their buttons.
/// </summary>
public class MenuLogic : MonoBehaviour
{
    public static MenuLogic Instance;

    [Header("COMMON")]
    public Text panelCommonCoinTotal;
    public WordBonusUI wordBonus;

    [Header("MENU")]
    public GameObject panelMenu;
    public GameObject panelMenuButtonRemoveAds;
    public GameObject panelMenuButtonRestore;

    [Header("GAME")]
    public GameObject panelGame;
    public Text panelGameScore;
    public Text panelGameBestScore;

    [Header("GAME OVER")]
    public GameObject panelGameOver;
    public Text panelGameOverScore;
    public Text panelGameOverBestScore;
    public GameObject panelGameOverButtonVideoAd;
    public GameObject panelVideoReward;

    [Header("SHOP")]
    public GameObject panelShopButtonVideoAd;
    public Transform panelShopContentShop;

    [Header("GAME MODES")]
    public GameObject panelModes;
    public GameModeItem[] gameModeItems;

    private void Awake()
    {
        Instance = this;

        foreach (GameModeItem item in gameModeItems)
        {
            // In C# 5 and later, foreach gives each pass its own item variable, so each button's
            // lambda passes its own GameModeItem rather than the last one in the array.
            item.buttonMode.onClick.AddListener(() => PressGameModeItem(item));
        }
    }

    /// <summary>
    /// Showing the menu also readies the next run behind it: a new theme, the car and egg at the
    /// start.
    /// </summary>
    public void ShowPanelMenu(bool __show)
    {
        panelMenu.SetActive(__show);

        if (__show)
        {
            ThemeManager.Instance.ChangeTheme();
            GameLogic.Instance.GameInit();
            // The buttons are refreshed on each showing, so a purchase made since the last showing
            // hides the remove-ads and restore buttons.
            UpdatePanelMenuIAP();
        }
    }

    public void PressMenuButtonPlay()
    {
        GameLogic.Instance.GameStart();
    }

    public void OnGameStart()
    {
        panelMenu.SetActive(false);
        panelGameOver.SetActive(false);
        panelGame.SetActive(true);
    }

    public void UpdateGame()
    {
        panelGameScore.text = ScoreManager.Instance.GetCurrentScore().ToString();
        panelGameBestScore.text = ScoreManager.Instance.GetBestScore().ToString();
    }

    public void OnTriggerScore()
    {
        UpdateGame();
        SoundManager.Instance.PlayScore();
    }

    public void OnGameOver()
    {
        panelGame.SetActive(false);
        panelGameOver.SetActive(true);
        panelGameOverScore.text = ScoreManager.Instance.GetCurrentScore().ToString();
        panelGameOverBestScore.text = ScoreManager.Instance.GetBestScore().ToString();
    }

    public void ShakeCoins()
    {
        // Needs an Animation component holding a clip named CoinTotalShake; without the component,
        // GetComponent returns null and Play throws.
        panelCommonCoinTotal.GetComponent<Animation>().Play("CoinTotalShake");
    }

    public void ShowButtonWatchVideoAd()
    {
        panelGameOverButtonVideoAd.SetActive(true);
    }

    public void HideButtonWatchVideoAd()
    {
        panelGameOverButtonVideoAd.SetActive(false);
    }

    /// <summary>
    /// Shows the reward notice for 2 seconds.
    /// </summary>
    public void ShowVideoReward()
    {
        panelVideoReward.SetActive(true);
        // Cancelling first restarts the timer: a second reward 1 second after the first keeps the
        // notice up until 2 seconds after the second, not just 1 more second.
        CancelInvoke("HideVideoReward");
        Invoke("HideVideoReward", 2f);
    }

    private void HideVideoReward()
    {
        panelVideoReward.SetActive(false);
    }

    public void UpdatePanelMenuIAP()
    {
        panelMenuButtonRemoveAds.SetActive(!AdsManager.Instance.isPro);
        panelMenuButtonRestore.SetActive(!AdsManager.Instance.isPro);
    }

    public void OnThemeChange()
    {
        ThemeManager.Theme theme = ThemeManager.Instance.themes[ThemeManager.Instance.themeId];
        panelGameScore.color = theme.scoreTextColor;
        panelGameBestScore.color = theme.scoreTextColor;
        panelCommonCoinTotal.color = theme.hudCoinTotalColor;
    }

    public void PressGameOverButtonHome()
    {
        ScreenFadeInOut.Instance.DoTransition();
        panelGameOver.SetActive(false);
        HideButtonWatchVideoAd();
        ShowPanelMenu(true);
        GameLogic.Instance.state = GameLogic.STATE.Menu;
    }

    public void PressMenuButtonShop()
    {
        // ShowPanelMenu(false) only hides the panel; the theme change, GameInit and the
        // purchase-button refresh run only when showing.
        GameLogic.Instance.state = GameLogic.STATE.HeroSelection;
        ShowPanelMenu(false);
        ShopManager.Instance.Show();
    }

    /// <summary>
    /// The car and egg take the new shop choice.
    /// </summary>
    public void PressShopButtonClose()
    {
        ShopManager.Instance.Hide();
        // The menu is opened with SetActive rather than ShowPanelMenu(true), so the theme is kept
        // and the purchase buttons are not refreshed, but GameInit still runs.
        GameLogic.Instance.GameInit();
        panelMenu.SetActive(true);
        GameLogic.Instance.state = GameLogic.STATE.Menu;
    }

    public void PressMenuButtonModes()
    {
        GameLogic.Instance.state = GameLogic.STATE.GameModeSelection;
        panelModes.SetActive(true);
        UpdateGameModeItems();
    }

    public void PressModesButtonClose()
    {
        panelModes.SetActive(false);
        GameLogic.Instance.state = GameLogic.STATE.Menu;
    }

    /// <summary>
    /// Unlocks the level when it is locked and there are coins enough, then loads it; the current
    /// level only closes the panel.
    /// </summary>
    public void PressGameModeItem(GameModeItem __item)
    {
        // A false result skips both branches, and only the item display below is refreshed.
        if (ScoreManager.Instance.GameLevelTryUnlock(__item.levelId))
        {
            if (__item.levelId != GameMode.Instance.levelId)
            {
                ScreenFadeInOut.Instance.DoTransition();
                // Scene names follow the level id: levelId 3 loads "Level3", which must be a scene
                // in the build.
                SceneManager.LoadScene("Level" + __item.levelId.ToString());
            }
            else
            {
                PressModesButtonClose();
            }
        }
        UpdateGameModeItems();
    }

    private void UpdateGameModeItems()
    {
        foreach (GameModeItem item in gameModeItems)
        {
            for (int i = 0; i < item.labels.Length; i++)
            {
                // Every label of an item gets the same text, that level's best score.
                item.labels[i].text = ScoreManager.Instance.GetModeBestScore(item.levelId).ToString();
            }
            item.panelLock.SetActive(!ScoreManager.Instance.IsGameLevelUnlocked(item.levelId));
            // gameLevels is read at levelId - 1, so ids start at 1: levelId 1 reads gameLevels[0],
            // and an id of 0 is out of range.
            item.price.text = ScoreManager.Instance.gameLevels[item.levelId - 1].price.ToString();
        }
    }
}
