/*
 * Tracks a five-letter bonus word across games: each spawn places the next uncollected letter, and
 * collecting the fifth pays a score bonus and starts the word over. Progress is read from
 * CryptoPlayerPrefs in Awake and written back when a game ends or the bonus resets, so a
 * half-collected word carries into the next session. The static Instance points to the most
 * recently awakened copy.
 */
using UnityEngine;

public class WordBonusManager : MonoBehaviour
{
	public static WordBonusManager Instance;

	/// <summary>
	/// Letters already collected; it doubles as the index of the next letter that SpawnBonusLetter
	/// places.
	/// </summary>
	public int collectedLettersCount;

	public int bonusAchievedCount;

	public BonusLetter[] bonusLetters;

	private void Awake()
	{
		Instance = this;
		collectedLettersCount = CryptoPlayerPrefs.GetInt("COLLECTED_LETTERS_COUNT", 0);
		bonusAchievedCount = CryptoPlayerPrefs.GetInt("BONUS_ACHIEVED_COUNT", 0);
	}

	public void OnGameInit()
	{
		HideAllLetters();
	}

	public void OnGameStart()
	{
	}

	public void OnGameOver()
	{
		CryptoPlayerPrefs.SetInt("COLLECTED_LETTERS_COUNT", collectedLettersCount);
		CryptoPlayerPrefs.Save();
	}

	public void ResetBonus()
	{
		collectedLettersCount = 0;
		bonusAchievedCount++;
		CryptoPlayerPrefs.SetInt("BONUS_ACHIEVED_COUNT", bonusAchievedCount);
		CryptoPlayerPrefs.SetInt("COLLECTED_LETTERS_COUNT", collectedLettersCount);
		CryptoPlayerPrefs.Save();
	}

	public void SpawnBonusLetter(Transform __spawnPoint)
	{
		// Only the next letter in order can spawn; with a count of 2, bonusLetters[2] moves to the
		// spawn point. bonusLetters needs at least five entries for this bound.
		if (collectedLettersCount < 5)
		{
			bonusLetters[collectedLettersCount].isInGame = true;
			bonusLetters[collectedLettersCount].isAnimating = false;
			bonusLetters[collectedLettersCount].circleCollider.enabled = true;
			bonusLetters[collectedLettersCount].trAnim.localScale = Vector3.one;
			bonusLetters[collectedLettersCount].tr.position = __spawnPoint.position;
		}
	}

	public void OnCollectLetter(BonusLetter __bonusLetter)
	{
		if (__bonusLetter.isInGame)
		{
			SoundManager.Instance.PlayBonusLetter();
			__bonusLetter.isInGame = false;
			__bonusLetter.circleCollider.enabled = false;
			__bonusLetter.DoCollectAnimation();
			// The count is set from the letter's ID rather than incremented, so collecting letter
			// 3 leaves 4 letters counted.
			collectedLettersCount = __bonusLetter.letterID + 1;
			MenuLogic.Instance.wordBonus.Show(__bonusLetter.letterID);
			// The fifth letter completes the word: the bonus is paid and the word starts over.
			if (collectedLettersCount >= 5)
			{
				ScoreManager.Instance.OnCollectAllBonusLetters();
				ResetBonus();
			}
		}
	}

	private void HideAllLetters()
	{
		for (int i = 0; i < bonusLetters.Length; i++)
		{
			bonusLetters[i].isInGame = false;
			bonusLetters[i].trAnim.localScale = Vector3.one;
			// Letters are parked far off-screen instead of being deactivated.
			bonusLetters[i].tr.position = new Vector3(-2300f, -1300f, 0f);
		}
	}
}
