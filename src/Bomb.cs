using UnityEngine;

/// <summary>
/// Bomb. Extends from class LevelDynamicObject. Attach to bomb prefabs.
/// </summary>
public class Bomb : LevelDynamicObject
{
	/// <summary>
	/// Is this bomb a floating bomb? Turn on and off its rigidbody2D kinematic according to the boolean on game start.
	/// </summary>
	public bool isKinematicOnGameStart;
	/// <summary>
	/// Check if this bomb has exploded.
	/// </summary>
	public bool didExplode;
	/// <summary>
	/// The PointEffector2D attached to this bomb prefab.
	/// </summary>
	public PointEffector2D pointEffector;
	/// <summary>
	/// The force magnitude on explosion.
	/// </summary>
	public float explosionForce = 100;

	/// <summary>
	/// The original bomb mesh.
	/// </summary>
	public GameObject meshBomb;
	/// <summary>
	/// The exploded bomb mesh.
	/// </summary>
	public GameObject meshBombExploded;

	/// <summary>
	/// Gets its PointEffector2D component on awake.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		
		pointEffector = GetComponent<PointEffector2D>();
		// Copied once on awake. Changing explosionForce afterwards does not reach the effector.
		pointEffector.forceMagnitude = explosionForce;
	}

	/// <summary>
	/// Rigidbodies 2D collisions. If car collides, Hit. If player egg collides, Hit.
	/// </summary>
	void OnCollisionEnter2D(Collision2D __c)
	{
		// A car hit also blows the wheels off through Car.OnBombHit; an egg hit only breaks the
		// egg.
		if(__c.transform.CompareTag("CAR"))
		{
			Hit(true);
		}
		else if(__c.transform.CompareTag("EGG"))
		{
			Hit(false);
		}
	}

	/// <summary>
	/// On game start, add self to game, re-active and re-setup base properties, toggle original and exploded bomb mesh, enable explosion.
	/// </summary>
	public override void OnGameStart ()
	{
		base.OnGameStart();
		
		// Floating bombs stay kinematic until hit. Hit always makes the bomb dynamic.
		rb.isKinematic = isKinematicOnGameStart;
		meshBomb.SetActive(true);
		meshBombExploded.SetActive(false);
		didExplode = false;

		//disable explosion
		pointEffector.enabled = false;
	}

	/// <summary>
	/// On remove from game, stop self, disable explosion.
	/// </summary>
	public override void RemoveFromGame ()
	{
		// The effector is switched off before the base removal, so a removed bomb pushes nothing.
		pointEffector.enabled = false;
		base.RemoveFromGame ();
	}

	/// <summary>
	/// Hit this bomb, causing it to explode. Check who collided and trigger car game over is car, or triger car game over if player. Show explosion FX, show exploded mesh, re-activate its rigidbody2D.
	/// </summary>
	/// <param name="__byCar">If set to <c>true</c>, the bomb was collided by car. Else collided by player.</param>
	void Hit(bool __byCar)
	{
		if(!didExplode)
		{
			// Guards against repeated contacts replaying FX, forces and game over. It is cleared
			// only in OnGameStart.
			didExplode = true;
			
			rb.isKinematic = false;
			meshBomb.SetActive(false);
			meshBombExploded.SetActive(true);
			// The effector pushes nearby bodies for 0.2 seconds, until DisablePointEffector runs.
			pointEffector.enabled = true;
			
			FXExplosion.Instance.Show(tr.position);

			//add random rotation and force
			rb.AddRelativeForce(Random.insideUnitCircle * 50, ForceMode2D.Impulse);
			// The squared length of a point inside the unit circle lies in [0, 1), so the torque
			// falls in [0, 50) and always spins the same way.
			float randomRot = Random.insideUnitCircle.sqrMagnitude * 50;
			rb.AddTorque(randomRot);

			//trigger car game over if car, or trigger egg game over if player
			Car.Instance.OnBombHit(__byCar);

			//disable forces
			Invoke("DisablePointEffector", 0.2f);
		}
	}

	/// <summary>
	/// Disable PointEffector2D.
	/// </summary>
	void DisablePointEffector()
	{
		pointEffector.enabled = false;
	}
}
