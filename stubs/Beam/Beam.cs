// Stand-in for the beam (laser) effect asset's components, as state holders: a shot's settings, the
// beam's target and the ring's colour. Nothing renders.
using UnityEngine;

public class BeamParam : MonoBehaviour
{
	public Color BeamColor = Color.white;

	/// <summary>Takes another shot's settings.</summary>
	public void SetBeamParam(BeamParam other) { BeamColor = other.BeamColor; }
}

public class BeamLine : MonoBehaviour
{
	public Transform targetTrans;
}

public class BeamWave : MonoBehaviour
{
	public Color col = Color.white;
}
