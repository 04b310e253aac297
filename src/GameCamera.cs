/*
 * Drives the camera rig that follows the car horizontally. OnGameInit takes the car's transform
 * and rigidbody, sets the camera's local z to -40 and snaps the rig to the menu offset.
 * OnGameStart switches the target to the in-game offset, which Update then eases toward. On each
 * Update while following, the car's height picks a zoom distance from a curve, and both the zoom
 * and the rig position are smoothed. OnGameOver stops following, leaving the rig where it is.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameCamera : MonoBehaviour
{
    public static GameCamera Instance;
    public Camera gameCamera;

    [Header("DISTANCE Z")]
    public float targetDistanceZ;
    public Vector3 cameraLocPos;
    public AnimationCurve cameraDistanceZCurve;

    public float cameraSizeInMenu = 12f;
    public float cameraSizeInGame = 18f;
    public float cameraSizeInMenuLandscapeMode = 12f;
    public float cameraSizeInGameLandscapeMode = 18f;
    [Header("OFFSET")]
    private bool changeCameraOffset;
    public float changeCameraOffsetSpeed = 10f;
    public Vector3 cameraOffsetInMenu;
    public Vector3 cameraOffsetInGame;
    /// <summary>
    /// cameraOffset is the offset in use; cameraOffsetTarget is where it is heading while
    /// changeCameraOffset is set.
    /// </summary>
    private Vector3 cameraOffset, cameraOffsetTarget;

    private Transform target;
    private Rigidbody2D targetRB;

    public Transform tr;
    public Vector3 velocity;
    public Vector3 velocityZ;
    private bool canFollow = true;

    private void Awake()
    {
        Instance = this;
        tr = GetComponent<Transform>();
    }

    private void Start()
    {
        OnGameInit();
    }

    private void Update()
    {
        // The move ends on x alone: once x is within 0.1 of the target, changeCameraOffset is
        // cleared.
        if (changeCameraOffset)
            if (cameraOffset.x != cameraOffsetTarget.x)
                if (Mathf.Abs(cameraOffset.x - cameraOffsetTarget.x) > 0.1f)
                    cameraOffset = Vector3.MoveTowards(cameraOffset, cameraOffsetTarget, changeCameraOffsetSpeed * Time.deltaTime);
                else changeCameraOffset = false;
        
        if (canFollow && targetRB != null)
        {
            // Car height is clamped to 0..5 and scaled to 0..1 as the curve input. For example, y
            // 2 gives 0.4, y 7 gives 1 and a negative y gives 0.
            float predictedValue = target.position.y;
            predictedValue = Mathf.Clamp(predictedValue, 0f, 5f) / 5f;
            predictedValue = Mathf.Clamp(predictedValue, 0f, 1f);
            targetDistanceZ = cameraDistanceZCurve.Evaluate(predictedValue);
            // Only z is eased toward the curve distance; x and y keep their values.
            cameraLocPos = Vector3.SmoothDamp(cameraLocPos, new Vector3(cameraLocPos.x, cameraLocPos.y, targetDistanceZ), ref velocityZ, 6f * Time.deltaTime);
            gameCamera.transform.localPosition = cameraLocPos;

            Vector3 __pos = tr.position;
            // x tracks the rigidbody plus the offset, while y and z are fixed to the offset, so
            // the rig never follows the car vertically.
            __pos.x = targetRB.position.x + cameraOffset.x;
            __pos.y = cameraOffset.y;
            __pos.z = cameraOffset.z;
            // Using 6 * deltaTime as the smooth time ties the lag to frame length; at 60 fps it is
            // 0.1 s.
            tr.position = Vector3.SmoothDamp(tr.position, __pos, ref velocity, 6f * Time.deltaTime);
        }
    }

    public void OnThemeChange()
    {
        gameCamera.backgroundColor = ThemeManager.Instance.themes[ThemeManager.Instance.themeId].gameCameraBackgroundColor;
    }

    public void OnGameInit()
    {
        target = Car.Instance.tr;
        targetRB = Car.Instance.carRB;
        canFollow = true;

        cameraLocPos = gameCamera.transform.localPosition;
        gameCamera.transform.localPosition = cameraLocPos;
        // Starting zoom distance; Update later eases toward the curve value.
        targetDistanceZ = -40f;

        cameraLocPos = new Vector3(cameraLocPos.x, cameraLocPos.y, targetDistanceZ);
        gameCamera.transform.localPosition = cameraLocPos;

        cameraOffsetTarget = cameraOffsetInMenu;
        cameraOffset = cameraOffsetTarget;
        changeCameraOffset = false;

        // Snaps the rig without smoothing so a new round does not pan over from the last position.
        Vector3 __pos = tr.position;
        __pos.x = targetRB.position.x;
        __pos += cameraOffset;
        __pos.y = cameraOffset.y;
        __pos.z = cameraOffset.z;
        tr.position = __pos;
    }

    public void OnGameStart()
    {
        target = Car.Instance.tr;
        targetRB = Car.Instance.carRB;
        canFollow = true;

        cameraOffsetTarget = cameraOffsetInGame;
        changeCameraOffset = true;
    }

    public void OnGameOver()
    {
        // canFollow alone stops Update; targetRB is kept.
        canFollow = false;
        target = null;
    }
}
