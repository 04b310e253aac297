using UnityEngine;

/// <summary>
/// Coin. Attach to level section prefabs.
/// </summary>
public class Coin : MonoBehaviour 
{
	/// <summary>
	/// Check if this is active.
	/// </summary>
	public bool isInGame;

	/// <summary>
	/// Circle collider2D attached.
	/// </summary>
	public CircleCollider2D col;
	/// <summary>
	/// Mesh transform.
	/// </summary>
	public Transform mesh;

	/// <summary>
	/// The initial local position, unrotated.
	/// </summary>
	private Vector3 initialLocPos;
	/// <summary>
	/// The initial local rotation.
	/// </summary>
	private Quaternion initialLocRot;

	/// <summary>
	/// The rotation speed in degrees per second.
	/// </summary>
	private float rotationSpeed = 180;

	/// <summary>
	/// Caches its CircleCollider2D and initial local position and rotation on awake.
	/// </summary>
	void Awake()
	{
		col = GetComponent<CircleCollider2D>();
		// Captured on awake so Show can return the coin to its place in the section.
		initialLocPos = transform.localPosition;
		initialLocRot = transform.localRotation;
	}

	/// <summary>
	/// Rotates every update to z axis, relative to its own space.
	/// </summary>
	void Update()
	{
		if(isInGame)
		{
			// Only the mesh child spins, at half a turn per second, so the collider's position is
			// unaffected.
			mesh.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime, Space.Self);
		}
	}

	/// <summary>
	/// Shows this coin.
	/// </summary>
	public void Show() 
	{
		transform.localPosition = initialLocPos;
		transform.localRotation = initialLocRot;
		isInGame = true;
	}
	/// <summary>
	/// Hides this coin.
	/// </summary>
	public void Hide()
	{
		// Hidden coins are moved to a fixed spot rather than deactivated. Clearing isInGame stops
		// the spin.
		transform.localPosition = new Vector3(-2000, -2000, 0);
		transform.localRotation = initialLocRot;
		isInGame = false;
	}
}
