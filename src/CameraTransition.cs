/*
 * Pans the camera between rooms and can reset it to its starting position. MoveCamera is a
 * coroutine started by the player's door handling. It lerps from the current position to the
 * target over transitionTime seconds and holds ArrowKeyMovement.playerMove false while panning. At
 * the end it restores the player's sprite order and snaps exactly onto the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public class CameraTransition : MonoBehaviour
{
    public float transitionTime = 1f;
    private Vector3 originalCameraPosition;
    public MonoBehaviour player;
    private int spriteIndex;
    LayerMask allObj;

    void Start()
    {
        originalCameraPosition = transform.position;
    }

    public void ResetCamera()
    {
        transform.position = originalCameraPosition;
    }

    public IEnumerator MoveCamera(Vector3 targetPosition)
    {
        Vector3 startPosition = transform.position;
        float elapsedTime = 0;
        while (elapsedTime < transitionTime)
        {
            ArrowKeyMovement.playerMove = false;
            // Example with transitionTime 1: at 0.5 s elapsed the camera is halfway; the last
            // frame may stop short of the target, which the final assignment corrects.
            transform.position = Vector3.Lerp(startPosition, targetPosition, elapsedTime / transitionTime);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        ArrowKeyMovement.playerMove = true;
        player.GetComponent<SpriteRenderer>().sortingOrder = 2;
        transform.position = targetPosition;
        Debug.Log("Camera_Move");
    }


}
