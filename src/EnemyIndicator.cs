/*
 * Draws a marker texture on the GUI that points from screen centre toward this object's child
 * target while play is running. Start waits one second, then looks up the child transform, a
 * MouseLook and the DamageManager, and sets the flag that OnGUI checks. Each GUI pass projects the
 * target to the screen and clamps it into a centred square of side Radial. It then pulls the
 * offset from the centre onto a circle of radius Radial/2 and draws the texture there only when
 * the target lies in front of the camera.
 */
using UnityEngine;
using System.Collections;


public class EnemyIndicator : MonoBehaviour
{
    // Unit that we want to point to
    private Transform _PointerTarget;
    private const string PointerTargetTag = "PointerTargetTag";
    // Texture for indicator
    public Texture Indicator;
    // Dimensions of indicator
    public Vector2 IndicatorDimension;
    // Anythign that should be added to the position
    public Vector3 Offset;

    private bool is_Initialized = false;
    private DamageManager _dm;
    private MouseLook _Cam;

    /// <summary>
    /// Set once when the component is created and scaled from an 800-pixel-wide screen, so a
    /// 1600-wide screen gives 750.
    /// </summary>
    private float Radial = 375f * Screen.width/800;

    // Use this for initialization
    IEnumerator Start()
    {
        // Until this wait ends, is_Initialized stays false and OnGUI draws nothing.
        yield return new WaitForSeconds(1);

        _Cam = FindObjectOfType<MouseLook>();
        _PointerTarget = transform.Find(PointerTargetTag);
        is_Initialized = true;

        _dm = GetComponent<DamageManager>();
    }

    void Update()
    {
    }

    void OnGUI()
    {
        if(Constants.BeginPressed && is_Initialized && Camera.main != null && _dm.hp > 0 && Indicator && !Constants.isGameOver && !Methods.isPausedVar && !Constants.LevelFail && !Constants.MenuFromPause && LMC.g_enemyUnitsRemaining > 0)
        {
            Vector3 Screenpos = Camera.main.WorldToScreenPoint(_PointerTarget.position);
            // Y is flipped because screen points count up from the bottom while GUI rects count
            // down from the top; for example, with width 800 and Radial 375, x 700 clamps to
            // 587.5.
            Vector3 ClampedPosInScreen = new Vector3( (Mathf.Clamp(Screenpos.x, Screen.width / 2f - Radial/2, Screen.width / 2f + Radial/2)), (Mathf.Clamp(Screen.height - Screenpos.y, Screen.height / 2f - Radial/2, Screen.height/2f + Radial/2)), Screenpos.z);
            Vector2 TargetRadial = new Vector2(Screen.width/2f -  ClampedPosInScreen.x, Screen.height / 2f - ClampedPosInScreen.y);
            // The corners of the clamped square lie farther out than Radial/2, so this pulls them
            // back onto a circle.
            TargetRadial = Vector2.ClampMagnitude(TargetRadial, Radial/2);
            Rect position;

            if(Screen.dpi != 0)
            {
                // Size scales by dpi/150, so 300 dpi doubles it, and half of it is subtracted to
                // centre the texture on the point.
                position = new Rect((Screen.width / 2f) - TargetRadial.x - (IndicatorDimension.x * Screen.dpi/150)/2, (Screen.height / 2f) - (TargetRadial.y) - ((IndicatorDimension.y * Screen.dpi/150))/2, (IndicatorDimension.x * Screen.dpi/150), (IndicatorDimension.y * Screen.dpi/150));
            }

            else
                position = new Rect((Screen.width / 2f) - TargetRadial.x - IndicatorDimension.x /2, (Screen.height / 2f) - (TargetRadial.y) - IndicatorDimension.y /2, (IndicatorDimension.x), (IndicatorDimension.y));
            

            float DotProduct = Vector3.Dot((_PointerTarget.position - Camera.main.gameObject.transform.position).normalized, Camera.main.gameObject.transform.forward);

            float Angle = Mathf.Atan2(Screenpos.y, Screenpos.x);
            Angle -= 90 * Mathf.Deg2Rad;

            // A negative dot means the target is behind the camera, where the projected point
            // would be mirrored, so nothing is drawn.
            if (DotProduct >= 0)
            {
                GUI.DrawTexture(position, Indicator);
            }

        }
    }
}
