using UnityEngine;

/// <summary>
/// The loading screen's script: it opens the scene named in Target a moment after its scene
/// starts. Whatever leads to a new screen sets Target, then loads the loading scene.
/// </summary>
public class SwitchScreenScript : MonoBehaviour
{
	public static string Target = "Menu";
	public float delay = 1f;

	void Start()
	{
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Invoke("OpenTarget", delay);
	}

	void OpenTarget()
	{
		Application.LoadLevel(Target);
	}
}
