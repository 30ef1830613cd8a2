/*
 * Turns drags on a UI knob into a normalized x/z Axis vector. The knob follows the pointer
 * relative to where it was grabbed, is clamped to `distance` from the base, and returns to center
 * on release, which also zeroes Axis.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    private Vector3 offset;

    [SerializeField]
    private float distance;
    [SerializeField]
    private RectTransform top;
    [SerializeField]
    private RectTransform bottom;

    public Vector3 Axis
    {
        get;
        protected set;
    }

    private void OnEnable()
    {
        Initialize();
    }
    public virtual void OnPointerDown(PointerEventData data)
    {
        // Squared lengths are compared to avoid a square root. With a 200x200 base, max is about
        // 70.7, so a press farther than that from the base center snaps the knob home before the
        // grab offset is taken.
        var distance = (data.position - (Vector2)bottom.position).sqrMagnitude;
        var max = bottom.rect.size.magnitude * 0.25f;

        if (distance > max * max) {
            top.localPosition = Vector3.zero;
        }
        // The offset keeps the gap between pointer and knob, so the knob does not jump under the
        // finger when dragging starts.
        offset = top.position - (Vector3)data.position;
    }
    public virtual void OnPointerUp(PointerEventData data)
    {
        top.localPosition = Vector3.zero;
        UpdateValue(top.localPosition);
    }
    public void OnDrag(PointerEventData data)
    {
        var direction = (Vector3)data.position + offset - bottom.position;

        // Clamping to distance keeps every Axis component between -1 and 1 after UpdateValue
        // divides by it.
        top.localPosition = Vector3.ClampMagnitude(direction, distance);
        UpdateValue(top.localPosition);
    }
    public void Initialize()
    {
        Axis = Vector3.zero;
    }
    /// <summary>
    /// Distance must be non-zero. With distance 100 and the knob at (50, 0), Axis becomes (0.5, 0,
    /// 0); screen y maps to z.
    /// </summary>
    public void UpdateValue(Vector3 value)
    {
        var direction = value;

        direction /= distance;
        Axis = new Vector3(direction.x, 0f, direction.y);
    }
}
