/*
 * Keeps a toggle's visuals in step with its state by swapping an image's sprite, switching between
 * two GameObjects, or both, as swapType selects. The state is applied once in Awake and then on
 * every value change, through a listener held while the component is enabled. Editor callbacks
 * fill missing image and toggle references from the same GameObject. The public listener methods
 * pass other callbacks through to the toggle.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityEngine.Events;

public class ToggleUI : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField]
    protected Image image;
    [SerializeField]
    protected Toggle toggle;
    [SerializeField]
    protected SwapType swapType;
    //
    [Header("Spawn Sprites")]
    [SerializeField]
    protected Sprite spriteOn;
    [SerializeField]
    protected Sprite spriteOff;
    //
    [Header("Spawn GameObjects")]
    [FormerlySerializedAs("goA")]
    [SerializeField]
    protected GameObject gameObjectOn;
    [FormerlySerializedAs("goB")]
    [SerializeField]
    protected GameObject gameObjectOff;
    //
    public enum SwapType
    {
        Sprite,
        GameObject,
        Both
    }
    public bool isOn => toggle.isOn;
    //
    void Reset()
    {
        // Reset runs when the component is added or reset in the editor and reuses the same
        // lookups.
        OnValidate();
    }
    //
    void OnValidate()
    {
        GetImage();
        GetToggle();
    }
    //
    void Awake()
    {
        // Applies the starting state so the visuals match before any change event arrives.
        OnValueChange(toggle.isOn);
    }
    //
    void OnEnable()
    {
        toggle.onValueChanged.AddListener(OnValueChange);
    }
    //
    void OnDisable()
    {
        toggle.onValueChanged.RemoveListener(OnValueChange);
    }
    //
    void GetImage()
    {
        // Only a missing reference is looked up, so one assigned in the inspector is kept.
        if (null != image) return;
        image = GetComponent<Image>();
    }
    //
    void GetToggle()
    {
        if (null != toggle) return;
        toggle = GetComponent<Toggle>();
    }
    //
    protected void OnValueChange(bool value)
    {
        switch (swapType)
        {
            case SwapType.Sprite:
                ToggleSprites(value);
                break;
            case SwapType.GameObject:
                ToggleGameObjects(value);
                break;
            case SwapType.Both:
                ToggleBoth(value);
                break;
        }
    }
    //
    void ToggleSprites(bool value)
    {
        image.sprite = value ? spriteOn : spriteOff;
    }
    //
    void ToggleGameObjects(bool value)
    {
        // Either object may be left empty; the On object follows the value and the Off object its
        // opposite.
        if (gameObjectOn)
        {
            gameObjectOn.SetActive(value);
        }
        //
        if (gameObjectOff)
        {
            gameObjectOff.SetActive(!value);
        }
    }
    //
    void ToggleBoth(bool value)
    {
        ToggleSprites(value);
        ToggleGameObjects(value);
    }
    //
    public void AddListener(UnityAction<bool> call)
    {
        toggle.onValueChanged.AddListener(call);
    }
    //
    public void RemoveListener(UnityAction<bool> call)
    {
        toggle.onValueChanged.RemoveListener(call);
    }
    //
    public void ClearListeners()
    {
        toggle.onValueChanged.RemoveAllListeners();
        // Removing all listeners also drops this component's own handler, so it is added back to
        // keep the visuals updating.
        toggle.onValueChanged.AddListener(OnValueChange);
    }
}
