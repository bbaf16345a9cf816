/*
 * Switches the background music to the select track whenever this object is enabled.
 */
using UnityEngine;
using UI;

public class SelectBGMPlayer : MonoBehaviour {

	private void OnEnable()
	{
		BGMManager.Instance.SetBGM("select",false);
	}

	private void OnDisable()
	{
	}

}
