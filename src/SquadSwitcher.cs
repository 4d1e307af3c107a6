/*
 * Switches the player between squad positions, using numpad keys 1 to 4 or the public toggle
 * methods. Each switch first saves the current member's state into that position's
 * SquadMemberData, then moves the player to the new position, plays a camera fly-over and loads
 * the new member's data. _CURRENT_SQUAD_MEMBER_ID is the state shared by all the toggles, and both
 * the save and the load read it, so it must change between them. Start delays setup briefly, and
 * input is ignored until then.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SquadSwitcher : MonoBehaviour
{
   public float MaxHeightOfCamera = 200;

    // Use this for initialization
    private System.Collections.IEnumerator Start()
   {
      // The short wait lets the player, MouseLook and HUD objects finish their own setup before
      // they are looked up.
      yield return new WaitForSeconds(0.05f);
      _player = FindObjectOfType<PlayerScript>();
      _playerInitializer = _player.GetComponent<SquadMemberInitializer>();
      _mouselook = FindObjectOfType<MouseLook>();
      isInitailized = true;
      _squadMembersButtons = FindObjectOfType<HudScript>()._squadButtons;

   }

   // Update is called once per frame
   private void Update()
   {
      // Skips input until the Start coroutine has found its references, which would otherwise
      // still be null.
      if (isInitailized)
      {
         if (Input.GetKeyDown(KeyCode.Keypad1))
         {
            ToggleToSquadMember1();
         }

         if (Input.GetKeyDown(KeyCode.Keypad2))
         {
            ToggleToSquadMember2();
         }

         if (Input.GetKeyDown(KeyCode.Keypad3))
         {
            ToggleToSquadMember3();
         }

         if (Input.GetKeyDown(KeyCode.Keypad4))
         {
            ToggleToSquadMember4();
         }

      }
   }
   /// <summary>
   /// Clip planes of 0.001 to 0.002 make the main camera draw almost nothing while SwitcherCamera
   /// is shown. The tween then carries SwitcherCamera from where it currently sits to the new
   /// member's camera over 0.9 s. When it finishes, the planes are set to 0.01 and 100,
   /// SwitcherCamera is hidden and the gun is reloaded.
   /// </summary>
   private void moveCamera()
   {
      oldNearValue = _mouselook.GetComponent<Camera>().nearClipPlane;
      _mouselook.GetComponent<Camera>().nearClipPlane = 0.001f;
      oldFarValue = _mouselook.GetComponent<Camera>().farClipPlane;
      _mouselook.GetComponent<Camera>().farClipPlane = 0.002f;
      SwitcherCamera.gameObject.SetActive(true);
      var onCharacterCAmera =
         _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>().mainCameraTransform;
      LeanTween.rotateLocal(
         SwitcherCamera.gameObject,
         _playerPositions[_CURRENT_SQUAD_MEMBER_ID].localEulerAngles,
         0.9f);

      LeanTween.move(SwitcherCamera.gameObject, onCharacterCAmera.position, 0.9f)
         .setEase(LeanTweenType.easeOutQuad)
         .setOnComplete(() =>
         {
            _mouselook.GetComponent<Camera>().nearClipPlane = 0.01f;
            _mouselook.GetComponent<Camera>().farClipPlane = 100f;
            SwitcherCamera.gameObject.SetActive(false);
            _mouselook.reloadTheGun();
         });
   }

   public void ToggleToSquadMember1()
   {
      // Saving happens before the index check, so pressing the key for the current member still
      // writes its data back.
      var _data = _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>();
      _playerInitializer.SaveSquadMemberData(ref _data);
      if (_CURRENT_SQUAD_MEMBER_ID != 0)
      {
         ReSpawnPlayer(0);
         // The ID must change before moveCamera and the reload below, because both index
         // _playerPositions by it.
         _CURRENT_SQUAD_MEMBER_ID = 0;
         moveCamera();
         _data = _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>();
         _playerInitializer.InitializeSquadMember(_data);
      }
   }
   
   /// <summary>
   /// Unlike ToggleToSquadMember1, this always respawns and replays the camera move, even when
   /// member 0 is already active.
   /// </summary>
   public void ToggleToMainSquadMember()
   {
      var _data = _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>();
      _playerInitializer.SaveSquadMemberData(ref _data);
      ReSpawnPlayer(0);
      _CURRENT_SQUAD_MEMBER_ID = 0;
      moveCamera();
      _data = _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>();
      _playerInitializer.InitializeSquadMember(_data);
   }

   public void ToggleToSquadMember2()
   {
      // Outside test levels, the first switch to member 2 also moves the tutorial on, until the
      // squad-change tutorial is marked complete.
      if (!_is_Test_Level && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial())
      {
         FindObjectOfType<Sniper3DGameplayTutorialManager> ().DisableAll ();
         FindObjectOfType<Sniper3DGameplayTutorialManager> ().ReInforceZoom ();
         FindObjectOfType<Sniper3DGameplayTutorialManager>().followEnemy(true);
      }
      var _data = _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>();
      _playerInitializer.SaveSquadMemberData(ref _data);
      // The length check lets scenes with only one position ignore this key. With two positions,
      // index 1 passes but indexes 2 and 3 are rejected by the later toggles.
      if (_CURRENT_SQUAD_MEMBER_ID != 1 && _playerPositions.Length > 1)
      {
         ReSpawnPlayer(1);
         _CURRENT_SQUAD_MEMBER_ID = 1;
         moveCamera();
         _data = _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>();
         _playerInitializer.InitializeSquadMember(_data);
      }
   }

   public void ToggleToSquadMember3()
   {
      var _data = _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>();
      _playerInitializer.SaveSquadMemberData(ref _data);
      if (_CURRENT_SQUAD_MEMBER_ID != 2 && _playerPositions.Length > 2)
      {
         ReSpawnPlayer(2);
         _CURRENT_SQUAD_MEMBER_ID = 2;
         moveCamera();
         _data = _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>();
         _playerInitializer.InitializeSquadMember(_data);
      }
   }

   public void ToggleToSquadMember4()
   {
      var _data = _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>();
      _playerInitializer.SaveSquadMemberData(ref _data);
      if (_CURRENT_SQUAD_MEMBER_ID != 3 && _playerPositions.Length > 3)
      {
         ReSpawnPlayer(3);
         _CURRENT_SQUAD_MEMBER_ID = 3;
         moveCamera();
         _data = _playerPositions[_CURRENT_SQUAD_MEMBER_ID].GetComponent<SquadMemberData>();
         _playerInitializer.InitializeSquadMember(_data);
      }
   }

   /// <summary>
   /// Reparenting to the position's parent lets the player follow that parent if it moves. An Id
   /// past the array end leaves the player where it is.
   /// </summary>
   private void ReSpawnPlayer(int Id)
   {
      var _cameraFade = _mouselook.GetComponent<CameraFade>();
      if (Id < _playerPositions.Length)
      {
         _player.gameObject.transform.position = _playerPositions[Id].position;
         _player.gameObject.transform.rotation = _playerPositions[Id].rotation;
         _player.gameObject.transform.parent = _playerPositions[Id].parent;
      }
   }

   #region PrivateVariables

   private PlayerScript _player;
   private SquadMemberInitializer _playerInitializer;
   private MouseLook _mouselook;
   /// <summary>
   /// Position i belongs to squad member i and must carry a SquadMemberData component.
   /// </summary>
   public Transform[] _playerPositions;
   private RectTransform[] _squadMembersButtons;

   private int _CURRENT_SQUAD_MEMBER_ID;
   private bool isInitailized = false;

   public Camera SwitcherCamera;
   private float oldNearValue;
   private float oldFarValue;

   public bool _is_Test_Level = false;
   #endregion
}
