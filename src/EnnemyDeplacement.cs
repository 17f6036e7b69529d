using System.Collections;
using UnityEngine;
public class EnnemyDeplacement : MonoBehaviour
{
    public SpawnerAMob _mySpawnerAMob;
    public PlayerDeplacement _myPlayer;
    

    public int _currentIndex;


    public GameManager _gameManager;





    public void Start()
    {

        _myPlayer = FindObjectOfType<PlayerDeplacement>();
    }


    public void Update()
    {

        // The enemy steps only on the same Z or W press that moves the player, and only when the player
        // has a tile ahead, so both move in lockstep.
        if((Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.W))&& Time.timeScale ==1 && _myPlayer.enabled && _myPlayer.CanGoToDroit())
        {
            
            _currentIndex += 1;
            // The patrol route wraps back to its first waypoint.
            if (_currentIndex >= _mySpawnerAMob._cheminDeRonde.Length)
            {

                _currentIndex = 0;
            }


            
            AvancerDeUneParcelle(_mySpawnerAMob._cheminDeRonde[_currentIndex]);
        }
    }

    public void AvancerDeUneParcelle(Transform nextParcel)


    {

        transform.LookAt(new Vector3(nextParcel.position.x, 0, nextParcel.position.z));

        



        StartCoroutine(EntrainDeGoToDroit(nextParcel));
        
    }


    IEnumerator EntrainDeGoToDroit(Transform _targetParcel)
    {
        float currentTime = Time.time;
        // Moves at most 0.3 units per frame for half a second toward the waypoint.
        while (Time.time < currentTime + 0.5f)
        {
            transform.position = Vector3.MoveTowards(transform.position, _targetParcel.transform.position, 0.3f);
            yield return new WaitForEndOfFrame();
        }
    }
}
