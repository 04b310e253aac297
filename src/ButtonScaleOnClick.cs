using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Animate buttons on click, start by scaling up quickly, then down slowly.
/// </summary>
public class ButtonScaleOnClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	/// <summary>
	/// The scale value boundaries to change to.
	/// </summary>
	public Vector3 from = Vector3.one, to = Vector3.one * 1.1f;

	/// <summary>
	/// Sets scale to "from" on start.
	/// </summary>
	void Start()
	{
		// Sets the resting scale so a press always returns to the same size.
		GetComponent<RectTransform>().localScale = from;
	}

	/// <summary>
	/// On pointer down, scale to "to".
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		// Needs a Button on the same object. Non-interactable buttons keep their scale, so a
		// disabled button gives no press feedback.
		if(GetComponent<Button>().interactable)
		{
			transform.localScale = to;
		}
	}
	/// <summary>
	/// On pointer up, scale to "from".
	/// </summary>
	public void OnPointerUp(PointerEventData eventData)
	{
		if(GetComponent<Button>().interactable)
		{
			transform.localScale = from;
		}
	}
}
