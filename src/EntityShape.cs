/// <summary>
/// The shapes an entity can take: none, capsule, box or sphere.
/// </summary>
public enum EntityShape
{
    None,
    Capsule,
    Box,
    Sphere,
}
