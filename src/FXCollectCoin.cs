/*
 * Shows a floating "+N" coin label that follows the car's coin point, faces the camera and counts
 * pickups that come in quick succession. Each Show raises the counter, plays a coin sound for that
 * count and restarts a 0.7 second timer. When Hide finally runs it resets the counter, so only
 * pickups less than 0.7 s apart stack.
 */
using UnityEngine;
using UnityEngine.UI;

public class FXCollectCoin : MonoBehaviour
{
    public static FXCollectCoin Instance;
    public GameObject canvas;

    private Transform tr;
    public Text label;

    private int counter;

    private void Awake()
    {
        // Keeps a single instance across scene loads; any later copy destroys itself.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            tr = GetComponent<Transform>();
            Hide();
        }
        else if (Instance != this) Destroy(gameObject);
    }

    private void LateUpdate()
    {
        tr.position = Car.Instance.fxCollectCoinPoint.position;
    }

    public void Show()
    {
        // Aligns the label's forward and up axes with the camera's so the text reads face-on.
        tr.LookAt(tr.position + GameCamera.Instance.gameCamera.transform.rotation * Vector3.forward, GameCamera.Instance.gameCamera.transform.rotation * Vector3.up);

        counter++;
        SoundManager.Instance.PlayCoin(counter);
        label.text = "+" + counter.ToString();
        canvas.SetActive(true);
        // Cancelling first makes each pickup extend the display instead of queueing extra hides.
        CancelInvoke("Hide");
        Invoke("Hide", 0.7f);
    }

    public void Hide()
    {
        counter = 0;
        canvas.SetActive(false);
    }

    public void OnThemeChange()
    {
        label.color = ThemeManager.Instance.themes[ThemeManager.Instance.themeId].scoreTextColor;
    }
}
