/*
 * Spawns animal prefabs at random points outside a central rectangle and removes any animal the
 * player touches. Awake sets the rectangle bounds and starts a repeating Spawn timer. Start then
 * deactivates the object. While the object is active, Update forwards touches to KillAnimal. Spawn
 * and KillAnimal share _animalList: Spawn appends each new Animal, and KillAnimal kills and
 * removes the animals within _minDistance of the touch.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class AnimalController : MonoBehaviour
{
    /// <summary>
    /// World-space radius around the touch point; an animal at or inside this distance is killed.
    /// </summary>
    [SerializeField] private float _minDistance;

    [SerializeField] private GameObject[] _animalPrefabArray;
    /// <summary>
    /// Weights passed to RandomExtension.WeightedFloatsSingleRoll; the index it returns picks from
    /// _animalPrefabArray, so the two arrays are read index by index together.
    /// </summary>
    [SerializeField] private float[] _animalSpawnChanceFloatArray;

    [SerializeField] private float _spawnFrequency;
    /// <summary>
    /// Probability from 0 to 1 that a timer tick actually spawns an animal.
    /// </summary>
    [SerializeField] private float _spawnChance;

    private Boo.Lang.List<Animal> _animalList;

    private float _leftMostX;
    private float _rightMostX;

    private float _upMostY;
    private float _downMostY;

    private void Awake()
    {
        _animalList = new Boo.Lang.List<Animal>();

        _leftMostX = -4f;
        _rightMostX = 4f;

        _upMostY = 5.5f;
        _downMostY = -5.5f;

        // Spawn is called by name after _spawnFrequency seconds, then every _spawnFrequency
        // seconds.
        InvokeRepeating("Spawn", _spawnFrequency, _spawnFrequency);
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (Input.touchCount >= 1)
        {
            KillAnimal();
        }
    }

    /// <summary>
    /// Only the first touch is tested, and its screen position is converted to world space before
    /// distances are measured.
    /// </summary>
    public void KillAnimal()
    {
        Touch touch = Input.GetTouch(0);

        Vector2 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);

        int animalListCount = _animalList.Count;

        for (int i = 0; i < animalListCount; i++)
        {
            if (Vector2.Distance(touchPosition, _animalList[i].transform.position) <= _minDistance)
            {
                _animalList[i].Kill();
                // After RemoveAt, the next animal shifts into index i, so i and the cached count
                // are both decremented to check it without skipping or overrunning.
                _animalList.RemoveAt(i);
                i--;
                animalListCount--;
            }
        }
    }

    public void Spawn()
    {
        // The activeInHierarchy check means a tick while the object is inactive spawns nothing.
        if (Random.Range(0f, 1f) < _spawnChance && gameObject.activeInHierarchy)
        {
            float randomXPosition = Random.Range(-10f, 10f);

            float randomYPosition = Random.Range(-10f, 10f);

            bool isPositionFound = false;

            // Keeps rerolling until both coordinates lie outside the bounds: for example (6, 2)
            // has x outside but y inside, so only y is rerolled, while (6, -8) is accepted.
            while (!isPositionFound)
            {
                if (randomXPosition > _rightMostX || randomXPosition < _leftMostX)
                {
                    if (randomYPosition > _upMostY || randomYPosition < _downMostY)
                    {
                        isPositionFound = true;
                    }
                    else
                    {
                        randomYPosition = Random.Range(-10f, 10f);
                    }
                }
                else
                {
                    if (randomYPosition > _upMostY || randomYPosition < _downMostY)
                    {
                        randomXPosition = Random.Range(-10f, 10f);
                    }
                    else
                    {
                        randomXPosition = Random.Range(-10f, 10f);
                        randomYPosition = Random.Range(-10f, 10f);
                    }
                }
            }

            int randomAnimalType = RandomExtension.WeightedFloatsSingleRoll(_animalSpawnChanceFloatArray);

            GameObject animalObject = Instantiate(_animalPrefabArray[randomAnimalType], new Vector3(randomXPosition, randomYPosition, 0), Quaternion.identity);
            // Parenting under this object keeps spawned animals in its hierarchy.
            animalObject.transform.parent = transform;

            Animal animal = animalObject.GetComponent<Animal>();

            _animalList.Add(animal);
        }
    }
}
