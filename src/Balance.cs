using UnityEngine;

/// <summary>
/// Balance. Extends from class LevelDynamicObject. Attach to level section prefabs.
/// </summary>
public class Balance : LevelDynamicObject
{
	/// <summary>
	/// Plank transform.
	/// </summary>
	public Transform plank;
	/// <summary>
	/// Cylinder transform.
	/// </summary>
	public Transform cylinder;

	/// <summary>
	/// Plank rigidbody2D.
	/// </summary>
	private Rigidbody2D plankRB;
	/// <summary>
	/// Plank's initial local position.
	/// </summary>
	private Vector3 initialLocPosPlank;
	/// <summary>
	/// Plank's initial local rotation.
	/// </summary>
	private Quaternion initialLocRotPlank;
	/// <summary>
	/// Cylinder's initial local position.
	/// </summary>
	private Vector3 initialLocPosCylinder;
	/// <summary>
	/// Cylinder's initial local rotation.
	/// </summary>
	private Quaternion initialLocRotCylinder;

	/// <summary>
	/// Caches plank and cylinder's initial position and rotation, and their Rigidbody2D's on awake.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		
		// Local values are captured so the reset holds wherever the section prefab is placed.
		initialLocPosPlank = plank.localPosition;
		initialLocRotPlank = plank.localRotation;
		initialLocPosCylinder = cylinder.localPosition;
		initialLocRotCylinder = cylinder.localRotation;

		plankRB = plank.GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// On game start, add self to game, re-activate rigidbody, reset initial positions and rotations.
	/// </summary>
	public override void OnGameStart()
	{
		base.OnGameStart();
		
		plank.localPosition = initialLocPosPlank;
		plank.localRotation = initialLocRotPlank;
		// Velocities are zeroed after the plank turns dynamic, so it starts the run from rest.
		plankRB.isKinematic = false;
		plankRB.velocity = Vector2.zero;
		plankRB.angularVelocity = 0;

		// Only the cylinder's transform is restored; no rigidbody of it is touched here.
		cylinder.localPosition = initialLocPosCylinder;
		cylinder.localRotation = initialLocRotCylinder;
	}

	/// <summary>
	/// On remove from game, stop self, deactiate rigidbody, reset initial positions and rotations.
	/// </summary>
	public override void RemoveFromGame()
	{
		base.RemoveFromGame();

		plank.localPosition = initialLocPosPlank;
		plank.localRotation = initialLocRotPlank;

		// Velocities are cleared before the plank turns kinematic, so it freezes with no leftover
		// motion until the next OnGameStart.
		plankRB.velocity = Vector2.zero;
		plankRB.angularVelocity = 0;
		plankRB.isKinematic = true;
		
		cylinder.localPosition = initialLocPosCylinder;
		cylinder.localRotation = initialLocRotCylinder;
	}
}
