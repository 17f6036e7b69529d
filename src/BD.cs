/*
 * Shows comic panels one at a time as the Up Arrow is held, at most one every half second, hides
 * earlier pages at set counts, and then loads the first level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BD : MonoBehaviour
{
    public Image[] _bdCases;
    public GameObject[] _pages;
    public int _incrémentation;
    private float _duration=0;

    private void Update()
    {

        // Counts 10 and 16 hide the first and second page objects, so _pages needs at least two
        // entries.
        if(_incrémentation == 10)
        {
            _pages[0].SetActive(false);
        }
        if (_incrémentation == 16)
        {
            _pages[1].SetActive(false);
        }
        // The counter runs from 0 to Length+1; the press after the last panel reveals nothing and
        // lets the scene load below.
        if (_incrémentation != (_bdCases.Length+1))
        {


            if (Time.time > _duration && Input.GetKey(KeyCode.UpArrow))
            {
                Debug.Log("Up Arrow");
                _incrémentation++;
                if (_incrémentation <= _bdCases.Length) _bdCases[_incrémentation-1].gameObject.SetActive(true);
                // GetKey stays true while the key is held, so this half-second cooldown stops one
                // hold from revealing several panels at once.
                _duration = Time.time + 0.5f;
            }
        }
        else

        {
            
            SceneManager.LoadScene("Niveau 1");
        }
       
    }
}
