/*
 * Moves the player one tile forward on each Z or W press. An overlap sphere at firePoint finds a
 * tile on the parcel layer, and a one-second coroutine slides the player toward it. Each press
 * also advances _parcelCount, which Lamp and SoundManager read to time their flicker and sounds.
 * EnnemyDeplacement calls CanGoToDroit on the same press to decide whether enemies step too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDeplacement : MonoBehaviour
{


    public GameObject _currentParcel;
    public GameObject _targetParcel;
    public GameObject _entireWorld;
    public Collider[] _listColliderDevantPlayer;
    public Transform firePoint;
    public LayerMask _parcelLayerMask;
    public int _parcelCount;
    public Lamp _lamp;
    public Animator m_animator;

    


    // Start is called before the first frame update
    void Start()
    {
        _lamp = FindObjectOfType<Lamp>();
    }

    // Update is called once per frame
    void Update()
   
    {

        // && binds tighter than ||, so this reads as (Z and unpaused) or (W and unpaused).
        if (Input.GetKeyDown(KeyCode.Z) && Time.timeScale == 1 || (Input.GetKeyDown(KeyCode.W) && Time.timeScale == 1))
        {
            Debug.Log("Z Input validée");
            _parcelCount += 1;
            // The press that would make 11 wraps the counter to 0, so it cycles through 0 to 10.
            // It counts presses even when no tile is ahead.
            if (_parcelCount == 11)
            {
                _parcelCount = 0;
            }
            if (CanGoToDroit())
            {
                GoToutDroit();
            }

        }
                



    }
    public int _lifePoints = 3;

    public bool CanGoToDroit()
    {
        Debug.Log("Bool Envoyé");
        // Radius 0.5 around firePoint. The first collider returned becomes the target, so when
        // tiles overlap, the choice follows the order the query returns them in.
        _listColliderDevantPlayer = Physics.OverlapSphere(firePoint.position, 0.5f, _parcelLayerMask);
        if (_listColliderDevantPlayer.Length > 0)
        {
            _targetParcel = _listColliderDevantPlayer[0].gameObject;
            Debug.Log("Bool True");
            return true;
        }
        Debug.Log("Bool False");
        return false;

                         

    }

    public void GoToutDroit()
    {
        Debug.Log("Go tout droit meme");
        // Stopping every running coroutine first keeps an earlier slide from fighting the new one
        // over position.
        StopAllCoroutines();
                StartCoroutine(EntrainDeGoToDroit());
        

    }

    IEnumerator EntrainDeGoToDroit()
    {
       
        m_animator.SetBool("IsMoving", true);

        float currentTime = Time.time;
        while (Time.time < currentTime + 1)
        {
            // MoveTowards covers at most 0.2 units per frame and stops at the tile, so for the
            // rest of the second the position just stays on it.
            transform.position = Vector3.MoveTowards(transform.position, _targetParcel.transform.position, 0.2f);
            yield return new WaitForEndOfFrame();
        }
        StopCoroutine(EntrainDeGoToDroit());
        m_animator.SetBool("IsMoving", false);
    }


}
