using UnityEngine;

/// <summary>
/// Bomb plank. Extends from class LevelDynamicObject. Attach to level section prefabs.
/// </summary>
public class BombPlank : LevelDynamicObject
{
	/// <summary>
	/// Is this bomb a floating bomb? Turn on and off its rigidbody2D kinematic according to the boolean on game start.
	/// </summary>
	public bool isKinematicOnGameStart;

	/// <summary>
	/// On game start, add self to game, re-activate and re-setup base properties, turn on and off it rigidbody2D's kinematic accordingly.
	/// </summary>
	public override void OnGameStart()
	{
		base.OnGameStart();

		// Applied after the base start, so this is the kinematic state the plank begins the run
		// with.
		rb.isKinematic = isKinematicOnGameStart;
	}
}
