/*
 * Passes position, rotation and activation straight through to this object's Transform and
 * GameObject, so subclasses such as EntityAI move through plain properties with nothing cached.
 */
using UnityEngine;

/// <summary>
/// Shortcuts to this object's transform and GameObject.
/// </summary>
public class EntityTransform : MonoBehaviour
{
    public Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }
    public Quaternion rotation
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }
    public Vector3 localPosition
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }
    /// <summary>
    /// Unity reads these back as angles from 0 to 360 degrees.
    /// </summary>
    public Vector3 localEulerAngles
    {
        get { return transform.localEulerAngles; }
        set { transform.localEulerAngles = value; }
    }
    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
