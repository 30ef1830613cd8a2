/*
 * Turns pointer presses on a UI element into a pressed flag, optional down and up callbacks, and
 * optional sound clips, so other scripts can subscribe to `down` or `up` instead of handling
 * pointer events themselves.
 */
using UnityEngine.EventSystems;

public class ButtonUI : UnityEngine.MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void Down();
    public delegate void Up();

    public bool isDown
    {
        get; protected set;
    }
    public Down down;
    public Up up;

    [UnityEngine.SerializeField]
    private UnityEngine.AudioClip audioOnDown;
    [UnityEngine.SerializeField]
    private UnityEngine.AudioClip audioOnUp;

    public void OnPointerDown(PointerEventData data)
    {
        // The flag is set before the callbacks run, so a down handler that reads isDown already
        // sees true.
        isDown = true; 

        if (down != null) {
            down();
        }
        if (null == audioOnDown) {
            return;
        }
        // A missing clip only skips the sound, because the callbacks have already run by this
        // point.
        Audio.PlayOneShot(UnityEngine.Vector3.zero, audioOnDown, 1f);
    }
    public void OnPointerUp(PointerEventData data)
    {
        isDown = false;

        if (up != null) {
            up();
        }
        if (null == audioOnUp) {
            return;
        }
        Audio.PlayOneShot(UnityEngine.Vector3.zero, audioOnUp, 1f);
    }
}
