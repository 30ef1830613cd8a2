/*
 * A PropertyAttribute with no data; it only tags a field.
 */
using UnityEngine;

public class RingAttr : PropertyAttribute
{
	public RingAttr()
	{
	}
}
