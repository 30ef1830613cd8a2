/*
 * Turns drags on this UI element into a slide vector. start and end hold the drag positions in
 * screen or world space. Every frame, Update derives slide and direction from them and then eases
 * start toward end by friction units per second, so the slide decays to zero. Break zeroes the
 * slide at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchPanel : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public bool isDown { get; protected set; }
    public Vector2 start { get; protected set; }
    public Vector2 end { get; protected set; }
    public Vector2 direction { get; protected set; }
    public Vector2 slide { get; set; }
    public Vector2 delta => end - start;

    public bool worldSpace;
    public float friction;
    public Camera cameraComponent;

    void Update()
    {
        // slide is rewritten here every frame, so a value set from outside lasts one frame at
        // most.
        slide = end - start;
        direction = slide.normalized;

        if ((end - start).sqrMagnitude == 0f)
        {
            return;
        }

        // Example: friction 100 at 50 fps moves start 2 units per frame toward end.
        start = Vector2.MoveTowards(start, end, Time.deltaTime * friction);
    }

    public void Break()
    {
        start = end;
    }

    public Vector2 GetDataPosition(PointerEventData data)
    {
        if (worldSpace)
        {
            Vector3 position = data.position;
            // The screen point is taken at the near clip plane; cameraComponent must be set
            // whenever worldSpace is on.
            position.z = cameraComponent.nearClipPlane;
            return cameraComponent.ScreenToWorldPoint(position);
        }
        return data.position;
    }

    public void OnBeginDrag(PointerEventData data)
    {
        start = GetDataPosition(data);
        end = start;
    }

    public void OnDrag(PointerEventData data)
    {
        end = GetDataPosition(data);
    }

    public void OnEndDrag(PointerEventData data)
    {
        // A drag ending while the pointer still counts as down snaps start to end. Otherwise the
        // slide is left to decay in Update.
        if (!isDown)
        {
            return;
        }

        end = GetDataPosition(data);

        Break();
    }

    public void OnPointerDown(PointerEventData data)
    {
        isDown = true;
    }

    public void OnPointerUp(PointerEventData data)
    {
        isDown = false;
    }
}
