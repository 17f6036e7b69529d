/*
 * When the player enters this trigger, fades the vignette up to 100 by 1 per frame, waits two
 * seconds, then loads the scene "Niveau 2".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelEnd : MonoBehaviour
{
    public OldCinemaEffect _oldCineEffect;

 
    // Start is called before the first frame update
    void Start()
    {
        _oldCineEffect = FindObjectOfType<OldCinemaEffect>();
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            Debug.Log("NextLvl");
            StartCoroutine(LoadLvl2());
           
        }
    }

   
    IEnumerator LoadLvl2()
    {
        // Starting from a vignette of 2, this ramp takes 98 frames before the waits begin.
        while (_oldCineEffect.VignetteStrange < 100)
        {
            _oldCineEffect.VignetteStrange += 1;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1);
        Debug.Log("Txt Next Level");
        yield return new WaitForSeconds(1);

        // The fade-down loop after this line works on the current effect object and runs only
        // while this coroutine's object still exists after the load.
        SceneManager.LoadScene("Niveau 2");
        while (_oldCineEffect.VignetteStrange > 2)
        {
            _oldCineEffect.VignetteStrange -= 1;
            yield return new WaitForEndOfFrame();
        }
        StopCoroutine(LoadLvl2());
    }
}
