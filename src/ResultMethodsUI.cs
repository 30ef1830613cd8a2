/*
 * Drives the end-of-level result screen. Open records the outcome, sets the message, sound and
 * buttons, and then activates the object. The enable step chains counting animations: kills by
 * type, then total kills, then score, and on victory the stars. Each module starts the next one
 * when it finishes. When score completes, a new best is highlighted and the Victory or Failed
 * animator trigger fires. Skip jumps every module to its final value, and the remaining methods
 * are button handlers that load scenes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ResultMethodsUI : ResultPropertiesUI
{
    //
    protected void InitializeOnAwake()
    {
        levelManager = Finder.GetComponent<LevelManager>(F.LevelManager);
        _animator = GetComponent<Animator>();
    }
    //
    protected void InitializeOnEnable()
    {
        // Modules are re-initialized on every enable, which resets their labels to zero. The
        // OnCompleted calls wire kills by type to kills and kills to score, so only
        // killsByTypeModule needs to be started below.
        killsByTypeModule.Initialize(levelManager.killType, killType, null);
        killsByTypeModule.OnCompleted(killsModule, this, animationTime);

        killsModule.Initialize(levelManager.kills, kills, "Kills: ");
        killsModule.OnCompleted(scoreModule, this, animationTime);

        scoreModule.Initialize(levelManager.score, score, "Score: ");
        scoreModule.OnCompleted(OnScoreModuleCompleted);

        // Stars are reset to outlines even on defeat, though only the victory path starts them.
        starsModule.Initialize(levelManager.stars, stars, starIcon, starOutlineIcon);
        starsModule.OnCompleted(OnStarsCompleted);

        message.transform.DOShakeScale(duration: animationTime);

        killsByTypeModule.Start(this, animationTime);
    }
    //
    public void Open(bool levelCompleted)
    {
        skipButton.gameObject.SetActive(true);
        continueButton.gameObject.SetActive(false);

        wave = Singleton<WaveProperties>.I as Wave;
        // The endless button is offered only when the level is marked infinite and the current
        // wave is not already endless.
        bool endless = SceneManager.ActiveLevel.infinite && !wave.Endless;
        endlessModeButton.gameObject.SetActive(endless);

        this.levelCompleted = levelCompleted;

        if (this.levelCompleted)
        {
            if (audioCompleted)
            {
                Audio.PlayOneShot(Vector3.zero, audioCompleted, 1f);
            }
            victoryMessage.Set(message);
            nextLevelButton.gameObject.SetActive(true);
        }
        else
        {
            if (audioFailed)
            {
                Audio.PlayOneShot(Vector3.zero, audioFailed, 1f);
            }
            defeatedMessage.Set(message);
            nextLevelButton.gameObject.SetActive(false);
        }

        // Activation comes last so the fields set above are in place when OnEnable starts the
        // chain; if the object is already active, Unity does not call OnEnable again.
        gameObject.SetActive(true);
    }
    //
    void OnScoreModuleCompleted()
    {
        Text label = scoreModule.label;

        if (levelManager.NewBest())
        {
            label.color = Color.yellow;
            label.text = $"New Best: {scoreModule.value}";
            label.transform.DOShakeScale(duration: animationTime);
        }
        //
        if (levelCompleted)
        {
            starsModule.Start(this, animationTime);
            _animator.SetTrigger("Victory");
        }
        else
        {
            skipButton.gameObject.SetActive(false);
            _animator.SetTrigger("Failed");
        }
    }
    //
    void OnStarsCompleted()
    {
        endlessModeButton.gameObject.SetActive(!wave.Endless);
        endlessModeButton.transform.DOShakeScale(duration: animationTime);
        //
        SceneManager.ActiveLevel.SetInfinite(true);
        skipButton.gameObject.SetActive(false);
    }
    //
    protected void Skip()
    {
        // Every module coroutine was started on this component, so this stops whichever one is
        // running before the values are forced to their end.
        StopAllCoroutines();

        killsByTypeModule.Skip();
        killsModule.Skip();
        scoreModule.Skip();

        if (levelCompleted)
        {
            starsModule.Skip();
            // Stopped coroutines never report completion, so the end-of-stars step is called
            // directly here.
            OnStarsCompleted();
            _animator.SetTrigger("Victory");
        }
        else
        {
            _animator.SetTrigger("Failed");
            skipButton.gameObject.SetActive(false);
        }
    }
    //
    protected void NextLevel()
    {
        // A set end scene takes precedence; otherwise next is used as an index into
        // SceneManager.level.
        if (levelManager.end != null)
        {
            levelManager.end.LoadScene(true);
        }
        else
        {
            int scene = levelManager.next;
            //
            SceneManager.level[scene].LoadLevel();
        }
    }
    //
    protected void LoadMainMenu()
    {
        SceneManager.MainMenu.LoadScene(true);
    }
    //
    protected void LoadLevelSelect()
    {
        SceneManager.LevelSelect.LoadScene(true);
    }
    //
    protected void Retry()
    {
        SceneManager.ActiveLevel.LoadLevel();
        Game.PlayMusic();
    }
    //
    protected void EndlessMode()
    {
        SceneManager.SetInfiniteMode(SceneManager.ActiveLevel.infinite);
        SceneManager.ActiveLevel.LoadLevel();
        Game.PlayMusic();
    }
}
