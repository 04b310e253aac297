using UnityEngine;

/// <summary>
/// Bumper. Attach to level section prefabs.
/// </summary>
public class Bumper : MonoBehaviour
{
	/// <summary>
	/// Is this triggered.
	/// </summary>
	public bool isTriggered;

	/// <summary>
	/// The random duration boundaries. Recalculated ont every game start.
	/// </summary>
	public Vector2 randomDuration = new Vector2(1f, 1.5f);
	/// <summary>
	/// The random interval boundaries. Recalculated ont every game start.
	/// </summary>
	public Vector2 randomInterval = new Vector2(1f, 1.2f);
	/// <summary>
	/// The interval between each bump.
	/// </summary>
	public float interval = 1f;
	/// <summary>
	/// The duration of each bump.
	/// </summary>
	public float duration = 1f;
	/// <summary>
	/// The random wait on every game start to move, in seconds.
	/// </summary>
	public float startRandomWaitMax;

	/// <summary>
	/// The bump force.
	/// </summary>
	public Vector2 bumpForce;

	/// <summary>
	/// ConstantForce2D attached to this bumper.
	/// </summary>
	public ConstantForce2D bumperConstantForce;
	/// <summary>
	/// The bumper inner transform.
	/// </summary>
	public Transform bumperInner;

	/// <summary>
	/// On game start, reset and reposition back to inital position, randomize duration and interval values, start bumping after random wait.
	/// </summary>
	public void OnGameStart()
	{
		// Clears timers left from the previous run so two bump loops never run at once.
		CancelInvoke("BumpStop");
		CancelInvoke("BumpStart");
		
		isTriggered = false;
		bumperConstantForce.force = Vector2.zero;
		bumperInner.localPosition = Vector3.zero;
		// Float Random.Range includes both bounds. With the defaults, duration falls between 1 and
		// 1.5 seconds and interval between 1 and 1.2 seconds.
		duration = Random.Range(randomDuration.x, randomDuration.y);
		interval = Random.Range(randomInterval.x, randomInterval.y);
		// A random first delay puts bumpers out of step with one another. With startRandomWaitMax
		// at 0 they all start together.
		Invoke("BumpStart", Random.Range(0, startRandomWaitMax));
	}

	/// <summary>
	/// On remove from game, reset and reposition back to inital position.
	/// </summary>
	public void RemoveFromGame()
	{
		isTriggered = false;
		// The force is cleared explicitly because ConstantForce2D keeps pushing until it is reset.
		bumperConstantForce.force = Vector2.zero;
		bumperInner.localPosition = Vector3.zero;
		CancelInvoke("BumpStart");
		CancelInvoke("BumpStop");
	}

	/// <summary>
	/// Start bumping, apply bump force, stop bumping after duration.
	/// </summary>
	void BumpStart()
	{
		// BumpStart and BumpStop schedule each other, forming a loop: force on for duration, off
		// for interval. The loop ends only when RemoveFromGame or OnGameStart cancels both.
		if(!isTriggered)
		{
			isTriggered = true;
			bumperConstantForce.force = bumpForce;
			CancelInvoke("BumpStop");
			Invoke("BumpStop", duration);
		}
	}

	/// <summary>
	/// Stop bumping, remove bump force, start bumping after interval.
	/// </summary>
	void BumpStop()
	{
		if(isTriggered)
		{
			isTriggered = false;
			bumperConstantForce.force = Vector2.zero;
			CancelInvoke("BumpStart");
			Invoke("BumpStart", interval);
		}
	}
}
