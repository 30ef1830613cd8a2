/*
 * Shakes the root camera transform with DOTween for 0.8 seconds; the default shake is vertical
 * only.
 */
using UnityEngine;
using DG.Tweening;

public class RootCamera : MonoBehaviour {
    public void Shake()
    {
        transform.DOShakePosition(0.8f, new Vector3(0f, 0.8f, 0f));
    }

    public void Shake(Vector3 strength)
    {
		transform.DOShakePosition(0.8f, strength);
    }

    public void Shake(float strength)
    {
		transform.DOShakePosition(0.8f, strength);
    }
}
