using UnityEngine;

/// <summary>Puts the camera over the target's x and y each frame, keeping its own z</summary>
public class CameraFolow : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
    }
}
