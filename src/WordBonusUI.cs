using UnityEngine;
using UnityEngine.UI;

public class WordBonusUI : MonoBehaviour
{
	public GameObject[] wordOn;

	public GameObject[] wordOff;

	public Animation anim;

	private void Awake()
	{
		this.anim = base.GetComponent<Animation>();
		this.AllLettersOff();
	}

	private void AllLettersOff()
	{
		for (int i = 0; i < this.wordOn.Length; i++)
		{
			this.wordOn[i].SetActive(false);
			this.wordOff[i].SetActive(true);
		}
	}

	public void Show(int __letterCount)
	{
		// Restarts the two-second hide timer so a quick second collect is not hidden early.
		base.CancelInvoke();
		for (int i = 0; i < this.wordOn.Length; i++)
		{
			// The argument is a letter index, so Show(2) lights letters 0 to 2. wordOff must be as
			// long as wordOn.
			if (i <= __letterCount)
			{
				this.wordOn[i].SetActive(true);
				this.wordOff[i].SetActive(false);
			}
			else
			{
				this.wordOn[i].SetActive(false);
				this.wordOff[i].SetActive(true);
			}
		}
		this.anim.Play("WordBonusUIShow");
		base.Invoke("Hide", 2f);
	}

	public void Hide()
	{
		this.anim.Play("WordBonusUIHide");
	}

	public void ChangeColors(Color __colorOn, Color __colorOff)
	{
		for (int i = 0; i < this.wordOn.Length; i++)
		{
			this.wordOn[i].GetComponent<Text>().color = __colorOn;
			this.wordOff[i].GetComponent<Text>().color = __colorOff;
		}
	}
}
