using UnityEngine;

/// <summary>The Menu scene.</summary>
public static class MenuScene
{
	public static void Build()
	{
	}
}
