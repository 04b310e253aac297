using UnityEngine;

/// <summary>
/// The player's car.
/// </summary>
public class Car : MonoBehaviour 
{
	/// <summary>
	/// Static accessor.
	/// </summary>
	public static Car Instance;

	/// <summary>
	/// The FX collect coin position.
	/// </summary>
	public Transform fxCollectCoinPoint;
	/// <summary>
	/// The car's center of mass.
	/// </summary>
	public Transform centerOfMass;

	/// <summary>
	/// Check if the car can move.
	/// </summary>
	public bool canMove;

	/// <summary>
	/// The total section passed in a race.
	/// </summary>
	public int sectionTotalPassed;

	/// <summary>
	/// The position where the egg crashed.
	/// </summary>
	public Vector3 crashPosition;

	/// <summary>
	/// The layer that count the car as grounded.
	/// </summary>
	[Header("GROUND CHECK")]
	public LayerMask checkIsGroundedLayer;

	/// <summary>
	/// The move direction. 0 = idle, 1 = forward
	/// </summary>
	[Header("WHEELS")]
	public float moveDirection;
	/// <summary>
	/// The car's wheel speed.
	/// </summary>
	public float wheelSpeed;
	
	/// <summary>
	/// The car's front wheel attached to axel.
	/// </summary>
	public CarWheel wheelFront;
	/// <summary>
	/// The car's back wheel attached to axel.
	/// </summary>
	public CarWheel wheelBack;
	/// <summary>
	/// The front wheel's WheelJoint2D.
	/// </summary>
	public WheelJoint2D wheelJointFront;
	/// <summary>
	/// The back wheel's WheelJoint2D.
	/// </summary>
	public WheelJoint2D wheelJointBack;

	/// <summary>
	/// The front wheel's mesh gameobject.
	/// </summary>
	public GameObject wheelFrontMesh;
	/// <summary>
	/// The back wheel's mesh gameobject.
	/// </summary>
	public GameObject wheelBackMesh;

	/// <summary>
	/// The egg prefab reference.
	/// </summary>
	[Header("EGG")]
	public GameObject eggPrefab;
	/// <summary>
	/// The egg instance attached.
	/// </summary>
	public Egg eggAttached;
	/// <summary>
	/// The egg's spawn point.
	/// </summary>
	public Transform eggSpawnPoint;

	/// <summary>
	/// This car's transform.
	/// </summary>
	[HideInInspector]
	public Transform tr;
	/// <summary>
	/// This car's rigidbody2D.
	/// </summary>
	[HideInInspector]
	public Rigidbody2D carRB;

	/// <summary>
	/// The AudioSource attached to runtime engine sfx.
	/// </summary>
	[Header("SFX")]
	public AudioSource carEngineAudioSource;
	/// <summary>
	/// The AudioSource attached to instant sfx, wheel hit ground, collision, etc.
	/// </summary>
	public AudioSource carSFXAudioSource;
	/// <summary>
	/// The AudioSource attached to jump repeating sfx.
	/// </summary>
	public AudioSource carJumpAudioSource;

	/// <summary>
	/// The pitch or tempo of the car's engine, should rev up when moving and rev down when not moving.
	/// </summary>
	public float audioEnginePitch;
	/// <summary>
	/// Audio when wheel hits ground.
	/// </summary>
	public AudioClip audioWheelHitGround;
	/// <summary>
	/// Audio when collides with any body.
	/// </summary>
	public AudioClip audioCarCollision;
	/// <summary>
	/// Audio when falls into water.
	/// </summary>
	public AudioClip audioCarWater;
	/// <summary>
	/// Audio when jump, repeats.
	/// </summary>
	public bool canPlayAudioCarJump;
	/// <summary>
	/// Seconds since the last jump sound. Update adds frame time even when the car cannot move.
	/// </summary>
	public float audioCarJumpTimer;
	/// <summary>
	/// Audio when car gets exploded by a bomb, saw, or collided by stone.
	/// </summary>
	public AudioClip audioCarExplosion;

	/// <summary>
	/// The car's smoke particle FX.
	/// </summary>
	public ParticleSystem carFXSmoke;

	/// <summary>
	/// The car's clownish decals attached at the back.
	/// </summary>
	[Header("DECALS")]
	public GameObject carDecal;
	
	/// <summary>
	/// The car's mass when added at the scene root. A higher value means it's harder to kick forward by the player egg, but easier to move the platforms.
	/// </summary>
	public float carMass = 2;
	/// <summary>
	/// The egg's mass when added at the scene root. A higher value makes the car easier to move by the egg, and harder to move the platforms.
	/// </summary>
	public float eggMass = 1;

