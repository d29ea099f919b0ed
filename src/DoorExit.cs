using UnityEngine;

/// <summary>
/// This trigger shifts the camera relative to wherever it is now.
/// </summary>
public class DoorExit : MonoBehaviour
{
    public Vector3 cameraOffset;
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Exit");
        if (other.CompareTag("Player"))
        {
            GameObject mainCamera = Camera.main.gameObject;
            CameraTransition cameraTransition = mainCamera.GetComponent<CameraTransition>();
            Vector3 newCameraPos = mainCamera.transform.position + cameraOffset;
            // The offset is added to the current camera position, so repeated exits keep shifting
            // the view further.
            StartCoroutine(cameraTransition.MoveCamera(newCameraPos));
        }
    }
}
