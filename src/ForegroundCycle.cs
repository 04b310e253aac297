/*
 * Recycles foreground scenery so it seems endless as the car drives right. Awake records each
 * object's start position. OnGameInit restores those positions and rebuilds trs in list order,
 * OnGameStart enables movement and OnGameOver disables it. While movement is on, LateUpdate takes
 * the front object once the car is more than 180 units past it and places it 160 units beyond the
 * current last one. OnThemeChange switches between ice and sand props.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForegroundCycle : MonoBehaviour
{
    public static ForegroundCycle Instance;
    [System.Serializable]
    public class CycledObject
    {
        public Vector3 pos;
        public Transform tr;
    }

    public bool canMove;
    public List<CycledObject> cycledObjects;
    public List<Transform> trs;

    public GameObject[] envIceObjects;
    public GameObject[] envSandObjects;

    private void Awake()
    {
        Instance = this;
        trs = new List<Transform>();
        // pos holds the authored scene position that OnGameInit returns each object to.
        for (int i = 0; i < cycledObjects.Count; i++) cycledObjects[i].pos = cycledObjects[i].tr.position;
    }

    private void LateUpdate()
    {
        if (canMove)
        {
            // OnGameInit has to fill trs before canMove is set, since this reads trs[0].
            if (Car.Instance.tr.position.x - trs[0].position.x > 180f)
            {
                Transform tr = trs[0];
                Vector3 tempPos = tr.position;
                // Index Count-1 is the back of trs because it holds the same objects as
                // cycledObjects. For example, a last object at x 320 puts the moved one at x 480.
                tempPos.x = trs[cycledObjects.Count - 1].position.x + 160f;
                trs.RemoveAt(0);
                tr.position = tempPos;
                trs.Add(tr);
            }
        }
    }

    public void OnThemeChange()
    {
        // Level 2 keeps its scenery unchanged.
        if (GameMode.Instance.levelId == 2) return;
        
        int i = 0;
        // Theme 0 shows ice props and theme 1 shows sand props; any other id changes nothing.
        if (ThemeManager.Instance.themeId == 0)
        {
            for (i = 0; i < envSandObjects.Length; i++) envSandObjects[i].SetActive(false);
            for (i = 0; i < envIceObjects.Length; i++) envIceObjects[i].SetActive(true);
        }
        else if (ThemeManager.Instance.themeId == 1)
        {
            for (i = 0; i < envSandObjects.Length; i++) envSandObjects[i].SetActive(true);
            for (i = 0; i < envIceObjects.Length; i++) envIceObjects[i].SetActive(false);
        }
    }

    public void OnGameInit()
    {
        trs.Clear();
        for (int i = 0; i < cycledObjects.Count; i++)
        {
            cycledObjects[i].tr.position = cycledObjects[i].pos;
            trs.Add(cycledObjects[i].tr);
        }
    }

    public void OnGameStart()
    {
        canMove = true;
    }

    public void OnGameOver()
    {
        canMove = false;
    }
}
