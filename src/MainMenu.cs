/*
 * Runs the title screen. Awake shows the page URL only in debug mode and hides the store button.
 * The start button fires the animator's Start trigger, and the play button opens level select. The
 * two toggles set SFX and music volume fully on or off. StarAnimation and PlayAudio are public
 * entry points: one emits particles with a camera shake, the other starts music.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    [Header("Debugging")]
    [SerializeField]
    private bool debug;

    [SerializeField]
    private Text absoluteURL;

    [Header("Settings")]
    [SerializeField]
    private string googleStoreLink;
    [SerializeField]
    private AudioClip audioClip;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private RootCamera rootCamera;

    [Header("Buttons")]
    [SerializeField]
    private ButtonUI startButton;
    [SerializeField]
    private ButtonUI playButton;
    [SerializeField]
    private ButtonUI googleStoreButton;
    [SerializeField]
    private ParticleSystem particles;

    [Header("Toggles")]
    [SerializeField]
    private Toggle sfxToggle;
    [SerializeField]
    private Toggle musicToggle;

    private void Awake()
    {
        if (debug) {
            // The URL text sits inside a parent object, and it is that parent which is shown or
            // hidden.
            absoluteURL.transform.parent.gameObject.SetActive(true);
            absoluteURL.text = Application.absoluteURL;
        }
        else {
            absoluteURL.transform.parent.gameObject.SetActive(false);
            absoluteURL.text = string.Empty;
        }
        googleStoreButton.gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        startButton.up += StartButton;
        playButton.up += LoadLevelSelect;

        // Listeners are added on enable and removed on disable, so re-enabling does not stack
        // them.
        sfxToggle.onValueChanged.AddListener(SFXToggleChange);
        musicToggle.onValueChanged.AddListener(MusicToggleChange);
    }
    private void OnDisable()
    {
        startButton.up -= StartButton;
        playButton.up -= LoadLevelSelect;

        sfxToggle.onValueChanged.RemoveListener(SFXToggleChange);
        musicToggle.onValueChanged.RemoveListener(MusicToggleChange);
    }
    private void SFXToggleChange(bool isOn)
    {
        // The toggle maps to full volume or mute: on gives 1 and off gives 0.
        Game.SFXVolume = isOn ? 1 : 0;   
    }
    private void MusicToggleChange(bool isOn)
    {
        Game.MusicVolume = isOn ? 1 : 0;
    }
    private void StartButton()
    {
        animator.SetTrigger("Start");
    }
    public void StarAnimation()
    {
        // Emits between 30 and 49 particles, because the int overload of Random.Range excludes its
        // upper bound.
        particles.Emit(Random.Range(30, 50));
        rootCamera.Shake(0.8f);
    }
    public void PlayAudio()
    {
        Game.PlayMusic();
    }
    private void GooglePlayStore()
    {
        Application.OpenURL(googleStoreLink);
    }
    private void LoadLevelSelect()
    {
        SceneManager.Load("Level Select", true);
    }
}
