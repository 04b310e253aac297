/*
 * Shows a persistent banner that slides in for a new high score. Hide stops the animation and
 * parks the banner at anchored y 1000. Show plays UINewHighScoreShow only when no animation is
 * running and the banner is at y 900 or above. OnGameInit hides the banner for each new round.
 */
using UnityEngine;

public class HudNewHighScore : MonoBehaviour
{
    public static HudNewHighScore Instance;
    public RectTransform rt;
    public Animation anim;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            // The fields are filled here before Hide, which uses both of them.
            rt = GetComponent<RectTransform>();
            anim = GetComponent<Animation>();
            Hide();
        }
        else if (Instance != this) Destroy(gameObject);
    }

    public void OnGameInit()
    {
        Hide();
    }

    public void Show()
    {
        if (!anim.isPlaying)
        {
            // Checks that the banner is in its hidden spot before resetting it exactly to 1000 and
            // playing.
            if (rt.anchoredPosition.y >= 900f)
            {
                Vector2 anchoredPosition = rt.anchoredPosition;
                anchoredPosition.y = 1000f;
                rt.anchoredPosition = anchoredPosition;
                anim.Play("UINewHighScoreShow");
            }
        }
    }

    public void Hide()
    {
        // The animation is stopped first so it cannot move the banner after it is parked.
        if (anim.isPlaying) anim.Stop();

        Vector2 __anchoredPosition = rt.anchoredPosition;
        __anchoredPosition.y = 1000f;
        rt.anchoredPosition = __anchoredPosition;
    }
}
