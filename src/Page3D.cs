/*
 * Scrolls a line of 3D elements under touch input and selects the element that comes within
 * distance of a fixed point. Update moves the view by the panel's slide, clamps it between the
 * first and last slot and tests the elements against selectPoint. A hit tweens the element forward
 * and raises onSelected. While something is selected, Snap eases the view onto that element's slot
 * and disabling the component drops the selection.
 */
using UnityEngine;

using DG.Tweening;

public class Page3D : MonoBehaviour
{
    public delegate void OnSelected(Transform transform, bool selected);

    public enum Direction { Vertical, Horizontal, Both }

    public OnSelected onSelected;

    [Header("Elements"), SerializeField]
    Transform[] elements;

    [SerializeField]
    Transform view;
    protected Vector3 viewPosition
    {
        get { return view.localPosition; }
        set { view.localPosition = value; }
    }

    [SerializeField]
    Direction direction;

    [Header("Settings"), SerializeField]
    bool allowEmptySelection;

    [SerializeField]
    float sensitivity;

    [SerializeField]
    float snapSpeed;

    bool snapped;
    Vector3 snapTarget;

    [SerializeField]
    float distance;

    [SerializeField]
    Vector3 selectPoint;
    [SerializeField, ReadOnly]
    Transform selected;

    int animSize = 2;

    public int selectedIndex { get; protected set; }

    [Header("Space"), SerializeField]
    float spaceX;
    [SerializeField]
    float spaceY;

    [Header("UI"), SerializeField]
    TouchPanel touchPanel;

    public int Count { get { return elements.Length; } }
    public Transform[] Elements { get { return elements; } }
    public Transform this[int i] { get { return elements[i]; } }

    private void OnValidate()
    {
        SetSpace();
    }

    void Awake()
    {
        selectedIndex = -1;
    }

    void OnDisable()
    {
        ForceUnselect();
    }

    bool Snap()
    {
        if (selectedIndex == -1)
            return false;

        // Snapping is skipped while the touch panel's direction has unit length, which leaves the
        // view under input.
        if (touchPanel.direction.sqrMagnitude == 1.0f)
            return false;

        if (snapped)
            return false;

        // snapped is computed against the previous frame's target, so it becomes true on the frame
        // after the view reaches the slot, and only then does Snap stop taking over Update.
        snapped = 0 == (snapTarget - viewPosition).sqrMagnitude;

        touchPanel.Break();

        // The target is the negated offset of the element; with spaceX 3 and index 2, x goes to
        // −6.
        snapTarget.x = -spaceX * selectedIndex;
        snapTarget.y = -spaceY * selectedIndex;

        viewPosition = Vector3.MoveTowards(viewPosition, snapTarget, Time.deltaTime * snapSpeed);

        return true;
    }

    void Update()
    {
        if (Snap())
            return;

        Vector3 slide = touchPanel.slide;
        slide = SetDirection(slide);

        viewPosition += slide * Time.deltaTime * sensitivity;

        Vector3 clamped = viewPosition;

        int max = Count - 1;

        clamped.x = Mathf.Clamp(clamped.x, -spaceX * max, 0);
        clamped.y = Mathf.Clamp(clamped.y, -spaceY * max, 0);

        viewPosition = clamped;

        UpdateSelection();
    }

    public void UpdateSelection()
    {
        //Do not Change Selection Until You Out Selection Point
        if (null != selected && allowEmptySelection)
        {
            // Unselect clears only once the element is beyond distance, and either way the scan
            // below is skipped for this frame.
            Unselect();
            return;
        }
          
        Vector3 delta = Vector3.zero;

        for (int i = 0; i < elements.Length; i++)
        {
            //Do not try to select Selected Element
            if (!allowEmptySelection && selected == elements[i])
                continue;

            // World positions are filtered by SetDirection so that only the scroll axis counts,
            // and a later hit in the loop replaces an earlier one.
            delta = selectPoint - elements[i].position;
            delta = SetDirection(delta);

            Select(delta, i);
        }
    }

    void Select(Vector3 delta, int i)
    {
        if (delta.sqrMagnitude < (distance * distance))
        {
            if (!allowEmptySelection && null != selected)
                InternalUnselect();

            selected = elements[i];
            // The element moves to local z −animSize over 0.25 seconds, and unselecting tweens it
            // back to 0.
            selected.DOLocalMoveZ(-animSize, 0.25f).SetEase(Ease.OutQuad);
            selectedIndex = i;
            snapped = false;

            if (null != onSelected)
                onSelected(selected, true);
        }
    }

    void Unselect()
    {
        Vector3 delta = Vector3.zero;

        delta = selectPoint - selected.position;
        delta = SetDirection(delta);

        if (delta.sqrMagnitude > (distance * distance))
        {
            InternalUnselect();
        }
    }

    /// <summary>
    /// selected must be non-null here; ForceUnselect adds that check for OnDisable, where nothing
    /// may be selected.
    /// </summary>
    void InternalUnselect()
    {
        if (null != onSelected)
            onSelected(selected, false);

        selected.DOLocalMoveZ(0, 0.25f).SetEase(Ease.OutQuad);
        selected = null;

        selectedIndex = -1;

        snapped = false;
    }

    void ForceUnselect()
    {
        if (null == selected)
            return;

        if (null != onSelected)
            onSelected(selected, false);

        selected.DOLocalMoveZ(0, 0.25f).SetEase(Ease.OutQuad);
        selected = null;

        selectedIndex = -1;
        snapped = false;
    }

    /// <summary>
    /// Vertical keeps only y, Horizontal keeps only x, and Both returns the vector unchanged.
    /// </summary>
    public Vector3 SetDirection(Vector3 value)
    {
        switch (direction)
        {
            case Direction.Vertical:
                value.x = 0;
                break;
            case Direction.Horizontal:
                value.y = 0;
                break;
        }

        return value;
    }

    /// <summary>
    /// Runs from OnValidate and places element i at (spaceX·i, spaceY·i), so spaceY 2 puts element
    /// 3 at y 6.
    /// </summary>
    void SetSpace()
    {
        if (null == elements)
            return;

        for (int i = 0; i < elements.Length; i++)
        {
            Vector3 p = new Vector3(spaceX * i, spaceY * i);
            elements[i].localPosition = p;
        }
    }

    /// <summary>
    /// An index out of range throws from the array access.
    /// </summary>
    public T Get<T>(int i)
    {
        return elements[i].GetComponent<T>();
    }
}
