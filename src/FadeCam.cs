/*
 * At scene start, finds the OldCinemaEffect and lowers its vignette by 1 each frame until it
 * reaches 2, fading in from whatever value the effect starts with.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeCam : MonoBehaviour
{

    public OldCinemaEffect _oldCineEffect;
    // Start is called before the first frame update
    void Start()
    {
        _oldCineEffect = FindObjectOfType<OldCinemaEffect>();


        StartCoroutine(FadeIn());
    }

    IEnumerator FadeIn()
    {

        while (_oldCineEffect.VignetteStrange > 2)
        {
            _oldCineEffect.VignetteStrange -= 1;
            yield return new WaitForEndOfFrame();
        }
        StopCoroutine(FadeIn());
    }
}
