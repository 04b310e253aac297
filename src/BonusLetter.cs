using UnityEngine;

/// <summary>
/// Bonus letter. Attach to level section prefabs.
/// </summary>
public class BonusLetter : MonoBehaviour 
{
	/// <summary>
	/// Check if this is active.
	/// </summary>
	public bool isInGame;
	/// <summary>
	/// Check if this is animating.
	/// </summary>
	public bool isAnimating;

	/// <summary>
	/// The letter's identifier.
	/// </summary>
	public int letterID;

	/// <summary>
	/// This transform.
	/// </summary>
	public Transform tr;
	/// <summary>
	/// CircleCollider2D.
	/// </summary>
	public CircleCollider2D circleCollider;
	/// <summary>
	/// Animation for collection.
	/// </summary>
	public Animation collectAnim;
	/// <summary>
	/// Animating transform.
	/// </summary>
	public Transform trAnim;
	
	/// <summary>
	/// Caches the required components on awake.
	/// </summary>
	void Awake()
	{
		tr = GetComponent<Transform>();
		circleCollider = GetComponent<CircleCollider2D>();
	}

	/// <summary>
	/// Plays collect animation.
	/// </summary>
	public void DoCollectAnimation()
	{
		// Blocks a second contact from restarting the collect animation while it is still playing.
		if(!isAnimating)
		{
			isAnimating = true;
			collectAnim.Play("BonusCollect");

			// Cancelling first leaves exactly one pending Hide.
			CancelInvoke("Hide");
			Invoke("Hide", 0.2f);
		}
	}

	/// <summary>
	/// Hides self by resetting transform position and animation state.
	/// </summary>
	void Hide()
	{
		// The letter is moved to a fixed spot rather than deactivated, so its GameObject and
		// collider stay active. isInGame is not changed here.
		tr.position = new Vector3(-2300, -1300, 0);
		collectAnim.Stop();
		isAnimating = false;
	}
}
