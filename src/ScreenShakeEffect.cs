/*
 * Keeps one instance reachable through a static field, and later copies remove this component.
 * Shake starts a coroutine that puts the object at random points radius units from its parent's
 * origin every frame for duration seconds, then restores local zero.
 */
using System.Collections;
using UnityEngine;

public class ScreenShakeEffect : MonoBehaviour
{
    public static ScreenShakeEffect instance;

    void Start()
    {
        if (instance != null && instance != this) 
        {
            Destroy(this);
            return;
        } 
        else
        {
            instance = this;
        }
    }
    public static void Shake(float duration, float radius)
    {
        // Relies on instance having been set by a Start call.
        instance.StartCoroutine(instance.ShakeEffect(duration, radius));
    }

    public IEnumerator ShakeEffect(float duration, float radius)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            transform.localPosition = Random.onUnitSphere * radius;
            yield return null;
        }
        // Resets to local zero rather than to any earlier offset.
        transform.localPosition = Vector3.zero;
    }
}
