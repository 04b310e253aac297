using UnityEngine;

/// <summary>
/// One piece of the course with the objects on it. The LevelSectionManager places it, starts it and
/// removes it.
/// </summary>
public class LevelSection : MonoBehaviour
{
    public float length = 40f;
    public Transform bonusLetterSpawnPoint;
    public bool isInGame;

    private LevelDynamicObject[] dynamicObjects;
    private Bumper[] bumpers;
    private Coin[] coins;
    private TriggerScore[] triggerScores;

    private void Awake()
    {
        dynamicObjects = GetComponentsInChildren<LevelDynamicObject>();
        bumpers = GetComponentsInChildren<Bumper>();
        coins = GetComponentsInChildren<Coin>();
        triggerScores = GetComponentsInChildren<TriggerScore>();
    }

    /// <summary>
    /// Moves the section onto the course; its flag scores the section's number.
    /// </summary>
    public void Place(Vector3 __position, int __number)
    {
        gameObject.SetActive(true);
        transform.position = __position;

        for (int i = 0; i < triggerScores.Length; i++) triggerScores[i].Init(__number);
        for (int i = 0; i < coins.Length; i++) coins[i].Show();

        if (bonusLetterSpawnPoint != null) WordBonusManager.Instance.SpawnBonusLetter(bonusLetterSpawnPoint);
    }

    public void OnGameStart()
    {
        isInGame = true;
        for (int i = 0; i < dynamicObjects.Length; i++) dynamicObjects[i].OnGameStart();
        for (int i = 0; i < bumpers.Length; i++) bumpers[i].OnGameStart();
    }

    /// <summary>
    /// Stops everything on the section and parks it, inactive, far off the course.
    /// </summary>
    public void RemoveFromGame()
    {
        isInGame = false;
        for (int i = 0; i < dynamicObjects.Length; i++) dynamicObjects[i].RemoveFromGame();
        for (int i = 0; i < bumpers.Length; i++) bumpers[i].RemoveFromGame();
        transform.position = new Vector3(-5000f, -5000f, 0f);
        gameObject.SetActive(false);
    }

    public void CheckpointPassed()
    {
        LevelSectionManager.Instance.OnCheckpointPassed(this);
    }
}
