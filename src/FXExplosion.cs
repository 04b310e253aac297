/*
 * Spawns an explosion particle prefab at a position, replacing any instance spawned before.
 * OnGameInit clears the current instance at the start of a round. One persistent instance of this
 * component survives scene loads.
 */
using UnityEngine;

public class FXExplosion : MonoBehaviour
{
    public static FXExplosion Instance;
    public GameObject psCreated;

    private Transform tr;
    public GameObject psPrefab;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            tr = GetComponent<Transform>();
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this) Destroy(gameObject);
    }

    public void Show(Vector3 __pos)
    {
        tr.position = __pos;

        // Destroy takes effect at the end of the frame, so the old and new effects can coexist for
        // that frame.
        if (psCreated != null)
        {
            Destroy(psCreated);
            psCreated = null;
        }
        psCreated = Instantiate(psPrefab, tr.position, Quaternion.identity);
    }

    public void OnGameInit()
    {
        if (psCreated != null)
        {
            Destroy(psCreated);
            psCreated = null;
        }
    }
}