	/// <summary>
	/// Caches the reference to the only car instance on awake.
	/// </summary>
	void Awake () 
	{
		Instance = this;
		tr = GetComponent<Transform>();
		// carRB must be fetched before the center of mass is set from the centerOfMass child's
		// local position. Moving that child in the prefab changes how easily the car tips.
		carRB = GetComponent<Rigidbody2D>();

		//set center of mass
		carRB.centerOfMass = centerOfMass.localPosition;
	}

	/// <summary>
	/// Update move direction and animations every update. Move forward when moveForward is true. Handles jump sfx.
	/// </summary>
	void Update () 
	{
		if(canMove)
		{
			// Rebuilt every frame from GameLogic, so the car stops driving the wheels as soon as
			// doCarMoveForward goes false.
			moveDirection = 0;
			
			if(GameLogic.Instance.doCarMoveForward)
			{
				moveDirection = 1.0f;
			}
			
			if(moveDirection != 0 && wheelFront.doGroundSmoke)
			{
				//spawn smoke, one for moving, two for running
				float squareSpeed = carRB.velocity.sqrMagnitude;
				// Thresholds are on squared speed. Above 150 (about 12.2 units per second) emits
				// 15 particles a frame, above 50 (about 7.1) emits 5, and slower emits none.
				if(squareSpeed > 150)
				{	
					carFXSmoke.Emit(15);
				}
				else if(squareSpeed > 50)
				{
					carFXSmoke.Emit(5);
				}
			}
			
			// Drive is applied only while a wheel touches something; in the air the wheels keep
			// their last spin. Angular velocity is set rather than added, so wheelSpeed is the
			// fixed driving spin. Touching down re-arms the jump sound.
			if(wheelFront.isGrounded || wheelBack.isGrounded)
			{
				canPlayAudioCarJump = true;

				if(moveDirection != 0)
				{
					wheelFront.rb.angularVelocity = wheelSpeed * moveDirection;
					wheelBack.rb.angularVelocity = wheelSpeed * moveDirection;
				}
			}
			
			//adjust audio engine pitch according to move
			if(moveDirection != 0)
			{
				// Pitch rises 1.5 per second while driving and falls 2 per second otherwise, held
				// between 1 and 2. Going from 1 to 2 takes about 0.67 seconds of throttle.
				audioEnginePitch += 1.5f * Time.deltaTime;
			}
			else
			{
				audioEnginePitch -= 2.0f * Time.deltaTime;
			}

			audioEnginePitch = Mathf.Clamp(audioEnginePitch, 1, 2);

			// The jump sound is considered only while both wheels are airborne.
			if(!wheelFront.isGrounded && !wheelBack.isGrounded)
			{
				PlayAudioCarJump();
			}
		}
		else
		{
			// Outside a run the pitch drops at once to 0.5, below the driving range.
			audioEnginePitch = .5f;
		}

		carEngineAudioSource.pitch = audioEnginePitch;

		audioCarJumpTimer += Time.deltaTime;
	}

	/// <summary>
	/// Rigidbodies 2D collisions. If collide with ground, play wheel hit ground sfx.
	/// </summary>
	void OnCollisionEnter2D(Collision2D __c)
	{
		if(__c.transform.CompareTag("GROUND"))
		{
			// A squared relative speed over 10 is about 3.2 units per second.
			if(__c.relativeVelocity.sqrMagnitude > 10)
			{
				PlayAudioCarCollision();
			}
		}
	}

	/// <summary>
	/// Rigidbodies 2D triggers. If collides with wheels, instantiate coins' FX and deactivate coins, add scores, if bonus letters, add letters to a word. If falls into water, play water sfx.
	/// </summary>
	void OnTriggerEnter2D(Collider2D __c)
	{
		// Coins and letters count only while the car can move. The water zone below is handled
		// even after game over, so the splash still plays.
		if(canMove)
		{
			if(__c.CompareTag("COIN"))
			{
				FXCollectCoin.Instance.Show();
				// The collider tagged COIN must carry a Coin component.
				__c.transform.GetComponent<Coin>().Hide();
				ScoreManager.Instance.OnCollectCoin();
			}

			if(__c.CompareTag("BONUSLETTER"))
			{
				WordBonusManager.Instance.OnCollectLetter(__c.GetComponent<BonusLetter>());
			}
		}

		if(__c.CompareTag("WATERDEADZONE"))
		{
			//if level is volcano, show the fire till bottom, cinematic only
			if(GameMode.Instance.levelId == 2)
			{
				// The lava effect uses the car's x with y fixed at -1.
				Vector3 fxLavaPos = tr.position;
				fxLavaPos.y = -1;
				FXLava.Instance.Show(fxLavaPos);
			}

			PlayAudioCarWater();
		}
	}

