// Stand-in for Camera Path Animator's animator component: the scripts only find it and enable it;
// there is no path to play.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour { }
