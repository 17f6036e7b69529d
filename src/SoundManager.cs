/*
 * Picks music by active scene name at Start and drives step and danger audio. Each Z or W press
 * plays clip 2 on the sound source unless the player's counter is 10. Reaching 9 switches that
 * source to clip 3 on loop. Collision calls StartEnemyNearby and DangerSoundOff, whose coroutines
 * trade volume between the music and danger sources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{   
    public AudioClip[] _sounds;
    public AudioClip _playSound;
    public AudioClip _playMusic;
    public AudioSource _sourceMusic;
    public AudioSource _sourceSound;
    public AudioSource _dangerSound;
    public PlayerDeplacement _player;

    public bool _enemyNearby;


    string _sceneName;



    
    private void Start()
    {
        _player = FindObjectOfType<PlayerDeplacement>();
        _sceneName = SceneManager.GetActiveScene().name;
        // _sounds needs at least four clips: 0 for both levels, 1 for MainMenu, 2 per step and 3
        // as the loop.
        if (_sceneName == "Niveau 1" || _sceneName == "Niveau 2")
        {

            _playMusic = _sounds[0];
            _sourceMusic.clip = _playMusic;
            _sourceMusic.Play();
        }
        if (_sceneName == "MainMenu")
        {

            _playMusic = _sounds[1];
            _sourceMusic.clip = _playMusic;
            _sourceMusic.Play();
        }


    }
    private void Update()
    {
        // This reads _parcelCount in the same frame the player's Update increments it, so whether
        // it sees the value from before or after the press depends on script execution order.
        if((Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.W)) && Time.timeScale == 1 &&_player._parcelCount != 10)
        {
            _sourceSound.loop = false;
            _playSound = _sounds[2];
            _sourceSound.clip = _playSound;
            _sourceSound.Play();
        }
        // When the counter reaches 9, the looping clip 3 starts once.
        if(_player._parcelCount == 9 && _sourceSound.clip != _sounds[3])
        {
            _sourceSound.loop = true;
            _playSound = _sounds[3];
            _sourceSound.clip= _playSound;
            _sourceSound.Play();
        }
    }

    public void StartEnemyNearby()
    {
        StartCoroutine(EnemyNearby());
    }
    public void DangerSoundOff()
    {
        StartCoroutine(EnemyFar());
    }

    IEnumerator EnemyNearby()
    {

        // Music drops 0.1 per frame until it is at or below 0.2. Danger volume then rises 0.1 per
        // frame past 0.25, for example 0.1, 0.2, 0.3 from silence, and Play restarts the clip on
        // each step.
        while (_sourceMusic.volume > 0.2f)
        {
            _sourceMusic.volume -= 0.1f;
            yield return new WaitForEndOfFrame();
        }
        while (_dangerSound.volume < 0.25)
        {
            _dangerSound.volume += 0.1f;
            _dangerSound.Play();
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1);
        StopCoroutine(EnemyNearby());
    }
    IEnumerator EnemyFar()
    {
        // The two-second wait means a quick re-entry can start EnemyNearby while this coroutine is
        // still pending, so both can run at once.
        yield return new WaitForSeconds(2f);
        while (_sourceMusic.volume < 0.9f)
        {
            _sourceMusic.volume += 0.1f;
            yield return new WaitForEndOfFrame();
        }
        // Danger volume falls in 0.1 steps to 0.1 or less. Stop is called on each step, so the
        // sound is silent from the first one.
        while (_dangerSound.volume > 0.1f)
        {
            _dangerSound.volume -= 0.1f;
            _dangerSound.Stop();
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1);
        StopCoroutine(EnemyNearby());
    }
}
