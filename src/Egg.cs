using UnityEngine;

/// <summary>
/// Egg characters.
/// </summary>
public class Egg : MonoBehaviour {

	/// <summary>
	/// Check if the egg is dead already to avoid multiple game overs.
	/// </summary>
	public bool isDead;

	/// <summary>
	/// Mesh GameObject reference. Instantiate only one A or B type on every game object, and toggle to change.
	/// </summary>
	public GameObject eggAMesh, eggBMesh;

	/// <summary>
	/// The egg's transform.
	/// </summary>
	[HideInInspector]
	public Transform tr;
	/// <summary>
	/// The egg's rigidbody2D.
	/// </summary>
	[HideInInspector]
	public Rigidbody2D rb;

	/// <summary>
	/// The FX gets triggered once this collides with dead zones.
	/// </summary>
	public ParticleSystem ps;

	/// <summary>
	/// Caches the required components on awake.
	/// </summary>
	void Awake()
	{
		tr = GetComponent<Transform>();
		rb = GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// Rigidbody2D collisions enter, check if not dead, trigger game over.
	/// </summary>
	void OnCollisionEnter2D(Collision2D __c)
	{
		//don't do anything if dead already
		if(isDead) return;

		//if anything collides aside from the cars wheel, trigger game over
		if(!__c.transform.CompareTag("CAR"))
		{
			// Any collision not tagged CAR breaks the egg, including ground and scenery.
			TriggerGameOver(true);
		}
	}

	/// <summary>
	/// Rigidbody2D triggers. If dead, skip. If water, trigger heavy shift in rigidbody mass properties and speed through Car.Instance.OnEggHitWater(), than game over. If deadzones, check and game over.
	/// </summary>
	void OnTriggerEnter2D(Collider2D __c)
	{
		//don't do anything if dead already
		if(isDead) return;

		//on water dead zones, hit water and trigger game over
		if(__c.CompareTag("WATERDEADZONE"))
		{
			// HitWater runs before TriggerGameOver, which does not explode the egg here. The now
			// heavier egg keeps falling in the water.
			HitWater ();
			TriggerGameOver(false);
		}
		//on dead zones, trigger game over
		else if(__c.CompareTag("DEADZONE"))
		{
			TriggerGameOver(false);
		}
	}

	/// <summary>
	/// Trigger the game over. Game over is instantly triggered on egg colliding with anything that is not the car, or falling into dead zones. The egg explodes when doExplode is true, else it never explodes.
	/// </summary>
	/// <param name="__doExplode">If set to <c>true</c> do explode.</param>
	public void TriggerGameOver(bool __doExplode)
	{
		if(!isDead)
		{
			// Set first so later collisions or hazard calls in the same run are ignored.
			isDead = true;

			// Recorded before the egg is moved away, so it holds the point where the egg broke.
			Car.Instance.crashPosition = tr.position;

			//if explode
			if(__doExplode)
			{
				//egg explosion
				EggExplode.Instance.OnEggExplode(rb.position, rb.velocity);

				// The exploded egg is parked at a fixed spot and made kinematic so it touches
				// nothing further. OnGameInit moves it back.
				tr.position = new Vector3(-200, 500, 0);
				rb.isKinematic = true;
			}

			GameLogic.Instance.GameOver();
		}
	}

	/// <summary>
	/// On game init, if eggTheme type A is selected, show meshA, reset rigidbodies properties and isDead.
	/// </summary>
	/// <param name="__spawnPos">The spawn position.</param>
	public void OnGameInit(Vector3 __spawnPos)
	{
		int id = ShopManager.Instance.currentEggId;
		ShopManager.EGGTYPE eggTheme = ShopManager.Instance.eggThemes[id].type;

		//check egg theme based on current id
		if(eggTheme == ShopManager.EGGTYPE.EggB || eggTheme == ShopManager.EGGTYPE.RingB)
		{
			// Egg types other than these four leave both meshes as they were.
			eggAMesh.SetActive(false);
			eggBMesh.SetActive(true);
		}
		else if(eggTheme == ShopManager.EGGTYPE.EggA || eggTheme == ShopManager.EGGTYPE.RingA)
		{
			eggAMesh.SetActive(true);
			eggBMesh.SetActive(false);
		}

		//reset egg
		rb.isKinematic = true;
		// Kinematic until OnGameStart, so the egg rests at the spawn point.
		tr.position = __spawnPos;
		tr.rotation = Quaternion.identity;
		// isDead is cleared only here; TriggerGameOver and OnGameOver set it.
		isDead = false;
	}

	/// <summary>
	/// On game start, reset velocity and rigidbody properties, than activate.
	/// </summary>
	public void OnGameStart()
	{
		//egg init
		rb.isKinematic = false;
		// Zeroed after turning dynamic so motion from the previous run does not carry over.
		rb.velocity = Vector2.zero;
		rb.angularVelocity = 0;
	}
	/// <summary>
	/// On game over, set isDeag to true.
	/// </summary>
	public void OnGameOver()
	{
		isDead = true;
	}
	
	/// <summary>
	/// Apply heavy changes on rigidbody properties and car physics for hitting water.
	/// </summary>
	void HitWater()
	{
		// The mass is fixed at 5 here; Car.OnGameInit restores it to eggMass.
		rb.mass = 5;
		Car.Instance.OnEggHitWater();
	}
}
