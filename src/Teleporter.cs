using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public Transform targetTeleportLocation;
    public Transform targetCameraLocation;
    public Camera mainCamera;
    public void Start() {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) // The player is identified by the "Player" tag
        {
            // Move the player to the target location
            other.transform.position = new Vector3(targetTeleportLocation.position.x - 1, targetTeleportLocation.position.y, targetTeleportLocation.position.z);
            
            // Keeps the camera's own z so the view distance does not change when it jumps to the
            // new room.
            float zPos = mainCamera.transform.position.z;
            mainCamera.transform.position = new Vector3(targetCameraLocation.position.x, targetCameraLocation.position.y, zPos);
        }
    }
}
