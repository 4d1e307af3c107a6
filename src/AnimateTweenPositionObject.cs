/*
 * Supplies a Vector3 local-position tween to AnimateTweenBase: Awake records the starting local
 * position as from, the start and end overrides pass from and to as boxed objects, and
 * SetCurrentValue writes through cachedTransform, which must be set first.
 */
using UnityEngine;
using System;

[AddComponentMenu("NGUI/Tween/Position Array")]
public class AnimateTweenPositionObject : AnimateTweenBase
{
    public Vector3 from;
    public Vector3 to;

	void Awake()
	{
		from = transform.localPosition;
	}

    [HideInInspector]
    public Transform cachedTransform;

    public override void SetCurrentValue(object val)
    {
        cachedTransform.localPosition = (Vector3)val;
    }

    public override void InitValues()
    {
        cachedTransform = transform;
    }

    public override object GetStart()
    {
        return from;
    }

    public override void SetStart(object val)
    {
        from = (Vector3)val;
    }

    public override object GetEnd()
    {
        return to;
    }

    public override void SetEnd(object val)
    {
        to = (Vector3)val;
    }
}
