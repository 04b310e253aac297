using UnityEngine;

/// <summary>
/// The car's wheels, either front or back.
/// </summary>
public class CarWheel : MonoBehaviour 
{
	/// <summary>
	/// Check is the wheel is grounded.
	/// </summary>
	public bool isGrounded;
	/// <summary>
	/// Is this front wheel?
	/// </summary>
	public bool isFront;
	/// <summary>
	/// The do ground smoke.
	/// </summary>
	public bool doGroundSmoke;
	
	/// <summary>
	/// The initial linear drag.
	/// </summary>
	public float initialLinearDrag;
	/// <summary>
	/// The initial angular drag.
	/// </summary>
	public float initialAngularDrag;
	
	/// <summary>
	/// The initial local position.
	/// </summary>
	public Vector3 initialLocPos;
	
	/// <summary>
	/// This wheel's transform.
	/// </summary>
	public Transform tr;
	/// <summary>
	/// This wheel's rigidbody2D.
	/// </summary>
	public Rigidbody2D rb;
	/// <summary>
	/// This wheel's circlecollider2D.
	/// </summary>
	public CircleCollider2D circleCol;
	
	/// <summary>
	/// Initalize this wheel's components on awake, caches them.
	/// </summary>
	void Awake()
	{
		tr = GetComponent<Transform>();
		// Car.EnableWheels uses this cached position to put the wheel back after it has been
		// detached.
		initialLocPos = tr.localPosition;
		rb = GetComponent<Rigidbody2D>();
		circleCol = GetComponent<CircleCollider2D>();

		// Cached so EnableWheels can undo the 0.5 drag that DisableWheels sets.
		initialLinearDrag = rb.drag;
		initialAngularDrag = rb.angularDrag;
	}
	
	/// <summary>
	/// On collision enter 2D. Check if front wheel, if colliders with ground, show landing particle FX, and trigger wheel hit ground animation and sfx on the car.
	/// </summary>
	void OnCollisionEnter2D(Collision2D __c)
	{
		// Only the first contact after being airborne counts as a landing. Only the front wheel
		// reports it, and the landing FX shows only on GROUND.
		if(!isGrounded)
		{
			isGrounded = true;
			
			if(isFront)
			{
				if(__c.transform.CompareTag("GROUND"))
				{
					FXCarLanding.Instance.Show(__c.contacts[0].point);
				}

				Car.Instance.OnWheelHitGround(__c.relativeVelocity.sqrMagnitude);
			}
		}
	}
	/// <summary>
	/// On collision stay 2D. Check if hasn't grounded, and set isGrounded to true. If true, do ground emission.
	/// </summary>
	void OnCollisionStay2D(Collision2D __c)
	{
		// Re-marks the wheel grounded if an exit from another collider cleared the flag while this
		// contact continues.
		if(!isGrounded)
		{
			isGrounded = true;
		}
		
		if(__c.transform.CompareTag("GROUND"))
		{
			doGroundSmoke = true;
		}
	}
	/// <summary>
	/// On collision exit 2D. Check if grounded, and set isGrounded to false, stop ground emission.
	/// </summary>
	void OnCollisionExit2D(Collision2D __c)
	{
		if(isGrounded)
		{
			isGrounded = false;
		}
		
		// Any exit clears both flags, even if another collider is still touching. Stay sets them
		// again on the next physics step.
		doGroundSmoke = false;
	}
}
