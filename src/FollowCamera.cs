/*
 * Keeps this object's x equal to the game camera rig's x each LateUpdate, leaving y and z
 * unchanged.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public Transform tr;

    private void Awake()
    {
        tr = GetComponent<Transform>();
    }

    private void LateUpdate()
    {
        Vector3 tempPos = tr.position;
        tempPos.x = GameCamera.Instance.tr.position.x;
        tr.position = tempPos;
    }
}
