/*
 * Provides a persistent singleton overlay with two modes. LoadAd shows an ad-wait screen that
 * pauses the game and shakes an icon every 5 real seconds. LoadScene shows a scene-loading screen
 * that follows an AsyncOperation's progress until it is done, then fires onSceneLoaded and hides
 * itself. Close hides the overlay and unpauses. Disabling the object stops the shake coroutine and
 * tween and resets the icon scale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingUI : Singleton<LoadingUI>
{
    public delegate void OnSceneLoaded();

    public static OnSceneLoaded onSceneLoaded;
    public static bool IsLoading { get { return instance.isLoading; } }

    private bool isLoading;
    private AsyncOperation async;

    [SerializeField]
    private Image background;

    [Header("Scene")]
    [SerializeField]
    private Text messageLoading;
    [SerializeField]
    private Slider progressBar;

    [Header("Ad")]
    [SerializeField]
    private Text messageAd;
    [SerializeField]
    private RectTransform loadinAdIconRect;

    public static void MessageAd(string message, float seconds)
    {
        // Seconds are truncated to an int, so 4.9 shows as 4.
        instance.messageAd.text = string.Format("Loading Ad ({0}s)... {1}", (int)seconds, message);
    }

    private void Awake()
    {
        // A second copy destroys itself, so only the first instance survives scene loads, and that
        // instance starts hidden.
        if (Exists) {
            Destroy(gameObject);
            return;
        }
        SetInstance();
        DontDestroyOnLoad(gameObject);
        gameObject.SetActive(false);
    }
    
    private void OnDisable()
    {
        if (coroutine != null) {
            StopCoroutine(coroutine);
        }
        if (tweener != null) {
            // Kill(false) stops the shake without jumping to its end, which is why the scale is
            // reset by hand below.
            tweener.Kill(false);
        }
        loadinAdIconRect.localScale = Vector3.one;
    }

    Tweener tweener;
    Coroutine coroutine;

    public static void LoadAd()
    {
        Game.pause = true;

        // Switching mode turns off the other mode's widgets first, and passing a null operation
        // clears any stored one.
        instance.ActiveScene(false, null);
        instance.ActiveAd(true);
    }
    private void ActiveAd(bool value)
    {
        messageAd.gameObject.SetActive(value);
        loadinAdIconRect.gameObject.SetActive(value);

        if (!value) { return; }

        this.gameObject.SetActive(true);
        // SetUpdate(true) runs this tween on unscaled time, independent of Time.timeScale, like
        // the WaitForSecondsRealtime in ShakeAd.
        background.DOColor(new Color(1f, 1f, 1f, 0.9f), 1f).SetUpdate(true);
        coroutine = StartCoroutine(ShakeAd());
    }
    private IEnumerator ShakeAd()
    {
        while (true) {            
            // The shake lasts 1 second and then waits 5 real seconds, so it repeats until the
            // coroutine is stopped in OnDisable.
            tweener = loadinAdIconRect.DOShakeScale(1f, 0.25f, 10, 90, true).SetUpdate(true);
            yield return new WaitForSecondsRealtime(5f);
        }
    }

    public static void Close()
    {
        instance.gameObject.SetActive(false);
        Game.pause = false;
    }

    public static void LoadScene(AsyncOperation async)
    {
        instance.ActiveAd(false);
        instance.ActiveScene(true, async);
    }
    private void ActiveScene(bool value, AsyncOperation async)
    {
        messageLoading.gameObject.SetActive(value);
        progressBar.gameObject.SetActive(value);

        this.async = async;
        progressBar.value = 0f;

        if (!value) { return; }

        background.color = Color.white;
        this.gameObject.SetActive(true);
        StartCoroutine(ILoad());
    }
    private IEnumerator ILoad()
    {
        isLoading = true;
        while (true) {
            // Progress is polled once per frame, and the loop ends only when isDone is true.
            progressBar.value = async.progress * 100f;
            if (async.isDone) {
                if (onSceneLoaded != null) {
                    // onSceneLoaded runs before the overlay hides and isLoading turns false.
                    onSceneLoaded();
                }
                this.gameObject.SetActive(false);
                isLoading = false;
                yield break;
            }
            yield return null;
        }
    }
}
