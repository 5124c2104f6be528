/*
 * Shows facial expressions and a periodic blink on the Face object, drawing through a UI Image or
 * a SpriteRenderer depending on isUI. Awake caches the matching component, OnEnable sets the first
 * eye frame and starts a blink coroutine that restarts itself, and each expression method swaps
 * the sprite and restarts that coroutine from its four-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// character animation: this class use to show different expressions and blinking eyes for the character
/// </summary>
public class CharacterAnimation : MonoBehaviour {

    public GameObject Face;
    public Sprite smile;
    public Sprite sad;
    public Sprite openMouth;
    public Sprite [] eyes;
    public bool isUI;
    SpriteRenderer thisRenderer;
    Image thisImage;

    private void Awake()
    {
        // Only the component matching isUI is cached and the other reference stays null, so isUI
        // must keep its value after Awake.
        if (isUI)
        {
            thisImage = Face.GetComponent<Image>();
        }
        else
        {
            thisRenderer = Face.GetComponent<SpriteRenderer>();
        }
    }

    private void OnEnable()
    {
        
        if (isUI)
        {
            thisImage.sprite = eyes[0];
        }
        else
        {
            thisRenderer.sprite = eyes[0];
        }
        StartCoroutine(EyesAnimation());
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void SmilyFace()
    {
        // Stopping the running blink chain keeps only one chain alive, so the next blink comes
        // four seconds after this change.
        StopAllCoroutines();
        if (isUI)
        {
            thisImage.sprite = smile;
        }
        else
        {
            thisRenderer.sprite = smile;
        }
        StartCoroutine(EyesAnimation());  
    }

    public void SadyFace()
    {
        StopAllCoroutines();
        if (isUI)
        {
            thisImage.sprite = sad;
        }
        else
        {
            thisRenderer.sprite = sad;
        }
        StartCoroutine(EyesAnimation());
    }

    public void MouthOpenFace()
    {
        StopAllCoroutines();
        if (isUI)
        {
            thisImage.sprite = openMouth;
        }
        else
        {
            thisRenderer.sprite = openMouth;
        }
        StartCoroutine(EyesAnimation());
    }

    /// <summary>
    /// Each cycle shows eyes[1] and eyes[2] for 0.1 s each and then eyes[0], so eyes needs at least
    /// three entries; because expressions and eye frames share one sprite slot, a blink replaces
    /// the current expression.
    /// </summary>
    public IEnumerator EyesAnimation()
    {
        yield return new WaitForSeconds(4f);
        if (isUI)
        {
            thisImage.sprite = eyes[1];
            yield return new WaitForSeconds(0.1f);
            thisImage.sprite = eyes[2];
            yield return new WaitForSeconds(0.1f);
            thisImage.sprite = eyes[0];
        }
        else
        {
            thisRenderer.sprite = eyes[1];
            yield return new WaitForSeconds(0.1f);
            thisRenderer.sprite = eyes[2];
            yield return new WaitForSeconds(0.1f);
            thisRenderer.sprite = eyes[0];
        }
        
        StartCoroutine(EyesAnimation());
    }

}