	/// <summary>
	/// Enables the wheels. Reset their initial position and rigidbodies 2D properties.
	/// </summary>
	void EnableWheels()
	{
		// Layer, parent and joint are restored together because DisableWheels may have detached
		// either wheel or both.
		wheelFront.gameObject.layer = LayerMask.NameToLayer("CAR");
		wheelBack.gameObject.layer = LayerMask.NameToLayer("CAR");

		wheelFront.tr.parent = tr;
		wheelBack.tr.parent = tr;
		// Set after reparenting, so the cached local position from CarWheel.Awake lands the wheel
		// back on its axle.
		wheelFront.tr.localPosition = wheelFront.initialLocPos;
		wheelBack.tr.localPosition = wheelBack.initialLocPos;
		
		wheelJointFront.connectedBody = wheelFront.rb;
		wheelJointBack.connectedBody = wheelBack.rb;
		
		wheelFront.rb.velocity = Vector2.zero;
		wheelFront.rb.angularVelocity = 0;
		wheelFront.rb.drag = wheelFront.initialLinearDrag;
		wheelFront.rb.angularDrag = wheelFront.initialAngularDrag;
		
		wheelBack.rb.velocity = Vector2.zero;
		wheelBack.rb.angularVelocity = 0;
		wheelBack.rb.drag = wheelBack.initialLinearDrag;
		wheelBack.rb.angularDrag = wheelBack.initialAngularDrag;
		
		wheelFrontMesh.SetActive(true);
		wheelBackMesh.SetActive(true);
	}
	/// <summary>
	/// Disable the wheels. This will cause the car the move forward, and either the front or the back wheel will crazily fly around.
	/// </summary>
	void DisableWheels()
	{
		// One wheel always detaches, chosen 50/50, and the other follows with a further 50%
		// chance. Detached wheels move to the Default layer, lose parent and joint, and get 0.5
		// drag.
		if(Random.Range(0, 2) == 0)
		{
			wheelFront.gameObject.layer = LayerMask.NameToLayer("Default");
			wheelFront.tr.parent = null;
			wheelJointFront.connectedBody = null;
			wheelFront.rb.drag = 0.5f;
			
			if(Random.Range(0, 2) == 0)
			{
				wheelBack.gameObject.layer = LayerMask.NameToLayer("Default");
				wheelBack.tr.parent = null;
				wheelJointBack.connectedBody = null;
				wheelBack.rb.drag = 0.5f;
			}
		}
		else
		{
			wheelBack.gameObject.layer = LayerMask.NameToLayer("Default");
			wheelBack.tr.parent = null;
			wheelJointBack.connectedBody = null;
			wheelBack.rb.drag = 0.5f;
			
			if(Random.Range(0, 2) == 0)
			{
				wheelFront.gameObject.layer = LayerMask.NameToLayer("Default");
				wheelFront.tr.parent = null;
				wheelJointFront.connectedBody = null;
				wheelFront.rb.drag = 0.5f;
			}
		}
	}

	/// <summary>
	/// On wheel hit ground, check if hit with force, play wheel hit ground sfx.
	/// </summary>
	/// <param name="__force">Force.</param>
	public void OnWheelHitGround(float __force)
	{
		// __force is a squared relative speed from CarWheel, so 10 means about 3.2 units per
		// second.
		if(__force > 10)
		{
			PlayAudioWheelHitGround();
		}
	}

	/// <summary>
	/// On game initialization.
	/// Toggle decal on or off, enable wheels reset position, spawn a new egg attached if there is none, then initialize it.
	/// </summary>
	/// <param name="__spawnPoint">The xy root position to spawn the car.</param>
	public void OnGameInit(Vector3 __spawnPoint)
	{
		//toggle decal on or off
		if(ShopManager.Instance.carThemes[ShopManager.Instance.currentCarId].hasDecal)
		{
			carDecal.SetActive(true);
		}
		else
		{
			carDecal.SetActive(false);
		}

		//reset audio
		carEngineAudioSource.Stop();
		// Pitch restarts at 1, the bottom of the driving range.
		audioEnginePitch = 1.0f;

		//enable wheels
		EnableWheels();

		//reset car
		carRB.isKinematic = true;
		// Reset every run because OnEggHitWater multiplies the mass.
		carRB.mass = carMass;
		// The car is kinematic from here until OnGameStart, so it holds the spawn point without
		// falling.
		tr.position = __spawnPoint;
		tr.rotation = Quaternion.identity;

		//if first instance, create, then initialize the egg
		if(eggAttached == null)
		{
			// The egg is created once and reused across runs; OnGameInit resets it each time.
			GameObject newEggGO = Instantiate(eggPrefab, eggSpawnPoint.position, Quaternion.identity);
			eggAttached = newEggGO.GetComponent<Egg>();
		}
		eggAttached.OnGameInit(eggSpawnPoint.position);
		// Restores the egg's mass, since HitWater raises it to 5.
		eggAttached.rb.mass = eggMass;
	}

