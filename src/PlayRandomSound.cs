/*
 * Plays one clip, picked uniformly at random from clips, on the AudioSource attached to the same
 * object.
 */
using UnityEngine;
using UI;

public class PlayRandomSound : MonoBehaviour {

	public AudioClip[] clips ;
	
	AudioSource source ;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>() ;
	}

	public void Play()
	{
		source.clip = clips[Random.Range(0,clips.Length)] ;
		source.Play() ;
	}
}
