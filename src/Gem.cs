/*
 * Empty marker component; GemController finds gem Images by collecting it from child objects.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

[DisallowMultipleComponent]
public class Gem : MonoBehaviour
{
}
