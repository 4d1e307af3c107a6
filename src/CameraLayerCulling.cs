/*
 * Gives six environment layers their own culling distances on this camera, so objects on those
 * layers stop drawing beyond the set range.
 */
using UnityEngine;

public class CameraLayerCulling : MonoBehaviour {

	/// <summary>
	/// The enum values are layer indices and are used directly as positions in the 32-entry
	/// distances array.
	/// </summary>
	public enum LayerName {
		EnvProps = 19,
		EnvBuildings = 20,
		EnvFillers = 21,
		EnvSmallProps = 22,
		EnvRoads = 23,
		EnvPointLights = 25
	}
	private Camera _camera;
	public float EnvPropsDistance = 100;
	public float EnvBuildingsDistance = 100;
	public float EnvFillersDistance = 100;
	public float EnvSmallPropsDistance = 100;
	public float EnvRoadsDistance = 100;
	public float EnvPointLightsDistance = 100;
	/// <summary>
	/// Entries left at 0 use the camera's far clip plane.
	/// </summary>
	private float[] distances = new float[32];
	
	// Use this for initialization
	void Start () {
		_camera = GetComponent<Camera>();
		
		// The distances are copied only here, so changing the public fields during play has no
		// effect.
		distances[(int)LayerName.EnvProps] = EnvPropsDistance;
		distances[(int)LayerName.EnvBuildings] = EnvBuildingsDistance;
		distances[(int)LayerName.EnvFillers] = EnvFillersDistance;
		distances[(int)LayerName.EnvSmallProps] = EnvSmallPropsDistance;
		distances[(int)LayerName.EnvRoads] = EnvRoadsDistance;
		distances[(int)LayerName.EnvPointLights] = EnvPointLightsDistance;
		
		_camera.layerCullDistances = distances;
		// Spherical culling measures the real distance from the camera instead of the depth along
		// its view direction.
		_camera.layerCullSpherical = true;

	}
}
