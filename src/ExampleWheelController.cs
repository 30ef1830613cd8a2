/*
 * Drives a wheel's rigidbody with arrow-key torque and feeds its spin speed into a renderer's
 * motion material property.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
	public float acceleration;
	public Renderer motionVectorRenderer;

	private Rigidbody m_Rigidbody;

	static class Uniforms
	{
		/// <summary>
		/// The property ID is resolved once and reused, instead of looking the name up every frame.
		/// </summary>
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}
	
	void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		// Raises the rigidbody's angular speed cap to 100 so the wheel can keep speeding up.
		m_Rigidbody.maxAngularVelocity = 100f;
	}
	
	void Update()
	{
		if (Input.GetKey(KeyCode.UpArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		}
		else if (Input.GetKey(KeyCode.DownArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		}

		// Spin is scaled and then clamped below: an x angular velocity of -50 gives 0.5, which is
		// sent as 0.25.
		float amount = -m_Rigidbody.angularVelocity.x / 100f;

		if (motionVectorRenderer)
		{
			motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(amount, -0.25f, 0.25f));
		}
	}
}
