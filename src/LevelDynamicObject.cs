using UnityEngine;

/// <summary>
/// Base of the level objects that move during a run: each run puts them back where the section
/// placed them.
/// </summary>
public class LevelDynamicObject : MonoBehaviour
{
    public Transform tr;
    public Rigidbody2D rb;
    public bool isInGame;

    private Vector3 initialLocPos;
    private Quaternion initialLocRot;

    /// <summary>
    /// Caches the transform, the rigidbody (an object may have none) and the initial local position
    /// and rotation.
    /// </summary>
    public virtual void Awake()
    {
        tr = GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();
        initialLocPos = tr.localPosition;
        initialLocRot = tr.localRotation;
    }

    public virtual void OnGameStart()
    {
        isInGame = true;
        tr.localPosition = initialLocPos;
        tr.localRotation = initialLocRot;
        if (rb != null)
        {
            rb.velocity = Vector2.zero;
            rb.angularVelocity = 0;
        }
    }

    public virtual void RemoveFromGame()
    {
        isInGame = false;
        if (rb != null)
        {
            rb.velocity = Vector2.zero;
            rb.angularVelocity = 0;
            rb.isKinematic = true;
        }
    }
}
