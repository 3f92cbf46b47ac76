using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public AudioSource audioSource;
	/// <summary>
	/// One clip per SOUNDEFFECT, in the enum's order.
	/// </summary>
	public AudioClip[] effects;
	private static AudioManager _instance = null;

	//Instance of audio manager which allows it to be accessed by any other script
	public static AudioManager getInstance
	{
		get{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType<AudioManager>();
			}
			return  _instance;
		}
	}

	void Awake () {
		_instance = this;
	}

	public void PlayEffect(SOUNDEFFECT effect)
	{
		audioSource.PlayOneShot(effects[(int)effect]);
	}
}
