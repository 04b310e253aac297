/*
 * Holds the selected level id, which is -1 until set, in a static instance. The instance clears
 * itself on destroy, so later reads of Instance see null.
 */
using UnityEngine;

public class GameMode : MonoBehaviour
{
    public static GameMode Instance;
    public int levelId = -1;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
