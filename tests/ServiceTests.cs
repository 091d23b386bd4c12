/*
 * Tests sign-in, leaderboard and achievement calls, and the PersistentSingleton base, through
 * GooglePlayConnection and GooglePlayManager instances that record what they receive. Mark and
 * Since compare only the log lines written after a given point.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// An empty subclass lets the singleton base be tested on its own.
    /// </summary>
    public class Probe : PersistentSingleton<Probe> { }

    [Fact]
    public void ConnectSignsInOnceAndLogsTheSuccess()
    {
        Connect connect = null;
        Play(() => connect = new GameObject("Connect").AddComponent<Connect>());
        int mark = Mark();
        connect.SetConnect();
        connect.SetConnect();
        // Two calls are made, but only one sign-in and one success log line are expected.
        Assert.Equal(new[] { "play: signed in", "log: Connect.cs 35 result.IsSuccess" }, Since(mark));
        Assert.True(GooglePlayConnection.Instance.IsConnected);
    }

    [Fact]
    public void PlayServiceSupportSubmitsToItsOwnOrAGivenLeaderboardAndUnlocks()
    {
        PlayserviceSupport support = null;
        Play(() => { support = new GameObject("PlayService").AddComponent<PlayserviceSupport>(); support.strLeaderBoardID = "LB_OWN"; });
        support.SubmitScore(12);
        support.SubmitScore("LB_OTHER", 4);
        support.UnlockArchive("ACH_1");
        // The one-argument SubmitScore posts to the strLeaderBoardID set at creation.
        Assert.Equal(12, GooglePlayManager.Instance.Scores["LB_OWN"]);
        Assert.Equal(4, GooglePlayManager.Instance.Scores["LB_OTHER"]);
        Assert.Equal(new[] { "ACH_1" }, GooglePlayManager.Instance.Achievements);
    }

    [Fact]
    public void PersistentSingletonFindsTheOneCreatesAHiddenOneAndASecondDestroysItself()
    {
        Probe first = null;
        Play(() => { first = new GameObject("Probe").AddComponent<Probe>(); Assert.Same(first, Probe.Instance); });
        Assert.Same(first, Probe.Instance);
        var second = new GameObject("Second").AddComponent<Probe>();
        // Unity's bool conversion is false for a destroyed object, so the second component removed
        // itself.
        Assert.False(second);
        Assert.Same(first, Probe.Instance);
        // DestroyImmediate removes first at once, so the next Instance lookup has to create a new
        // one.
        Object.DestroyImmediate(first.gameObject);
        var made = Probe.Instance;
        Assert.True(made);
        Assert.Equal(HideFlags.HideAndDontSave, made.gameObject.hideFlags);
    }
}
