/*
 * Holds references for one game mode entry: its button, labels, lock panel, price text and level
 * id.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModeItem : MonoBehaviour
{
    public Button buttonMode;
    public Text[] labels;

    public int levelId = -1;

    public GameObject panelLock;
    public Text price;
}
