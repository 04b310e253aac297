/*
 * An ice ramp that cracks shortly after a car hits it, then drops and is removed. A hit swaps to
 * the broken mesh after 0.1 s. After delayToBreak the ramp becomes dynamic so physics can move it,
 * and after the same delay again it is hidden and parked off the level. OnGameStart cancels
 * pending invokes and restores the intact, kinematic state for each new round.
 */
using UnityEngine;

public class RampIce : LevelDynamicObject {
    public GameObject mesh;
    public GameObject meshBroken;
    public float delayToBreak = 0.8f;

    private bool didHit;
    private BoxCollider2D bc;
    public override void Awake() {
        base.Awake();
        // A BoxCollider2D is required, because OnGameStart and Hide use bc without a null check.
        bc = GetComponent<BoxCollider2D>();
    }

    void OnCollisionEnter2D(Collision2D __c) {
        if (__c.transform.CompareTag("CAR")) {
            HitByCar();
        }
    }

    public override void OnGameStart() {
        CancelInvoke();
        base.OnGameStart();
        didHit = false;
        bc.isTrigger = false;
        rb.isKinematic = true;
        mesh.SetActive(true);
        meshBroken.SetActive(false);
    }

    public override void RemoveFromGame() {
        base.RemoveFromGame();

    }

    void HitByCar() {
        if (!didHit) {
            didHit = true;
            CancelInvoke("VisualBreak");
            Invoke("VisualBreak", 0.1f);
            CancelInvoke("Explode");
            // With the default 0.8, the ramp starts moving at 0.8 s and is hidden at 1.6 s after
            // the hit.
            Invoke("Explode", delayToBreak);
        }
    }

    void VisualBreak() {
        mesh.SetActive(false);
        meshBroken.SetActive(true);
    }

    void Explode() {
        // Turning kinematic off hands the ramp to physics, so it can fall or tumble before Hide
        // runs.
        rb.isKinematic = false;
        CancelInvoke("Hide");
        Invoke("Hide", delayToBreak);
    }

    void Hide() {
        tr.position = new Vector2(-2400f, -500f);
        // Making it a trigger stops the parked ramp from blocking anything until the next
        // OnGameStart.
        bc.isTrigger = true;
        rb.isKinematic = true;
        mesh.SetActive(false);
        meshBroken.SetActive(false);
    }

}
