/*
 * Maps HandleInput's 0 to 1 value onto a −1 to 1 axis, so 0.75 sets the axis to 0.5.
 */
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public class InputAxisScrollbar : MonoBehaviour
	{
		public string axis;
		
		private void Update()
		{
		}

		public void HandleInput( float value )
		{
			CrossPlatformInputManager.SetAxis(axis, value * 2f - 1f);
		}
	}
}
