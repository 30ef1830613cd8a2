/*
 * Holds the serialized references and shared state of the result screen, which ResultMethodsUI
 * drives. These cover the buttons, the message label with its victory and defeat styles, the kill
 * and score labels, the star images and sprites, the sounds, and the four animation modules.
 * Message.Set is the only behaviour defined here.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class ResultPropertiesUI : MonoBehaviour
{
    protected bool levelCompleted;
    //
    protected Animator _animator;
    protected Wave wave;
    protected LevelManager levelManager;
    [SerializeField]
    protected GameplayUI gameplayUI;
    //
    [Serializable]
    public struct Message
    {
        public string text;
        public Color color;
        //
        public void Set(Text title)
        {
            title.text = text;
            title.color = color;
        }
    }
    //
    [Header("Buttons")]
    [SerializeField]
    protected ButtonUI mainMenuButton;
    [SerializeField]
    protected ButtonUI levelSelectButton;
    [SerializeField]
    protected ButtonUI retryButton;
    [SerializeField]
    protected ButtonUI nextLevelButton;
    [SerializeField]
    protected ButtonUI continueButton;
    [SerializeField]
    protected ButtonUI watchAdbutton;
    [SerializeField]
    [FormerlySerializedAs("infiniteModeButton")]
    protected ButtonUI endlessModeButton;
    [SerializeField]
    protected ButtonUI skipButton;
    //
    [Header("Message")]
    [SerializeField]
    protected Text message;
    [SerializeField]
    protected Message victoryMessage;
    [SerializeField]
    protected Message defeatedMessage;
    //
    [Header("Enemies Killed")]
    [SerializeField]
    protected Text[] killType;
    [SerializeField]
    protected Text kills;
    [SerializeField]
    protected Text score;
    //
    [Header("Stars")]
    [SerializeField]
    protected Sprite starIcon;
    [SerializeField]
    protected Sprite starOutlineIcon;
    /// <summary>
    /// The number of images caps how many stars can be lit.
    /// </summary>
    [SerializeField]
    protected Image[] stars;
    //
    [Header("Audio")]
    [SerializeField]
    protected AudioClip audioCompleted;
    [SerializeField]
    protected AudioClip audioFailed;
    //
    protected float animationTime = 0.5f;
    //
    protected ResultModuleList killsByTypeModule = new ResultModuleList();
    protected ResultModuleInt killsModule = new ResultModuleInt();
    protected ResultModuleInt scoreModule = new ResultModuleInt();
    protected ResultModuleImage starsModule = new ResultModuleImage();
}
