/*
 * Keeps this transform's local rotation at the camera's yaw only, so it gives a flat forward and
 * right direction for camera-relative movement on the ground.
 */
using UnityEngine;

public class CameraDirection : MonoBehaviour {
	Transform cameraTransform;

	public Vector3 localEulerAngles { get { return transform.localEulerAngles; } set { transform.localEulerAngles = value; } }

	void Awake () {
		cameraTransform = Finder.GetComponent<Transform>(F.Camera);
	}
	
	void Update () {
		Vector3 camera = cameraTransform.eulerAngles;
		// Dropping pitch and roll leaves a level heading even when the camera tilts down.
		camera.x = 0;
		camera.z = 0;
		localEulerAngles = camera;
	}

    /// <summary>
    /// Maps input x and z onto the flattened axes: input (1,0,0) returns this transform's right,
    /// and (0,0,1) returns its forward.
    /// </summary>
    public Vector3 DirectionXZ(Vector3 from)
    {
        //transform.forward is equal to camera forward
        return transform.forward * from.z + transform.right * from.x;
    }
}
