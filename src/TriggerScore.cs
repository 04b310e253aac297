/*
 * A checkpoint that scores once per run when a live egg passes through it, flipping its flag up;
 * OnGameStart rearms it and lowers the flag.
 */
using UnityEngine;

using UnityEngine.UI;

public class TriggerScore : LevelDynamicObject {
    public LevelSection attachedToSection;

    public bool isTriggered = false;

    public int scoreNumber = 0;

    public Transform flagPivot;

    public Text labelCheckpointNumber;

    void Start() {
        HideFlag();
    }

    /// <summary>
    /// isTriggered makes this fire only once until OnGameStart resets it; the flag turns 90 degrees
    /// about its local z axis.
    /// </summary>
    void OnTriggerEnter2D(Collider2D __c) {
        if (__c.CompareTag("EGG") && !__c.GetComponent<Egg>().isDead && !isTriggered) {
            isTriggered = true;

            ShowFlag();

            ScoreManager.Instance.OnTriggerScore(scoreNumber);
        }
    }

    public void Init(int __scoreNumber) {
        scoreNumber = __scoreNumber;

        labelCheckpointNumber.text = scoreNumber.ToString();

        HideFlag();
    }

    public override void OnGameStart() {
        base.OnGameStart();

        isTriggered = false;

        HideFlag();
    }

    void ShowFlag() {
        flagPivot.Rotate(Vector3.forward * 90f, Space.Self);
    }

    void HideFlag() {
        flagPivot.localRotation = Quaternion.identity;
    }
}
