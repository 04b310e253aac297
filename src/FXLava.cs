/*
 * Spawns a lava particle prefab where Show is called, destroying the previous spawn first.
 * OnGameInit removes whatever is left from the last round. The component keeps one instance across
 * scenes.
 */
using UnityEngine;

public class FXLava : MonoBehaviour
{
    public static FXLava Instance;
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
        
        if (psCreated != null)
        {
            Destroy(psCreated);
            psCreated = null;
        }
        // The spawned object is not parented, so it stays where it was created.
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
