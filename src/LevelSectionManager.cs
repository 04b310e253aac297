using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the course out of a pool of sections, end to end, and lays new ones ahead as the egg passes
/// checkpoints. sectionsInGame must be fewer than the pool.
/// </summary>
public class LevelSectionManager : MonoBehaviour
{
    public static LevelSectionManager Instance;

    public LevelSection[] sections;
    public int sectionsInGame = 3;
    public Vector3 startPosition;

    private List<LevelSection> sectionsOnCourse = new List<LevelSection>();
    private ShuffleBag shuffleBag = new ShuffleBag();
    private int sectionNumber;

    private void Awake()
    {
        Instance = this;

        for (int i = 0; i < sections.Length; i++) shuffleBag.Add(i);
    }

    public void OnGameInit()
    {
        for (int i = 0; i < sections.Length; i++) sections[i].RemoveFromGame();
        sectionsOnCourse.Clear();

        // Numbers start over at 1 in each run; the number is the section's flag score.
        sectionNumber = 0;
        while (sectionsOnCourse.Count < sectionsInGame) LaySection();
    }

    public void OnGameStart()
    {
        for (int i = 0; i < sectionsOnCourse.Count; i++) sectionsOnCourse[i].OnGameStart();
    }

    /// <summary>
    /// Removes the sections behind the passed one and lays new ones ahead.
    /// </summary>
    public void OnCheckpointPassed(LevelSection __section)
    {
        Car.Instance.sectionTotalPassed += 1;

        int index = sectionsOnCourse.IndexOf(__section);
        for (int i = 0; i < index; i++)
        {
            sectionsOnCourse[0].RemoveFromGame();
            sectionsOnCourse.RemoveAt(0);
        }

        while (sectionsOnCourse.Count < sectionsInGame) LaySection().OnGameStart();
    }

    /// <summary>
    /// Draws a section that is not on the course and places it after the last one.
    /// </summary>
    private LevelSection LaySection()
    {
        LevelSection section;
        do
        {
            section = sections[shuffleBag.Next()];
        } while (sectionsOnCourse.Contains(section));

        Vector3 position = startPosition;
        if (sectionsOnCourse.Count > 0)
        {
            LevelSection last = sectionsOnCourse[sectionsOnCourse.Count - 1];
            position = last.transform.position;
            position.x += last.length;
        }

        sectionNumber++;
        section.Place(position, sectionNumber);
        sectionsOnCourse.Add(section);
        return section;
    }
}
