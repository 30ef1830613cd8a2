/*
 * Tracks a pointer pressed on this UI element and projects its screen position onto the horizontal
 * world plane through the origin, exposing the hit point as axis and the press state as isDown.
 * Press and drag both refresh axis. Release only clears isDown, so axis keeps the last projected
 * point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaneUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public bool isDown { get; protected set; }
    //
    Vector3 _axis;
    public Vector3 axis => _axis;
    //
    Plane plane;
    //
    void Awake()
    {
        // The normal is up and the plane passes through the origin, so every hit point lies at y =
        // 0.
        plane = new Plane(Vector3.up, Vector3.zero);
    }
    //
    void UpdateAxis(Vector3 pointerPosition)
    {
        Camera camera = Finder.GetComponent<Camera>(F.Camera);
        Vector3 position = pointerPosition;
        //
        if (camera.orthographic)
        {
            _axis = camera.ScreenToWorldPoint(position);
            // y is forced to 0 so an orthographic camera reports a point on the same plane as the
            // perspective branch.
            _axis.y = 0.0f;
        }
        else
        {
            Ray ray = camera.ScreenPointToRay(position);
            //
            if (plane.Raycast(ray, out float raycast))
            {
                _axis = ray.GetPoint(raycast);
            }
        }
    }
    //
    public void OnPointerDown(PointerEventData data)
    {
        isDown = true;
        UpdateAxis(data.position);
    }
    //
    public void OnDrag(PointerEventData data)
    {
        UpdateAxis(data.position);
    }
    //
    public void OnPointerUp(PointerEventData data)
    {
        isDown = false;
    }
}
