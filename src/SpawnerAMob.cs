/*
 * At Start, hides the edit-mode marker tile and spawns one enemy at the spawner's position,
 * handing it this spawner so it can follow _cheminDeRonde.
 */
using UnityEngine;

public class SpawnerAMob : MonoBehaviour
{
    [Header("Repere Edit Mode")]
    public GameObject _tileDeRepere;

    [Header("A Remplir")]
    public Transform[] _cheminDeRonde;
    public GameObject _prefabEnemy;

    public void Start()
    {

        _tileDeRepere.SetActive(false);

        GameObject _spawnMob = Instantiate(_prefabEnemy, transform.position, Quaternion.identity);
        _spawnMob.GetComponent<EnnemyDeplacement>()._mySpawnerAMob = this;
    }

}
