/*
 * Reacts to two ButtonUI release events: skip fires the Animator's "Skip" trigger and hides its
 * button, and home calls LoadScene(true) on SceneManager.MainMenu.
 */
using UnityEngine;

public class EndUI : MonoBehaviour
{
    private Animator _animator;
    
    [SerializeField] private float time = 0;
    [SerializeField] private ButtonUI skipButton = null;
    [SerializeField] private ButtonUI homeButton = null;
    
    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        skipButton.up += Skip;
        homeButton.up += Home;
    }

    /// <summary>
    /// Removing the handlers mirrors OnEnable, so re-enabling never stacks duplicate subscriptions.
    /// </summary>
    private void OnDisable()
    {
        skipButton.up -= Skip;
        homeButton.up -= Home;
    }

    private void Skip()
    {
        _animator.SetTrigger("Skip");
        skipButton.gameObject.SetActive(false);
    }

    private void Home()
    {
        SceneManager.MainMenu.LoadScene(true);
    }
}
