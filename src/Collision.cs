/*
 * Handles trigger events for several kinds of object, picking its behaviour from this object's own
 * tag and name. On the player's collider, touching an enemy costs a life, flashes the vignette and
 * destroys that enemy. Enemy zones fade danger audio in and out through SoundManager. The
 * triggerFille objects show text panels or a screamer. References are looked up at Start, so the
 * player, cinema effect, sound manager and game manager must already exist in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Collision : MonoBehaviour
{
    public PlayerDeplacement _player;
    public OldCinemaEffect _oldCineEffect;
    public SoundManager _soundManager;
    public GameObject _relativeEnemy;
    public GameManager _gameManager;
    public GameObject[] _panelsText;
    public AudioSource _screamer;
    private float _duration = 0;

    private void Start()
    {
        _player = FindObjectOfType<PlayerDeplacement>();
        _oldCineEffect = FindObjectOfType<OldCinemaEffect>();
        _soundManager = FindObjectOfType<SoundManager>();
        _gameManager = FindObjectOfType<GameManager>();
        
    }
    private void OnTriggerStay(Collider other)
    {

        // While the player stays in a zone whose _relativeEnemy is unset or destroyed, the danger
        // audio is faded back down.
        if (other.tag == "Player" && gameObject.tag == "EnemyZone" && _relativeEnemy == null)
        {
            _soundManager.DangerSoundOff();
            
        }
         
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && gameObject.tag == "EnemyZone")
        {
            Debug.Log("EnemyZone Trigger");
            _soundManager.DangerSoundOff();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        
        if (other.tag == "Enemy" && gameObject.tag == "Player")
        {
            _soundManager.StartEnemyNearby();
            

            Debug.Log("Contact with Player");
            // One-second cooldown: a second enemy touched within that second costs no life and
            // gives no flash, though it is still destroyed below.
            if(Time.time > _duration)
            { 
            _player._lifePoints--;
                StartCoroutine(collideEffect());
                _duration = Time.time + 1f;
             }
            // The enemy root is reached through its parent EnnemyDeplacement, so the trigger
            // collider can sit on a child object.
            Destroy(other.GetComponentInParent<EnnemyDeplacement>().gameObject);
            Debug.Log("Détruit");
            StopCoroutine(collideEffect()); 
          
            
        }
        if (other.tag == "Player" && gameObject.tag == "EnemyZone")
        {
            Debug.Log("EnemyZone Trigger");
            _soundManager.StartEnemyNearby();
        }

        // Object names "1", "2" and "3" choose what plays, and they use _panelsText entries 0, 1
        // and 2.
        if (other.tag =="Player" && gameObject.tag =="triggerFille" && name =="1")
        {
            Debug.Log("1");
            StartCoroutine(txt1());

        }
        if (other.tag == "Player" && gameObject.tag == "triggerFille" && name == "2")
        {
            Debug.Log("2");
            StartCoroutine(txt2());

        }
        if (other.tag == "Player" && gameObject.tag == "triggerFille" && name == "3")
        {
            Debug.Log("3");
            StartCoroutine(Screamer());

        }

    }

    /// <summary>
    /// Raises the vignette by 1 each frame up to 100, holds it for two seconds, then lowers it to
    /// 2. Starting from 2, each ramp takes 98 frames, about 1.6 seconds at 60 fps.
    /// </summary>
    IEnumerator collideEffect()
    {
        while (_oldCineEffect.VignetteStrange < 100)
        {
            _oldCineEffect.VignetteStrange += 1;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(1);
        while (_oldCineEffect.VignetteStrange > 2)
        {
            _oldCineEffect.VignetteStrange -= 1;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Freezes the player by disabling its movement component for two seconds. The jitter value set
    /// here stays after the panel hides.
    /// </summary>
    IEnumerator txt1()
    {
        _panelsText[0].SetActive(true);
        _player.enabled = false;
        _gameManager._oldCinemaEffect.JitterStrange = 0.0025f;
        yield return new WaitForSeconds(2);
        _panelsText[0].SetActive(false);
        _player.enabled = true;
        StopCoroutine(txt1());
    }

    IEnumerator txt2()
    {
        _panelsText[1].SetActive(true);
        _player.enabled = false;
        _gameManager._oldCinemaEffect.JitterStrange = 0.006f;
        yield return new WaitForSeconds(2);
        _panelsText[1].SetActive(false);
        _player.enabled = true;
        StopCoroutine(txt2());
    }
    /// <summary>
    /// Shows panel 2, freezes the player, plays the screamer and stops the music, then after four
    /// seconds calls GameManager.Menu. The player is not re-enabled here.
    /// </summary>
    IEnumerator Screamer()
    {
        _panelsText[2].SetActive(true);
        _player.enabled = false;
        _screamer.Play();
        _gameManager._soundManager._sourceMusic.Stop();
        yield return new WaitForSeconds(4);
        _gameManager.Menu();
        StopCoroutine(txt2());
    }
}
