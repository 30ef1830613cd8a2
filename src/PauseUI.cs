/*
 * Handles the pause-panel controls. Two sliders write music and SFX volume straight into Game.
 * Three buttons go to level select, go to the main menu or replay the active level, and each of
 * them also clears Game.pause.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class PauseUI : MonoBehaviour
{
    [SerializeField]
    [FormerlySerializedAs("slider")]
    private Slider musicSlider;
    [SerializeField]
    private Slider sfxSlider;

    [SerializeField]
    private ButtonUI mainMenuButton;
    [SerializeField]
    private ButtonUI levelSelectButton;
    [SerializeField]
    private ButtonUI retryButton;

    private void OnEnable()
    {
        // Sliders are filled from the current volumes before the listeners are attached, so this
        // setup is not sent back as a change.
        musicSlider.value = Game.MusicVolume;
        sfxSlider.value = Game.SFXVolume;

        musicSlider.onValueChanged.AddListener(MusicValueChange);
        sfxSlider.onValueChanged.AddListener(SFXValueChange);

        levelSelectButton.up += LevelSelect;
        mainMenuButton.up += MainMenu;
        retryButton.up += Retry;
    }
    private void OnDisable()
    {
        musicSlider.onValueChanged.RemoveListener(MusicValueChange);
        sfxSlider.onValueChanged.RemoveListener(SFXValueChange);

        // Unbinding mirrors OnEnable, so each enable leaves exactly one binding per button.
        levelSelectButton.up -= LevelSelect;
        mainMenuButton.up -= MainMenu;
        retryButton.up -= Retry;
    }
    private void MusicValueChange(float value)
    {
        Game.MusicVolume = value;
    }
    private void SFXValueChange(float value)
    {
        Game.SFXVolume = value;
    }
    private void LevelSelect()
    {
        SceneManager.Load("Level Select", true);
        Game.pause = false;
    }
    private void MainMenu()
    {
        SceneManager.Load("Main Menu", true);
        Game.pause = false;
    }
    private void Retry()
    {
        // Retry reloads SceneManager.ActiveLevel rather than a scene by name.
        SceneManager.ActiveLevel.LoadLevel();
        Game.pause = false;
    }
}
