using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Fills a scene's serialized fields the way a Unity scene file does: every still-empty field of a
/// GameObject or Component type gets the scene's existing component of that type when it is one of
/// the game's own classes, else a blank child object holding one (so each label, sound or panel is
/// its own object). Art stays blank.
/// </summary>
public static class SceneFill
{
	static readonly Assembly game = typeof(Constants).Assembly;

	static HashSet<Component> placed = new HashSet<Component>();

	/// <summary>Objects a scene builds hidden (popups, overlays, tutorial steps); `show` lists those the game has shown.</summary>
	public static readonly List<GameObject> Hidden = new List<GameObject>();

	/// <summary>
	/// Fills the fields of every component in the scene, and of the children it adds. A game
	/// component placed before the fill, the only one of its type, is shared by every field of its
	/// type; the fill makes a new one for each other field.
	/// </summary>
	public static void All()
	{
		Hidden.RemoveAll(g => !g);
		placed = new HashSet<Component>(Engine.AllObjects().SelectMany(g => g.GetComponents<Component>()));
		var done = new HashSet<Component>();
		for (int pass = 0; pass < 4; pass++)
		{
			Component[] pending = Engine.AllObjects().SelectMany(g => g.GetComponents<Component>())
				.Where(c => c.GetType().Assembly == game && !done.Contains(c)).ToArray();
			if (pending.Length == 0) break;
			foreach (Component c in pending) { done.Add(c); Fields(c); }
		}
		Panels();
	}

	/// <summary>Where a panel waits off screen: one screen height above its place.</summary>
	public static readonly Vector3 OffScreen = new Vector3(0, 720, 0);

	/// <summary>
	/// Each position-tweened panel the scene left without places gets two, as the game's panels
	/// have: 0 on screen and 1 off screen, where it starts; and the tween that moves it.
	/// </summary>
	static void Panels()
	{
		foreach (AnimateTweenUsingPositionArray p in Engine.AllObjects().SelectMany(g => g.GetComponents<AnimateTweenUsingPositionArray>()).Where(p => p.PositionArray.Count == 0).ToArray())
		{
			p.PositionArray.Add(Vector3.zero);
			p.PositionArray.Add(OffScreen);
			p.CurrentPosID = 1;
			p.transform.localPosition = OffScreen;
			if (!p.GetComponent<AnimateTweenPositionObject>()) p.gameObject.AddComponent<AnimateTweenPositionObject>();
		}
	}

	/// <summary>Fills one component's empty fields.</summary>
	public static void Fields(Component owner)
	{
		for (Type t = owner.GetType(); t != null && t.Assembly == game; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly) continue;
				object value = f.GetValue(owner);
				if (value is UnityEngine.Object o && o) continue;
				if (value != null && !(value is UnityEngine.Object)) continue;
				object made = Make(f.FieldType, owner, f.Name);
				if (made != null) f.SetValue(owner, made);
			}
	}

	static object Make(Type type, Component owner, string name)
	{
		if (type == typeof(GameObject)) return Child(owner, name).gameObject;
		if (type == typeof(Transform)) return Child(owner, name);
		if (type == typeof(RectTransform)) return Child(owner, name, true);
		if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
		if (type.Assembly == game)
		{
			Component[] existing = placed.Where(c => c && type.IsInstanceOfType(c)).Take(2).ToArray();
			if (existing.Length == 1) return existing[0];
		}
		return Child(owner, name).gameObject.AddComponent(type);
	}

	static Transform Child(Component owner, string name, bool rect = false)
	{
		var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		go.transform.SetParent(owner.transform, false);
		return go.transform;
	}
}
