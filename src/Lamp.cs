/*
 * Flickers the Light on this object while the player's step counter equals 10, by starting a short
 * off-on coroutine from Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lamp : MonoBehaviour
{

    public PlayerDeplacement _player;

    public SoundManager _soundManager;
    // Start is called before the first frame update
    void Start()
    {
        
        _player = FindObjectOfType<PlayerDeplacement>();
        _soundManager = FindObjectOfType<SoundManager>();

    }

    // Update is called once per frame
    void Update()
    {
        // The counter stays at 10 until the next step, so a new flicker coroutine starts on every
        // frame in between and they overlap.
        if(_player._parcelCount == 10)
        {
            if(_player._parcelCount != 1)
                {
                StartCoroutine(Clignottement());
                
            }
            else if( _player._parcelCount == 1)
            {
                StopCoroutine(Clignottement());
            }
        }
    }

    /// <summary>
    /// Sets intensity to 0, 1, 0, 1 with 0.2 s gaps, about 0.8 s in all, and ends lit. It needs a
    /// Light component on the same object.
    /// </summary>
    IEnumerator Clignottement()
    {
        gameObject.GetComponent<Light>().intensity = 0f;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<Light>().intensity = 1f;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<Light>().intensity = 0f;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<Light>().intensity = 1f;
        yield return new WaitForSeconds(0.2f);
    }
}
