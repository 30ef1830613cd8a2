// Stand-in for the IronSource ad SDK: there is no ad network here and it never shows an ad.
// No rewarded video is ever available unless a test's own call says so.
public class IronSource
{
    static readonly IronSourceAgent agent = new IronSourceAgent();

    public static IronSourceAgent Agent { get { return agent; } }
}

public class IronSourceAgent
{
    bool rewardedVideoAvailable;

    internal IronSourceAgent() { }

    public bool isRewardedVideoAvailable() { return rewardedVideoAvailable; }

    /// <summary>For tests only: makes isRewardedVideoAvailable answer the given value.</summary>
    public void SetRewardedVideoAvailableForTests(bool available) { rewardedVideoAvailable = available; }

    internal static void HostReset() { IronSource.Agent.rewardedVideoAvailable = false; }
}
