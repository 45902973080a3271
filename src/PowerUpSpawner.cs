/*
 * Spawns power-up prefabs at random points as children of this object while its coroutine runs.
 * StartSpawning and StopSpawning control the loop, and each tick rolls whether to spawn and which
 * prefab to use by weight. Reset destroys every spawned child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class PowerUpSpawner : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _powerUpPrefabArray;

    [SerializeField]
    private float[] _powerUpSpawnChanceFloatArray; // Chances to spawn each power up

    [SerializeField]
    private float _spawnFrequency;

    [SerializeField]
    private float _spawnChance;

    private float _xLeftMost;
    private float _xRightMost;
    private float _yUpMost;
    private float _yDownMost;

    private void Awake()
    {
        _xLeftMost = -3.0f;
        _xRightMost = 3.0f;
        _yUpMost = 3.5f;
        _yDownMost = 0.0f;
    }

    private void Start()
    {
    }

    public void StartSpawning()
    {
        // Started by name so that the matching StopCoroutine("Spawn") can find and stop it.
        StartCoroutine("Spawn");
    }

    public void StopSpawning()
    {
        StopCoroutine("Spawn");
    }

    private IEnumerator Spawn()
    {
        while (true)
        {
            yield return new WaitForSeconds(_spawnFrequency);

            // Spawns on about _spawnChance of ticks; with 0.25, roughly one tick in four.
            if (Random.Range(0.0f, 1.0f) <= _spawnChance)
            {
                // The weighted roll's result indexes the prefab array, so weights and prefabs pair
                // by position.
                GameObject powerUpGameObject = Instantiate(_powerUpPrefabArray[RandomExtension.WeightedFloatsSingleRoll(_powerUpSpawnChanceFloatArray)], Vector3.zero, Quaternion.identity);
                powerUpGameObject.transform.SetParent(transform);

                // World position with x from -3 to 3 and y from 0 to 3.5, using the bounds set in
                // Awake.
                powerUpGameObject.transform.position = new Vector3(Random.Range(_xLeftMost, _xRightMost), Random.Range(_yDownMost, _yUpMost), 0.0f);
                powerUpGameObject.transform.localScale = Vector3.one;
            }
        }
    }

    public void Reset()
    {
        // Destroy takes effect later in the frame, so the children keep their places and GetChild
        // by index reaches them all.
        for (int i = transform.childCount, index = 0; index < i; index++)
        {
            Transform child = transform.GetChild(index);
            Destroy(child.gameObject);
        }
    }
}
