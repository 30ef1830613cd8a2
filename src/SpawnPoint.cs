/*
 * Moves either the player or the root camera, found through Finder, to this object's position and
 * rotation. This happens when the scene starts and again whenever Spawn is called, including from
 * the inspector's context menu.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    [SerializeField]
    ObjectType objectType;
    //
    public enum ObjectType
    {
        Player,
        Camera
    }
    //
    public Vector3 position
    {
        // Reads and writes go straight to this object's transform.
        get { return transform.position; }
        //
        set { transform.position = value; }
    }
    //
    public Quaternion rotation
    {
        get { return transform.rotation; }
        //
        set { transform.rotation = value; }
    }
    //
    void Start()
    {
        Spawn();
    }
    //
    [ContextMenu("Spawn")]
    public void Spawn()
    {
        Transform t = null;

        // The enum has only these two values, and both cases assign t before it is used.
        switch (objectType)
        {
            case ObjectType.Player:
                t = Finder.GetComponent<Transform>(F.Player);
                break;
            case ObjectType.Camera:
                t = Finder.GetComponent<Transform>(F.RootCamera);
                break;
        }

        t.position = position;
        t.rotation = rotation;
    }
}
