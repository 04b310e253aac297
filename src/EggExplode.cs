/*
 * Shows an egg breaking into four physics pieces. GameLogic.GameInit calls OnGameInit, which reads
 * the shop's current egg theme, enables one of two piece sets (A or B), parks the effect far off
 * screen and snaps each piece back to its container origin with physics frozen. OnEggExplode later
 * moves the effect to the given position and releases the chosen set with randomized velocities
 * and fixed spins. The isEggB flag carries the choice from init to burst, so OnGameInit has to run
 * before OnEggExplode in each round.
 */
using UnityEngine;

public class EggExplode : MonoBehaviour
{
    public static EggExplode Instance;

    #region EGG A
    public GameObject eggAContainer;
    /// <summary>
    /// Pieces of egg A; both piece arrays are indexed 0 to 3 below, so each needs at least four
    /// entries.
    /// </summary>
    public Rigidbody2D[] eggParts;
    #endregion

    #region EGG B
    public GameObject eggBContainer;
    public Rigidbody2D[] eggBParts;
    /// <summary>
    /// Set in OnGameInit from the theme type and read in OnEggExplode to pick which array bursts.
    /// </summary>
    private bool isEggB;
    #endregion

    private Transform tr;

    private void Awake()
    {
        Instance = this;
        tr = GetComponent<Transform>();
    }

    public void OnGameInit()
    {
        // Moves the whole effect far from the play area so the reassembled pieces stay out of view
        // until a burst.
        tr.position = new Vector3(-3000f, 500f, 0f);

        #region EGG INIT
        // EggB and RingB themes both use the B piece set; every other type uses set A.
        if (ShopManager.Instance.eggThemes[ShopManager.Instance.currentEggId].type == ShopManager.EGGTYPE.EggB ||
            ShopManager.Instance.eggThemes[ShopManager.Instance.currentEggId].type == ShopManager.EGGTYPE.RingB)
        {
            isEggB = true;
            eggAContainer.SetActive(false);
            eggBContainer.SetActive(true);

            // Resetting local transforms reassembles the egg after an earlier burst scattered the
            // pieces.
            eggBParts[0].transform.localPosition = Vector3.zero;
            eggBParts[0].transform.localRotation = Quaternion.identity;
            eggBParts[1].transform.localPosition = Vector3.zero;
            eggBParts[1].transform.localRotation = Quaternion.identity;
            eggBParts[2].transform.localPosition = Vector3.zero;
            eggBParts[2].transform.localRotation = Quaternion.identity;
            eggBParts[3].transform.localPosition = Vector3.zero;
            eggBParts[3].transform.localRotation = Quaternion.identity;

            // Kinematic bodies ignore gravity and forces, holding the pieces in place until
            // OnEggExplode releases them.
            eggBParts[0].isKinematic = true;
            eggBParts[1].isKinematic = true;
            eggBParts[2].isKinematic = true;
            eggBParts[3].isKinematic = true;
        }
        else
        {
            isEggB = false;
            eggAContainer.SetActive(true);
            eggBContainer.SetActive(false);

            eggParts[0].transform.localPosition = Vector3.zero;
            eggParts[0].transform.localRotation = Quaternion.identity;
            eggParts[1].transform.localPosition = Vector3.zero;
            eggParts[1].transform.localRotation = Quaternion.identity;
            eggParts[2].transform.localPosition = Vector3.zero;
            eggParts[2].transform.localRotation = Quaternion.identity;
            eggParts[3].transform.localPosition = Vector3.zero;
            eggParts[3].transform.localRotation = Quaternion.identity;

            eggParts[0].isKinematic = true;
            eggParts[1].isKinematic = true;
            eggParts[2].isKinematic = true;
            eggParts[3].isKinematic = true;
        }
        #endregion
    }

    public void OnEggExplode(Vector3 __pos, Vector2 __velocity)
    {
        SoundManager.Instance.PlayEggExplosion();

        // The position is set before the bodies turn dynamic, so the pieces start from the burst
        // point.
        tr.position = __pos;

        #region EGG BURST
        if (isEggB)
        {
            eggBParts[0].isKinematic = false;
            eggBParts[1].isKinematic = false;
            eggBParts[2].isKinematic = false;
            eggBParts[3].isKinematic = false;

            // Keeps only the speed of the incoming velocity and picks a random direction no longer
            // than that speed. For example, velocity (6, 8) has magnitude 10, a sample of (-0.3,
            // 0.5) becomes (-3, 5), and x is then made non-negative, giving (3, 5).
            float mag = __velocity.magnitude;
            __velocity = Random.insideUnitCircle * mag;
            __velocity.x = Mathf.Abs(__velocity.x);

            // Per-piece multipliers spread the pieces apart. With (3, 5), piece 0 gets (4.5, 7.5)
            // and piece 1 gets (7.5, 12.5).
            eggBParts[0].velocity = __velocity * 1.5f;
            eggBParts[1].velocity = __velocity * 2.5f;
            eggBParts[2].velocity = __velocity * 2.0f;
            eggBParts[3].velocity = __velocity * 1.2f;

            // Fixed spins in degrees per second, with mixed signs so the pieces turn different
            // ways.
            eggBParts[0].angularVelocity = 50f;
            eggBParts[1].angularVelocity = -80f;
            eggBParts[2].angularVelocity = -60f;
            eggBParts[3].angularVelocity = 120f;
        }
        else
        {
            eggParts[0].isKinematic = false;
            eggParts[1].isKinematic = false;
            eggParts[2].isKinematic = false;
            eggParts[3].isKinematic = false;

            float mag = __velocity.magnitude;
            __velocity = Random.insideUnitCircle * mag;
            __velocity.x = Mathf.Abs(__velocity.x);

            eggParts[0].velocity = __velocity * 1.5f;
            eggParts[1].velocity = __velocity * 2.5f;
            eggParts[2].velocity = __velocity * 2.0f;
            eggParts[3].velocity = __velocity * 1.2f;

            eggParts[0].angularVelocity = 50f;
            eggParts[1].angularVelocity = -80f;
            eggParts[2].angularVelocity = -60f;
            eggParts[3].angularVelocity = 120f;
        }
        #endregion
    }
}
