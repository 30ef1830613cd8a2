using UnityEngine;

/// <summary>
/// Shapes for physics casts. Offsets are in world axes and are added to the origin unrotated.
/// </summary>
public static class EntitySystem
{
    [System.Serializable]
    public class Sphere
    {
        public float radius;
        public Vector3 offset;

        public bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            return Physics.SphereCast(origin + offset, radius, direction, out hit, distance, layerMask);
        }
        /// <summary>
        /// Every collider on layerMask inside the sphere placed at position.
        /// </summary>
        public Collider[] Overlap(Vector3 position, int layerMask)
        {
            return Physics.OverlapSphere(position + offset, radius, layerMask);
        }
    }

    [System.Serializable]
    public class Capsule
    {
        // Ends of the capsule, relative to the origin
        public Vector3 top;
        public Vector3 bottom;
        public float radius;

        public bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            return Physics.CapsuleCast(origin + bottom, origin + top, radius, direction, out hit, distance, layerMask);
        }
    }

    [System.Serializable]
    public class Box
    {
        public Vector3 offset;
        // Full size; the cast uses half of it
        public Vector3 size;

        public bool Cast(Vector3 origin, Vector3 direction, Quaternion rotation, out RaycastHit hit, float distance, int layerMask)
        {
            return Physics.BoxCast(origin + offset, size * 0.5f, direction, out hit, rotation, distance, layerMask);
        }
    }
}