	/// <summary>
	/// Starts the game, car and egg started to move.
	/// </summary>
	public void OnGameStart()
	{
		//reactivate audio
		carEngineAudioSource.Play();

		//car init
		wheelFront.rb.isKinematic = false;
		// Velocities are zeroed and bodies put to sleep so the run starts from rest.
		wheelFront.rb.velocity = Vector2.zero;
		wheelFront.rb.angularVelocity = 0;
		wheelFront.rb.Sleep();
		//back wheel
		wheelBack.rb.isKinematic = false;
		wheelBack.rb.velocity = Vector2.zero;
		wheelBack.rb.angularVelocity = 0;
		wheelBack.rb.Sleep();
		//car
		carRB.isKinematic = false;
		carRB.velocity = Vector2.zero;
		carRB.angularVelocity = 0;
		carRB.Sleep();

		eggAttached.OnGameStart();

		sectionTotalPassed = 0;
		//enable move
		canMove = true;

		//check for message how to play
		MessageHowTo.Instance.OnGameStart();
	}
	/// <summary>
	/// Game over.
	/// </summary>
	public void OnGameOver()
	{
		//disable audio
		carEngineAudioSource.Stop();
		
		canMove = false;
	}

	/// <summary>
	/// Unique property when the egg hits water, car will gain more speed forward, making the car easier to run.
	/// </summary>
	public void OnEggHitWater()
	{
		// Each call multiplies by 1.2; OnGameInit puts the mass back to carMass.
		carRB.mass *= 1.2f;
	}

	/// <summary>
	/// On hit by bomb, egg explodes, if car, disable wheels and play explosion sfx, trigger game over.
	/// </summary>
	/// <param name="__byCar">If set to <c>true</c> by car, else by player.</param>
	public void OnBombHit(bool __byCar)
	{
		// The egg always explodes on a bomb hit. Only a car hit also loses wheels and plays the
		// explosion.
		eggAttached.TriggerGameOver(true);

		if(__byCar)
		{
			DisableWheels();
			PlayAudioCarExplosion();
		}
		GameLogic.Instance.GameOver();
	}
	/// <summary>
	/// On hit by spinning saw, egg explodes, if car, disable wheels and play explosion sfx, trigger game over.
	/// </summary>
	/// <param name="__byCar">If set to <c>true</c> by car, else by player.</param>
	public void OnSawHit(bool __byCar)
	{
		// Same rules as OnBombHit.
		eggAttached.TriggerGameOver(true);

		if(__byCar)
		{
			DisableWheels();
			PlayAudioCarExplosion();
		}
		GameLogic.Instance.GameOver();
	}

	void PlayAudioWheelHitGround()
	{
		// All instant sounds share carSFXAudioSource, so a new clip cuts off the one playing.
		carSFXAudioSource.clip = audioWheelHitGround;
		carSFXAudioSource.Play();
	}

	void PlayAudioCarCollision()
	{
		carSFXAudioSource.clip = audioCarCollision;
		carSFXAudioSource.Play();
	}

	void PlayAudioCarWater()
	{
		// The water sound starts 0.2 seconds after contact.
		Invoke("PlayAudioCarWaterNow", 0.2f);
	}

	void PlayAudioCarWaterNow()
	{
		carSFXAudioSource.clip = audioCarWater;
		carSFXAudioSource.Play();
	}

	void PlayAudioCarJump()
	{
		// Three conditions must hold: a touchdown since the last jump sound, upward speed above 2,
		// and more than 0.5 seconds since the last play.
		if(canPlayAudioCarJump)
		{
			if(carRB.velocity.y > 2)
			{
				if(audioCarJumpTimer > 0.5f)
				{
					canPlayAudioCarJump = false;
					audioCarJumpTimer = 0;
					carJumpAudioSource.Play();
				}
			}
		}
	}

	void PlayAudioCarExplosion()
	{
		carSFXAudioSource.clip = audioCarExplosion;
		carSFXAudioSource.Play();
	}
}
