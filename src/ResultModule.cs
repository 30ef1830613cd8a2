/*
 * Counting and reveal animations for a result screen, each run as a coroutine on a MonoBehaviour
 * supplied by the caller. A module holds one completion callback: either any action, or one that
 * starts another module, which lets modules be chained. Only a coroutine that runs to its end
 * invokes the callback. Skip shows the final state without invoking it. The three variants count
 * one label, count several labels in turn, or switch sprites on one by one.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public abstract class ResultModule
{
    protected Action onCompleted;

    public void OnCompleted(Action action)
    {
        // Replaces any earlier callback, so only one is kept.
        onCompleted = action;
    }

    public void OnCompleted(ResultModule module, MonoBehaviour script, float time)
    {
        // The lambda captures the next module, its host and the time, so the next module starts on
        // the same host as soon as this one completes.
        onCompleted = () =>
        {
            module.Start(script, time);
        };
    }

    protected void InvokeOnCompleted()
    {
        if (onCompleted == null)
        {
            return;
        }
        onCompleted.Invoke();
    }

    public void Start(MonoBehaviour script, float time)
    {
        // The coroutine belongs to script, so stopping that script's coroutines or disabling it
        // ends the animation.
        script.StartCoroutine(IE_Start(time));
    }

    protected abstract IEnumerator IE_Start(float time);

    public abstract void Skip();
}

public class ResultModuleInt : ResultModule
{
    public int value { get; protected set; }
    public Text label { get; protected set; }
    int target;
    string prefix;
    float t;
    //
    public ResultModuleInt Initialize(int target, Text label, string prefix)
    {
        this.target = target;
        this.label = label;
        this.prefix = prefix;
        Initialize();
        return this;
    }
    //
    void Initialize()
    {
        value = 0;
        label.text = null == prefix ? value.ToString() : $"{prefix}{value}";
    }
    //
    void Update(float time)
    {
        // t grows by deltaTime/time each frame and is the largest step allowed. Because the result
        // is cast to int, value stays put until t reaches 1. Example: time 0.5 at 50 fps adds 0.04
        // per frame, so counting starts around the 25th frame and then speeds up.
        t += Time.deltaTime / time;
        value = (int)Mathf.MoveTowards(value, target, t);
        label.text = null == prefix ? value.ToString() : $"{prefix}{value}";
    }
    //
    protected override IEnumerator IE_Start(float time)
    {
        // MoveTowards never overshoots, so value reaches target exactly. A target of 0 completes
        // on the first pass without waiting a frame.
        while (value != target)
        {
            Update(time);
            yield return null;
        }
        InvokeOnCompleted();
    }
    //
    public override void Skip()
    {
        value = target;
        label.text = null == prefix ? value.ToString() : $"{prefix}{value}";
    }
}

public class ResultModuleList : ResultModule
{
    int value;
    int[] targets;
    string prefix;
    Text[] labels;
    float t;
    //
    public ResultModuleList Initialize(int[] targets, Text[] labels, string prefix)
    {
        this.targets = targets;
        this.labels = labels;
        this.prefix = prefix;
        Initialize();
        return this;
    }
    //
    void Initialize()
    {
        value = 0;

        for (int i = 0; i < targets.Length; i++)
        {
            labels[i].text = null == prefix ? value.ToString() : $"{prefix}{value}";
        }
    }
    //
    void Update(int i, float time)
    {
        t += Time.deltaTime / time;
        value = (int)Mathf.MoveTowards(value, targets[i], t);
        labels[i].text = null == prefix ? value.ToString() : $"{prefix}{value}";
    }
    //
    protected override IEnumerator IE_Start(float time)
    {
        for (int i = 0; i < targets.Length; i++)
        {
            // Each label counts from zero with a fresh step size, one label after another.
            value = 0;
            t = 0;
            while (value != targets[i])
            {
                Update(i, time);
                yield return null;
            }
        }
        InvokeOnCompleted();
    }
    //
    public override void Skip()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            value = targets[i];
            labels[i].text = null == prefix ? value.ToString() : $"{prefix}{value}";
        }
    }
}

public class ResultModuleImage : ResultModule
{
    int target;
    Image[] image;
    Sprite spriteOn, spriteOff;
    //
    public ResultModuleImage Initialize(int target, Image[] image, Sprite spriteOn, Sprite spriteOff)
    {
        this.target = target;
        this.image = image;
        this.spriteOn = spriteOn;
        this.spriteOff = spriteOff;
        // No more stars are lit than there are images; a target of 5 with 3 images lights 3.
        this.target = Math.Min(this.target, this.image.Length);
        Initialize();
        return this;
    }
    //
    void Initialize()
    {
        for (int i = 0; i < image.Length; i++)
        {
            image[i].sprite = spriteOff;
        }
    }
    //
    protected override IEnumerator IE_Start(float time)
    {
        for (int i = 0; i < target; i++)
        {
            // All lambdas share the for-loop variable, so a per-iteration copy lets each tween
            // callback reset its own image.
            int index = i;
            image[i].sprite = spriteOn;
            image[i].transform.DOShakeScale(duration: time)
            .OnComplete(() => image[index].transform.localScale = Vector3.one);
            // The realtime wait ignores Time.timeScale.
            yield return new WaitForSecondsRealtime(time);
        }
        InvokeOnCompleted();
    }
    //
    public override void Skip()
    {
        for (int i = 0; i < target; i++)
        {
            image[i].sprite = spriteOn;
            image[i].transform.localScale = Vector3.one;
        }
    }
}
