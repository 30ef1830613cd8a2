/*
 * Reads Unity's Horizontal and Vertical input axes as an x/z movement vector.
 */
using UnityEngine;

public static class Axis
{
    public static Vector3 left
    {
        get {
            return new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
        }
    }
}
