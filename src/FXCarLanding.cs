/*
 * Plays a landing dust burst at a given position from one particle system. It emits 22 particles
 * on the 2nd, 5th, 8th and later calls in that pattern, and 12 otherwise.
 */
using UnityEngine;

public class FXCarLanding : MonoBehaviour
{
    public static FXCarLanding Instance;
    public ParticleSystem ps;

    [SerializeField]
    private int counter;

    private Transform tr;

    private void Awake()
    {
        Instance = this;
        tr = GetComponent<Transform>();
    }

    public void Show(Vector3 __pos)
    {
        if (ps != null)
        {
            tr.position = __pos;

            counter++;
            ps.time = 0f;
            if (counter % 3 == 2) ps.Emit(22);
            else ps.Emit(12);
        }
    }
}
