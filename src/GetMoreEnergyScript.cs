using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "get more energy" screen, opened from the top bar or when a mission costs more energy
/// than the player has.
/// </summary>
public class GetMoreEnergyScript : MonoBehaviour
{
	public Text EnergyText;

	/// <summary>Shows the energy left out of the full meter, e.g. "1/10".</summary>
	public void SetEnergyText()
	{
		EnergyManagerNew energy = SingeltonBase<EnergyManagerNew>.Instance;
		EnergyText.text = (int)energy.CurrentEnergy + "/" + (int)energy.totalEnergy;
	}
}
