/*
 * Pauses and resumes play by switching the pause panel and Time.timeScale together, from Escape or
 * Resume, and loads the intro or menu scene.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject _pausePanel;
    public GameObject[] _panelsText;
    public OldCinemaEffect _oldCinemaEffect;
    public SoundManager _soundManager;
    void Start()
    {
        // Time scale persists across scene loads, so a scene entered while paused would otherwise
        // start frozen.
        Time.timeScale = 1;
        _oldCinemaEffect = FindObjectOfType<OldCinemaEffect>();
        _soundManager = FindObjectOfType<SoundManager>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only exact values 1 and 0 toggle; other time scales make Escape do nothing.
            if(Time.timeScale == 1)
            {
                _pausePanel.SetActive(true);
                Time.timeScale = 0;
            }
            else if (Time.timeScale == 0)
            {
                _pausePanel.SetActive(false);
                Time.timeScale = 1;
            }
        }
    }

    /// <summary>
    /// Matches Update's unpause branch.
    /// </summary>
    public void Resume()
    {
        Time.timeScale = 1;
        _pausePanel.SetActive(false);
    }

    public void LVL1()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Intro");
    }

    public void Menu()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
    }
}
