/*
 * Entry point of the result screen. On enable it stops the music, subscribes the button handlers
 * and starts the animations; on disable it unsubscribes them and clears the game's pause flag.
 */
using UnityEngine;

public class ResultUI : ResultMethodsUI
{
    void Awake()
    {
        InitializeOnAwake();
    }
    //
    void OnEnable()
    {
        Game.StopMusic();

        mainMenuButton.up += LoadMainMenu;
        levelSelectButton.up += LoadLevelSelect;
        retryButton.up += Retry;
        nextLevelButton.up += NextLevel;
        endlessModeButton.up += EndlessMode;
        // Each += is paired with a -= in OnDisable, so re-enabling never registers a handler
        // twice.
        skipButton.up += Skip;

        InitializeOnEnable();
    }
    //
    void OnDisable()
    {
        mainMenuButton.up -= LoadMainMenu;
        levelSelectButton.up -= LoadLevelSelect;
        retryButton.up -= Retry;
        nextLevelButton.up -= NextLevel;
        endlessModeButton.up -= EndlessMode;
        skipButton.up -= Skip;

        Game.pause = false;
    }
}
