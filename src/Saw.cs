/*
 * A spinning saw that a car or egg knocks loose, launching the blade and pushing nearby bodies
 * away. Update spins the blade pivot while canRotate is set. The first trigger contact calls Hit,
 * which frees the blade rigidbody, gives it an upward impulse and spin, and briefly turns on a
 * PointEffector2D. It also tells the car whether the contact came from a car. OnGameStart and
 * RemoveFromGame put the blade back at its stored local position and reset the flags, so the saw
 * can be reused each round.
 */
using UnityEngine;

public class Saw : LevelDynamicObject {
    bool didExplode;
    bool canRotate;
    public float rotationSpeed = 150f;
    /// <summary>
    /// The per-round spin rate, chosen in OnGameStart from rotationSpeed.
    /// </summary>
    private float rotationRandomSpeed = 150f;
    public PointEffector2D pointEffector;
    public Transform meshSawPivot;
    public Rigidbody2D sawRB;
    public float explosionForce  = 200f;
    CircleCollider2D colTrigger;
    Vector2 sawInitialLocPos;
    public GameObject sawAxe;

    public override void Awake() {
        base.Awake();
        sawRB.mass = 2f;
        sawRB.drag = 0.1f;
        
        colTrigger  = GetComponent<CircleCollider2D>();
        // The blade's starting local position is stored once, so each reset can put it back after
        // it has been launched.
        sawInitialLocPos = sawRB.transform.localPosition;
        pointEffector = sawRB.transform.GetComponent<PointEffector2D>();
        // A positive force magnitude makes the effector push bodies away from the blade while it
        // is enabled.
        pointEffector.forceMagnitude = explosionForce;
    }

    

    void Update() {
        if (canRotate) {
            // The rotation is scaled by deltaTime, so the default 150 turns the pivot about 150
            // degrees per second whatever the frame rate.
            meshSawPivot.Rotate(Vector3.forward*rotationRandomSpeed *Time.deltaTime, Space.World);
        }
    }



    void OnTriggerEnter2D(Collider2D __c) {
        if (__c.transform.CompareTag("CAR")) {
            Hit(true);
        } else if (__c.transform.CompareTag("EGG")) {
            Hit(false);
        }
    }

    public override void OnGameStart() {
        base.OnGameStart();
        if (sawAxe != null)
            sawAxe.SetActive(true);
        // Each round picks a spin rate within 10 percent of rotationSpeed. For example, 150 gives
        // a value from 135 to 165.
        rotationRandomSpeed = rotationSpeed * Random.Range(0.9f, 1.1f);
        sawRB.isKinematic = true;
        sawRB.velocity = Vector2.zero;
        sawRB.angularVelocity = 0;
        // Velocity is zeroed and the blade repositioned while kinematic, so the blade from the
        // last round does not keep moving.
        sawRB.transform.localPosition = sawInitialLocPos;
        colTrigger.enabled = true;
        canRotate = true;
        // rotationSpeed is rescaled as well, so the base used for the next round's pick changes
        // each round.
        rotationSpeed *= Random.Range(0.9f, 1.1f);
        didExplode = false;
        pointEffector.enabled = false;
    }

    public override void RemoveFromGame() {
        sawRB.isKinematic = true;
        sawRB.transform.localPosition = sawInitialLocPos;
        colTrigger.enabled = false;
        pointEffector.enabled = false;
        canRotate = false;
        base.RemoveFromGame();
    }




    void Hit(bool __byCar) {
        // didExplode, together with the trigger collider being turned off, means only the first
        // contact launches the blade.
        if (!didExplode) {             
            if(sawAxe != null)
                sawAxe.SetActive(false);
            colTrigger.enabled = false;
            didExplode = true;
            canRotate = false;
            sawRB.isKinematic = false;
            pointEffector.enabled = true;
            // The impulse is mostly upward, at 20 to the right and 120 up.
            sawRB.AddForce((Vector2.right * 20f) + (Vector2.up * 120f), ForceMode2D.Impulse);
            // sqrMagnitude of a point inside the unit circle is between 0 and 1, so the torque
            // ranges from 0 to 50.
            sawRB.AddTorque(Random.insideUnitCircle.sqrMagnitude * 50f);
            Car.Instance.OnSawHit(__byCar);
            // The effector stays on for only 0.2 s, giving one short push outward rather than a
            // constant force.
            Invoke("DisablePointEffector", 0.2f);
        }
    }


    void DisablePointEffector() {
        pointEffector.enabled = false;
    }
}
