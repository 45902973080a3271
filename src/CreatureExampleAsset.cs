/*
 * Asset type, creatable from the Asset menu, holding a creature's name, level and spawn
 * probability.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "CreatureExampleAsset", menuName = "Asset/Creature Example Asset", order = 1)]
public class CreatureExampleAsset : SerializedScriptableObject
{
    public string Name = "Frank";
    public int Level = 1;
    public float SpawnProbability = 0.25f;
}
