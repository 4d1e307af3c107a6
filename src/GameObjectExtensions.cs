using UnityEngine;

/// <summary>Sound helpers called on a pooled sound object.</summary>
public static class GameObjectExtensions
{
	/// <summary>Plays the object's AudioSource from the start.</summary>
	public static void PlaySound(this GameObject soundObj)
	{
		AudioSource source = soundObj.GetComponent<AudioSource>();
		if (source != null)
		{
			source.Stop();
			source.Play();
		}
	}
}
