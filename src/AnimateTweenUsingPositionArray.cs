/*
 * Moves a UI object among stored local positions by setting up and starting the
 * AnimateTweenPositionObject on the same GameObject. Awake lines the current entry up with the
 * object's real position and shifts the other entries by it. Each tweened move uses CurrentPosID
 * as its other end and stores the new id only after starting, so CurrentPosID is the state every
 * move reads and writes. The Set methods replace the list, and some then jump or tween to entry 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnimateTweenUsingPositionArray : MonoBehaviour
{
    public List<Vector3> PositionArray = new List<Vector3>();

    //To set at which state it needs to start
    public bool ResetPosition = false;
    public bool HasCustomPosition = false;

    /// <summary>
    /// Id of the last target. Every move starts from this entry, or ends at it when reversed, so it
    /// must be a valid index into PositionArray.
    /// </summary>
    [HideInInspector]
    public int CurrentPosID;

    /// <summary>
    /// Needs an entry at CurrentPosID. Vector3.Equals compares components exactly, so any drift
    /// replaces the stored entry with the real local position.
    /// </summary>
    void Awake()
    {
        if (!PositionArray[CurrentPosID].Equals(transform.localPosition))
        {
            PositionArray[CurrentPosID] = transform.localPosition;
        }
        ResetPosition = true;

        // ResetPosition was just set, so the shift always runs: each entry except 0 and the
        // current one gets the current entry added. Example, with current id 0 at (0,50,0):
        // [(0,0,0), (0,-1000,0), (500,0,0)] becomes [(0,50,0), (0,-950,0), (500,50,0)].
        if (ResetPosition)
        {
            for (int i = 0; i < PositionArray.Count; i++)
            {
                if (i != CurrentPosID && i != 0)
                    PositionArray[i] += PositionArray[CurrentPosID];
            }

            ResetPosition = false;
        }
    }

    /// <summary>
    /// Tweens from the new list's CurrentPosID entry to its entry 0, so CurrentPosID must fit the
    /// new list. It then gives every AnimateTweenPositionObject here this transform.
    /// </summary>
    public void SetPositionArray(List<Vector3> positions)
    {
        HasCustomPosition = false;
        PositionArray = positions;
        MoveToPostion(0, false, 0, null);
        foreach (AnimateTweenPositionObject tween in GetComponents<AnimateTweenPositionObject>())
        {
            tween.cachedTransform = transform;
        }
    }

    public void SetCustomPositionArray(Vector3[] positions)
    {
        MoveToPostionNoTween(0, false, 0, null);

        HasCustomPosition = true;
        PositionArray.Clear();

        for (int i = 0; i < positions.Length; i++)
        {
            Vector3 point = positions[i];
            point.y -= 1920;
            PositionArray.Add(point);
        }

        for (int i = 0; i < PositionArray.Count; i++)
        {
            Debug.LogWarning("Index: " + i);
        }
    }

    /// <summary>
    /// When the list is non-empty, this reverses from entry 3, so four entries are needed. The
    /// callback then tweens to entry 0 and rebinds the tween components.
    /// </summary>
    public void SetPositionFromVariables(List<Vector3> positions)
    {
        HasCustomPosition = false;
        PositionArray = positions;
        if (PositionArray.Count > 0)
            SetToPosID(3, true, () =>
            {
                MoveToPostion(0, false, 0, null);
                foreach (AnimateTweenPositionObject tween in GetComponents<AnimateTweenPositionObject>())
                {
                    tween.cachedTransform = transform;
                }
            });
    }

    public void UpdateTweenPosition(Vector3 pos_from, Vector3 pos_to)
    {
        AnimateTweenPositionObject tween_posObj = GetComponent<AnimateTweenPositionObject>();
        tween_posObj.from = pos_from;
        tween_posObj.to = pos_to;
    }

    /// <summary>
    /// Acts only if this object or a parent has a UIButton. Position 4 gives its default color
    /// alpha 1; any other position gives it alpha 0.
    /// </summary>
    void MakeItInteractableAsNeeded(int posID)
    {
        if (GetComponentInParent<UIButton>())
        {
            if (posID == 4)
            {
                GetComponentInParent<UIButton>().defaultColor = new Color(1, 1, 1, 1);
            }
            else
            {
                GetComponentInParent<UIButton>().defaultColor = new Color(1, 1, 1, 0);
            }
        }
    }

    /// <summary>
    /// Clear empties the list held before, which is the caller's list if it came through another
    /// Set method. Both tween ends become entry 0, no tween is started and CurrentPosID is left
    /// unchanged.
    /// </summary>
    public void SetFromNewPositions(List<Vector3> PositionsFromScripts)
    {
        PositionArray.Clear();
        PositionArray = PositionsFromScripts;
        AnimateTweenPositionObject animateTweenPositionObject;
        animateTweenPositionObject = GetComponent<AnimateTweenPositionObject>();
        animateTweenPositionObject.from = PositionArray[0];
        animateTweenPositionObject.to = PositionArray[0];

    }

    /// <summary>
    /// customDuration is not used. Needs an AnimateTweenPositionObject on this object; a PosID the
    /// list does not hold is not moved to.
    /// </summary>
    public void MoveToPostion(int PosID, bool doReverse = false, float customDuration = 0, Action callback = null)
    {
        // Moves only to a position the list holds; an empty list moves nowhere.
        if (PositionArray.Count > PosID)
        {
            AnimateTweenPositionObject animateTweenPositionObject;


            // Reversed, the tween runs from the target back to the current entry, while
            // CurrentPosID below still becomes PosID.
            if (doReverse)
            {
                animateTweenPositionObject = GetComponent<AnimateTweenPositionObject>();
                animateTweenPositionObject.from = PositionArray[PosID];
                animateTweenPositionObject.to = PositionArray[CurrentPosID];
            }
            else
            {
                animateTweenPositionObject = GetComponent<AnimateTweenPositionObject>();
                animateTweenPositionObject.from = PositionArray[CurrentPosID];
                animateTweenPositionObject.to = PositionArray[PosID];
            }


            animateTweenPositionObject.RegisterCallback(delegate {}, delegate {
                if (callback != null)
                    callback.Invoke();
                return;
            });

            animateTweenPositionObject.ResetTime();
            animateTweenPositionObject.Animate();
            // Stored after from and to were read, so the tween started from the previous id.
            CurrentPosID = PosID;

            MakeItInteractableAsNeeded(PosID);
        }
    }

    /// <summary>Position 0 is the on-screen place and 1 the off-screen one.</summary>
    public void InAnimation() { MoveToPostion(0); }
    public void OutAnimation() { MoveToPostion(1); }

    /// <summary>
    /// Unlike MoveToPostion, this adds the tween component when it is missing. It checks only that
    /// the list is non-empty, so PosID and CurrentPosID must be valid indexes.
    /// </summary>
    public void SetToPosID(int PosID, bool doReverse, Action callback)
    {
        if (PositionArray.Count > 0)
        {
            AnimateTweenPositionObject animateTweenPositionObject;
            animateTweenPositionObject = GetComponent<AnimateTweenPositionObject>();
            if (animateTweenPositionObject == null)
            {
                gameObject.AddComponent<AnimateTweenPositionObject>();
                animateTweenPositionObject = GetComponent<AnimateTweenPositionObject>();
            }


            if (doReverse)
            {
                animateTweenPositionObject.from = PositionArray[PosID];
                animateTweenPositionObject.to = PositionArray[CurrentPosID];
            }
            else
            {
                animateTweenPositionObject.from = PositionArray[CurrentPosID];
                animateTweenPositionObject.to = PositionArray[PosID];
            }

            animateTweenPositionObject.RegisterCallback(delegate { }, delegate {
                if (callback != null)
                    callback.Invoke();
                return;
            });
            animateTweenPositionObject.ResetTime();
            animateTweenPositionObject.Animate();
            CurrentPosID = PosID;

            MakeItInteractableAsNeeded(PosID);

            if (PosID > 0)
                ResetPosition = true;
        }
    }

    /// <summary>
    /// Places the object at once with no tween. Both branches do the same, and PosID must be in
    /// range because only emptiness is checked.
    /// </summary>
    public void MoveToPostionNoTween(int PosID, bool doReverse, float customDuration, Action callback)
    {
        if (PositionArray.Count > 0)
        {
            if (doReverse)
            {
                transform.localPosition = PositionArray[PosID];
                CurrentPosID = PosID;
            }
            else
            {
                transform.localPosition = PositionArray[PosID];
                CurrentPosID = PosID;
            }
        }
    }
}
