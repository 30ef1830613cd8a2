/*
 * Opens the configured URL when a pointer is released over the element, and plays optional press
 * and release sounds.
 */
using UnityEngine.EventSystems;

public class ButtonURL : UnityEngine.MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [UnityEngine.SerializeField]
    private string _URL;
    [UnityEngine.SerializeField]
    private UnityEngine.AudioClip audioOnDown;
    [UnityEngine.SerializeField]
    private UnityEngine.AudioClip audioOnUp;

    public void OnPointerDown(PointerEventData data)
    {
        if (null == audioOnDown) {
            return;
        }
        Audio.PlayOneShot(UnityEngine.Vector3.zero, audioOnDown, 1f);
    }
    public void OnPointerUp(PointerEventData data)
    {
        // The URL opens before the clip check, so a missing release clip does not stop it.
        UnityEngine.Application.OpenURL(_URL);

        if (null == audioOnUp) {
            return;
        }
        Audio.PlayOneShot(UnityEngine.Vector3.zero, audioOnUp, 1f);
    }
}
