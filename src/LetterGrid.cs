/*
 * Empty marker component; HelpPowerup finds it by type to reach the letter grid's texts.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LetterGrid : MonoBehaviour
{
	private void Start()
	{
		
	}

	private void Update()
	{
		
	}
}
