/*
 * Empty marker component; HelpPowerup finds it by type to reach the grid texts it checks for "X".
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class XGrid : MonoBehaviour
{
	private void Start()
	{
		
	}

	private void Update()
	{
		
	}
}
