/*
 * A breakable ramp that plays a timed break sequence when a car hits it, then leaves play.
 * OnCollisionEnter2D starts a chain of Invoke calls: one frame swap after another, then a final
 * step that hides the ramp. The didHit flag makes sure only the first car contact starts the
 * chain. OnGameStart cancels any pending invokes and restores the intact state, so the ramp can be
 * reused every round. The rb and tr used here are inherited from LevelDynamicObject.
 */
using UnityEngine;

public class RampExplode : LevelDynamicObject {
    public GameObject mesh;
    public GameObject meshBroken1;
    public GameObject meshBroken2;
    public static float delayToBroken1 = 0.2f;
    public static float delayToBroken2 = 0.2f;
    /// <summary>
    /// Sets when the break sequence starts after a hit. With the default 0.5 and delayToBroken2 at
    /// 0.2, the first frame swap comes at 0.1 s, the second at 0.3 s and the hiding step at 0.5 s.
    /// </summary>
    public float delayToExplode = 0.5f;

    private bool didHit;
    private Collider2D col;
    
    public override void Awake() {
        base.Awake();
        // The ramp may carry either a box or a polygon collider, and col holds whichever is found
        // first.
        col = GetComponent<BoxCollider2D>();
        if (col == null)
            col = GetComponent<PolygonCollider2D>();
        
    }
    
    void OnCollisionEnter2D(Collision2D __c) {
        if (__c.transform.CompareTag("CAR")) {
            HitByCar();
        }
    }

    public override void OnGameStart() {
        // Cancelling first stops a break step left over from the last round from firing after the
        // reset.
        CancelInvoke();
        base.OnGameStart();
        didHit = false;
        col.isTrigger = false;
        // Kinematic keeps the ramp fixed in place until it is hit.
        rb.isKinematic = true;
        mesh.SetActive(true);
        meshBroken1.SetActive(false);
        meshBroken2.SetActive(false);
    }

    public override void RemoveFromGame() {
        base.RemoveFromGame();
    }

    void HitByCar() {
        if (!didHit) {
            didHit = true;
            CancelInvoke("VisualBreak");
            // The offset of 0.4 s means a delayToExplode of 0.4 or less makes this Invoke run on
            // the next frame.
            Invoke("VisualBreak", delayToExplode - 0.4f);
        }
    }

    void VisualBreak() {
        mesh.SetActive(false);
        meshBroken1.SetActive(true);
        CancelInvoke("VisualBreak2");
        // The same delay is used again for the following step, so the two broken frames show for
        // equal times.
        Invoke("VisualBreak2", delayToBroken2);
    }

    void VisualBreak2() {
        meshBroken1.SetActive(false);
        meshBroken2.SetActive(true);
        CancelInvoke("VisualBreak3");
        Invoke("VisualBreak3", delayToBroken2);
    }

    void VisualBreak3() {
        rb.isKinematic = true;
        CancelInvoke();
        // The ramp is parked far off the level and made a trigger, so nothing can collide with it
        // until OnGameStart resets it.
        tr.position = new Vector2(-2400f, -500f);
        col.isTrigger = true;
        rb.isKinematic = true;
        mesh.SetActive(false);
        meshBroken1.SetActive(false);
        meshBroken2.SetActive(false);                             
    }
}
