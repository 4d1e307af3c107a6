using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// The Level scene's gameplay controls as its scene file wires them: the pause button and the
/// pause menu, the slow-motion button with its bar, the zoom slider, the tap-to-aim and pinch
/// zoom on the player's camera, the revive prompts' buttons and each enemy's marker.
/// </summary>
public static class LevelControls
{
	public static void Add(HudScript hud, FPSController fps, EnemySpawnManager spawner)
	{
		Transform items = hud.hudItems.transform, pause = hud.pausePanel.transform;
		Btn("Pause", items, hud.onPause);
		Btn("Resume", pause, hud.onPauseNo);
		Btn("Quit", pause, hud.onPauseYes);
		Btn("Sound", pause, hud.OnSound);
		Btn("SlowMo", items, hud.OnSloMoPressed);
		hud.slowMotionManager = Child("SlowMotion", items).AddComponent<SlowMotionManager>();
		hud.slowMotionManager.BreatherBar = Child("SlowMoBar", items).AddComponent<Image>();
		hud.ZoomSlider = Child("ZoomSlider", items);
		hud.ZoomSlider.AddComponent<ZoomSlider>().knob = Child("Knob", hud.ZoomSlider.transform).AddComponent<ScopeZoomScript>();

		SceneFill.Hidden.Add(hud.zoomScope);

		PinchZoom pinch = fps.FPSCamera.gameObject.AddComponent<PinchZoom>();
		pinch.FPSCamera = fps.FPSCamera;
		pinch.FPSmain = fps.FPSmain;
		pinch.FPScontroller = fps;

		Btn("WatchVideo", hud.ResumePromptPanel.transform, hud.OnRewardedVideoDuringGameplay);
		Btn("No", hud.ResumePromptPanel.transform, hud.OnResumeNo);
		Btn("Continue", hud.ContinuePanelGameplay.transform, hud.ReviveRewardGameplay);

		// A marker over each enemy, pointing at the child the marker script looks for.
		foreach (EnemyScript prefab in new EnemyScript[] { spawner.simpleSoldierPrefab, spawner.commandoPrefab, spawner.humVPrefab, spawner.tankPrefab, spawner.helicopterPrefab })
		{
			prefab.gameObject.AddComponent<EnemyIndicator>().Indicator = new Texture2D();
			Child("PointerTargetTag", prefab.transform).transform.localPosition = new Vector3(0, 2.5f, 0);
		}
	}
}

/// <summary>
/// The zoom slider's touch events, as the scene's event trigger sends them: the finger goes down
/// on the knob (the HUD's zoom-down and the knob's), slides it to a height over some seconds,
/// the knob reporting each step, and lifts (zoom-up). Host: `call ZoomSlider.Slide 60 1`.
/// </summary>
public class ZoomSlider : MonoBehaviour
{
	public ScopeZoomScript knob;

	public System.Collections.IEnumerator Slide(float to, float seconds)
	{
		HudScript hud = GetComponentInParent<HudScript>();
		hud.OnZoomDown();
		knob.ButtonDown();
		float from = knob.transform.localPosition.y;
		for (float t = 0; t < seconds; t += Time.unscaledDeltaTime)
		{
			knob.transform.localPosition = new Vector3(0, Mathf.Lerp(from, to, t / seconds), 0);
			knob.UpdateZoomLevelStraight();
			yield return null;
		}
		knob.transform.localPosition = new Vector3(0, to, 0);
		knob.UpdateZoomLevelStraight();
		knob.ButtonUp();
		hud.OnZoomUp();
	}
}
