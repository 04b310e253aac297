using UnityEngine;

/// <summary>
/// Checkpoint. Extends from class LeveLDynamicObject. Attach to level section prefabs.
/// </summary>
public class Checkpoint : LevelDynamicObject
{
	/// <summary>
	/// The section this checkpoint belongs to, assigned in the editor.
	/// </summary>
	public LevelSection attachedToSection;

	/// <summary>
	/// Check if this checkpoint is already passed.
	/// </summary>
	public bool isTriggered;

	/// <summary>
	/// Rigidbodies 2D triggers. If player egg collides with this checkpoint, and isn't dead yet, and check if this checkpoint isn't triggered yet, set self to triggered, than trigger CheckpointPassed() in the section this checkpoint lies on. Since the stage is divided to many sections at run-time, use sections to be the main game logic holder for now.
	/// </summary>
	void OnTriggerEnter2D(Collider2D __c)
	{
		// The tag check runs first so GetComponent<Egg> is called only on EGG colliders. Only a
		// living egg counts, and isTriggered limits each checkpoint to one pass per run.
		if(__c.CompareTag("EGG") && !__c.GetComponent<Egg>().isDead && !isTriggered)
		{
			isTriggered = true;
			attachedToSection.CheckpointPassed();
		}
	}

	/// <summary>
	/// On game start, add self to game, and reset isTriggered, so the player may be able to triggered by the car too.
	/// </summary>
	public override void OnGameStart ()
	{
		// Reset after the base start so the checkpoint can be passed again in the new run.
		base.OnGameStart();

		//uncollect it, so that the car may also activate it
		isTriggered = false;
	}
}
