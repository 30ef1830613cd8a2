using UnityEngine;

/// <summary>
/// Counts down on the game clock (Time.time). A timer that was never set reads as over.
/// </summary>
public struct Timer
{
    private float time;
    private float end;

    public void Set(float seconds)
    {
        time = seconds;
        end = Time.time + seconds;
    }
    public bool Over()
    {
        return Over(false);
    }
    /// <summary>
    /// With reset, a timer that is over is set again for the same time, so it repeats.
    /// </summary>
    public bool Over(bool reset)
    {
        if (Time.time < end)
        {
            return false;
        }
        if (reset)
        {
            Set(time);
        }
        return true;
    }
}
