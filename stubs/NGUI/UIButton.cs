// Stand-in for NGUI's UIButton, as a state holder: the colour of its normal state.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
}
