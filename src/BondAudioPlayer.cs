using UnityEngine;

/// <summary>
/// Scene singleton that plays one-shot sounds through the AudioSource on its object.
/// </summary>
public class BondAudioPlayer : MonoBehaviour
{
	public static BondAudioPlayer Instance;

	private AudioSource audioSource;

	void Awake ()
	{
		Instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void PlaySound(AudioClip clip)
	{
		audioSource.PlayOneShot(clip);
	}
}
