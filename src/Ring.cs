/*
 * Tests whether a point lies in the band between two radii around another point, and keeps the two
 * radii ordered.
 */
using System;
using UnityEngine;

[Serializable]
public class Ring
{
	[HideInInspector]
	public bool active;
	public float outter;
	public float inner;

	public bool
		inside
	{
		get;
		set;
	}

	public Ring()
	{
		active	= true;
	}

	public void
		Update(Vector3 relative, Vector3 from)
	{
		if(!active)
		{
			Inactive();
			return;
		}

		Active(relative, from);
	}

	private void
		Inactive()
	{
		inside	= false;
	}

	private void
		Active(Vector3 relative, Vector3 from)
	{
		// Squared distances avoid a square root. With outter 5 and inner 2, a point 3 away gives
		// 9, which is below 25 and above 4, so inside is true; both bounds are strict.
		bool inOuter				= (from - relative).sqrMagnitude < (outter * outter);
		bool inInner				= (from - relative).sqrMagnitude > (inner * inner);

		inside				= inOuter && inInner;
	}

	public void
		Copy(Ring ring)
	{
		outter			= ring.outter;
		inner			= ring.inner;
		active			= ring.active;
	}

	public void
		OnValidate()
	{
		outter							= Mathf.Max(0.0f, outter);
		inner							= Mathf.Max(0.0f, Mathf.Min(inner, outter));
	}

	public void
		Restrain(bool outside, Ring other)
	{
		// When not outside, this ring is squeezed within the other ring's inner radius; otherwise
		// both radii are pushed to at least the other's outer radius.
		if(!outside)
		{
			outter						= Mathf.Max(0.0f, Mathf.Min(outter, other.inner));
			inner						= Mathf.Max(0.0f, Mathf.Min(inner, outter));
			return;
		}

		outter							= Mathf.Max(other.outter, outter);
		inner							= Mathf.Max(other.outter, Mathf.Min(inner, outter));
	}
}
