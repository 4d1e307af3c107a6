// Stand-in for 2D Toolkit's sprite, camera and scrollable area, as plain state holders: nothing
// renders.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;
	/// <summary>The sprite shown: set by id, or by name (then spriteName holds it).</summary>
	public int spriteId;
	public string spriteName;

	public void SetSprite(int id) { spriteId = id; spriteName = null; }
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dCamera : MonoBehaviour { }

public class tk2dUIScrollableArea : MonoBehaviour
{
	float value;
	/// <summary>Scroll position: 0 at the start of the content, 1 at its end.</summary>
	public float Value { get => value; set => this.value = Mathf.Clamp01(value); }
	public float ContentLength;
}
