/*
 * Shows the bonus-word progress: Show lights every letter up to the given index, plays the show
 * animation and schedules Hide two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class WordBonusUI : MonoBehaviour
{
	public GameObject[] wordOn;

	public GameObject[] wordOff;

	public Animation anim;

	private void Awake()
	{
		anim = GetComponent<Animation>();
		AllLettersOff();
	}

	private void AllLettersOff()
	{
		for (int i = 0; i < wordOn.Length; i++)
		{
			wordOn[i].SetActive(false);
			wordOff[i].SetActive(true);
		}
	}

	public void Show(int __letterID)
	{
		// Cancels a pending Hide, so repeated collections keep the panel up for two seconds after
		// the latest one.
		CancelInvoke();
		for (int i = 0; i < wordOn.Length; i++)
		{
			if (i <= __letterID)
			{
				wordOn[i].SetActive(true);
				wordOff[i].SetActive(false);
			}
			else
			{
				wordOn[i].SetActive(false);
				wordOff[i].SetActive(true);
			}
		}
		anim.Play("WordBonusUIShow");
		Invoke("Hide", 2f);
	}

	public void Hide()
	{
		anim.Play("WordBonusUIHide");
	}

	public void ChangeColors(Color __colorOn, Color __colorOff)
	{
		// wordOff must be at least as long as wordOn, and each entry needs a Text component.
		for (int i = 0; i < wordOn.Length; i++)
		{
			wordOn[i].GetComponent<Text>().color = __colorOn;
			wordOff[i].GetComponent<Text>().color = __colorOff;
		}
	}
}
