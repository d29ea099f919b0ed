/*
 * Makes a renderer blink by toggling it every 0.1 s for duration seconds; flashChar starts the
 * blink and ignores calls while one is running. The coroutine uses up duration, and once it
 * reaches zero, Update sets it back to 1 and forces the renderer visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterFlash : MonoBehaviour
{
    public float duration = 1.0f;
    private float flash = .1f;
    public Renderer character;
    private bool flashing = false;
    private SpriteRenderer spriteRenderer;
    private float currentFlash;

    IEnumerator FlashCharacterCoroutine()
    {
        flashing = true;
        while (duration > 0f )
        {
            character.enabled = !character.enabled;
            yield return new WaitForSeconds(flash);
            // duration is used up here, so with 1 s there are about ten toggles.
            duration -= flash;
        }
        character.enabled = true;
        flashing = false;
    }

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void flashChar()
    {
        if (!flashing)
        {
            StartCoroutine(FlashCharacterCoroutine());
        }
    }

    void Update()
    {
        if (duration <= 0)
        {
            StopCoroutine(FlashCharacterCoroutine());
            character.enabled = true;
            flashing = false;
            duration = 1f;
        }
    }
}
