/*
 * Both enable and disable hooks are empty, so this component has no effect.
 */
using UnityEngine;
using Stores;
using UI;

public class InGameBGMPlayer : MonoBehaviour 
{
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}
}
