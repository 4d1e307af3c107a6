using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the player's camera: the fade in from black as a mission starts or the view moves to
/// another squad member.
/// </summary>
public class CameraFade : MonoBehaviour
{
	/// <summary>The black image over the whole view.</summary>
	public Image fadeImage;
	public float fadeTime = 1f;

	public void Fade()
	{
		StopAllCoroutines();
		StartCoroutine(fadeIn());
	}

	IEnumerator fadeIn()
	{
		fadeImage.gameObject.SetActive(true);
		Color color = fadeImage.color;
		for (float t = 0; t < fadeTime; t += Time.unscaledDeltaTime)
		{
			color.a = 1 - t / fadeTime;
			fadeImage.color = color;
			yield return null;
		}
		fadeImage.gameObject.SetActive(false);
	}
}
