using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "hold to accelerate" hint: shown when a run starts, hidden once the player drives.
/// </summary>
public class MessageHowTo : MonoBehaviour
{
    public static MessageHowTo Instance;
    public GameObject message;
    public Text label;

    private void Awake()
    {
        Instance = this;
    }

    public void OnGameInit()
    {
        message.SetActive(false);
    }

    public void OnGameStart()
    {
        message.SetActive(true);
    }

    public void OnCarAccelerate()
    {
        message.SetActive(false);
    }

    public void OnGameOver()
    {
        message.SetActive(false);
    }

    public void OnThemeChange()
    {
        label.color = ThemeManager.Instance.themes[ThemeManager.Instance.themeId].scoreTextColor;
    }
}
