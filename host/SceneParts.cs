using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The small pieces every scene builder makes: a child object with components, a hidden one, a
/// row of them, a label, a sliding panel, a labelled button, a held button, the sound manager, the ad handler's panels, and a persistent service.
/// </summary>
public static class SceneParts
{
	internal static GameObject Child(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>An object that the scene keeps hidden until the game shows it; `show` lists it once shown.</summary>
	internal static GameObject Off(string name, Transform parent, params Type[] components)
	{
		GameObject go = Child(name, parent, components);
		go.SetActive(false);
		SceneFill.Hidden.Add(go);
		return go;
	}

	/// <summary>The object, hidden.</summary>
	internal static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	internal static GameObject[] Many(string name, int count, Transform parent, params Type[] components) =>
		Enumerable.Range(0, count).Select(i => Child(name + i, parent, components)).ToArray();

	internal static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Child(name, parent, typeof(Text)).GetComponent<Text>();
		label.text = text ?? "";
		return label;
	}

	/// <summary>A panel that slides in and out; SceneFill gives it its two places (0 on screen, 1 off, where it starts).</summary>
	internal static AnimateTweenUsingPositionArray Panel(string name, Transform parent, params Type[] components) =>
		Child(name, parent, components.Append(typeof(AnimateTweenUsingPositionArray)).ToArray()).GetComponent<AnimateTweenUsingPositionArray>();

	/// <summary>A button that does onClick when pressed (on the given object, or a new child).</summary>
	internal static GameObject Press(string name, Transform parent, UnityAction onClick, GameObject on = null)
	{
		GameObject go = on ?? Child(name, parent);
		go.AddComponent<Button>().onClick.AddListener(onClick);
		return go;
	}

	/// <summary>A button labelled with its name that does each onClick when pressed.</summary>
	internal static GameObject Btn(string name, Transform parent, params UnityAction[] onClick)
	{
		Button button = Child(name, parent, typeof(Button)).GetComponent<Button>();
		foreach (UnityAction a in onClick) button.onClick.AddListener(a);
		Label("Label", button.transform, name);
		return button.gameObject;
	}

	/// <summary>A button held by a finger: touching it does down, letting go does up; a press (a tap) lets go on the next frame.</summary>
	internal static GameObject Hold(string name, Transform parent, UnityAction down, UnityAction up)
	{
		GameObject go = Btn(name, parent, down);
		Button button = go.GetComponent<Button>();
		button.onClick.AddListener(() => button.StartCoroutine(LetGo(up)));
		return go;
	}

	static IEnumerator LetGo(UnityAction up)
	{
		yield return null;
		up();
	}

	/// <summary>A new object at the scene's root holding the component.</summary>
	internal static T Root<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	/// <summary>The sound manager, its music looping as a scene's music does; SceneFill gives its other sounds.</summary>
	internal static void Sounds()
	{
		var sounds = Root<SoundManager>("SoundManager");
		AudioSource Music(string name) { AudioSource music = Child(name, sounds.transform, typeof(AudioSource)).GetComponent<AudioSource>(); music.loop = true; return music; }
		(sounds.MenusBG, sounds.EndlessBG, sounds.BGMusic2) = (Music("MenusBG"), Music("EndlessBG"), Music("BGMusic2"));
	}

	/// <summary>The ad and in-app handler's spinner and thank-you panel, hidden until a purchase shows them.</summary>
	internal static void Ads(NORRELIATapdaqHandler ads)
	{
		ads.waitForAdToLoadAnimation = Off("Wait", ads.transform);
		ads.ThankForInappPanel = Off("ThankYou", ads.transform);
	}

	/// <summary>A service that lives across scenes: made here only when the splash did not make it.</summary>
	internal static void Persistent<T>(Action<T> set = null) where T : Component
	{
		if (UnityEngine.Object.FindObjectOfType<T>() != null) return;
		T c = Root<T>(typeof(T).Name);
		set?.Invoke(c);
	}
}
