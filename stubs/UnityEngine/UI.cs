// Stand-ins for UnityEngine.UI (Text, Image, Button, ScrollRect and their bases), UnityEngine.Events
// (UnityEvent and UnityAction) and UnityEngine.EventSystems (pointer handler interfaces and
// PointerEventData): state holders with working events; nothing is drawn or laid out.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) => listeners.Add(a);
		public void RemoveAllListeners() => listeners.Clear();
		/// <summary>The listeners added: here a scene's wiring, which Unity keeps as persistent ones.</summary>
		public int GetPersistentEventCount() => listeners.Count;
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) Engine.Guard(() => a()); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
	}
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}
	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : EventSystems.UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>What a player's tap on the button does.</summary>
		public void Press() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : EventSystems.UIBehaviour
	{
		public bool horizontal = true;
		public Vector2 normalizedPosition;
		public float verticalNormalizedPosition { get => normalizedPosition.y; set => normalizedPosition.y = Mathf.Clamp01(value); }
	}
}
