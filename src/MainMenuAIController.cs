using UnityEngine;

/// <summary>
/// A vehicle driven by the AI along the roads; disableVehicle stops it for good, as when its rider
/// is shot.
/// </summary>
public class MainMenuAIController : MonoBehaviour
{
	public void disableVehicle()
	{
		foreach (AudioSource engine in GetComponentsInChildren<AudioSource>())
			engine.Stop();
		foreach (UnityEngine.AI.NavMeshAgent agent in GetComponentsInChildren<UnityEngine.AI.NavMeshAgent>())
			agent.enabled = false;
		enabled = false;
	}
}
