/*
 * Tests that build the example's scenes with Scenes.Build, advance them with
 * MonoBehaviour.RunFrame and check both object state and captured console output. Every piece of
 * engine state is static, so the constructor first empties the scene and resets time, audio and
 * the ad before each test. Parallel runs are turned off so that no two tests share those statics
 * at once.
 */
using System;
using System.IO;
using System.Linq;
using admob;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;
using N = System.Numerics;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each feature as the example's scenes join the scripts, from an empty scene.
public class FeatureTests
{
    /// <summary>
    /// Each test gets its own writer, set as the console output in the constructor.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public FeatureTests()
    {
        // This runs before the console is redirected, so its LoadScene line is not captured; later
        // builds reset the request it leaves.
        SceneManager.LoadScene("");
        Time.timeScale = AudioListener.volume = 1;
        AudioListener.pause = false;
        // Showing clears any interstitial an earlier test left ready.
        Admob.Instance().showInterstitial();
        Console.SetOut(output);
    }

    /// <summary>
    /// Output is cleared after the build, so gizmo lines printed while building are excluded; an ad
    /// is loaded only after that point.
    /// </summary>
    void Gameplay(int level, bool adReady = false)
    {
        Build("Gameplay", level);
        output.GetStringBuilder().Clear();
        if (adReady)
        {
            Admob.Instance().loadInterstitial();
        }
    }

    static bool[] Shown(params GameObject[] objects) => objects.Select(o => o.activeSelf).ToArray();

    /// <summary>
    /// The frame count is seconds divided by frame, rounded: Play(5.25f) runs 21 frames of 0.25 s.
    /// </summary>
    static void Play(float seconds, float frame = 0.25f)
    {
        for (int i = 0; i < Math.Round(seconds / frame); i++)
        {
            MonoBehaviour.RunFrame(frame);
        }
    }

    [Fact]
    public void PreRaceCountdownShowsTheRaceAtZero()
    {
        Gameplay(0);

        Play(0.25f);
        Assert.Equal("0:5", controller.countdownText.text);
        Play(5.25f);
        Assert.Equal("0:0", controller.countdownText.text);
        Assert.Equal(new[] { true, true, false, false }, Shown(controller.canvace2, controller.cars, controller.texfalse, controller.GameCamera));
    }

    [Fact]
    public void CountdownPanelSwitchStartsTheRaceAndItsTimer()
    {
        Gameplay(0);

        // After 5.5 s the race objects are shown and the countdown ones hidden; one more frame
        // brings the timer text to 1:50.
        Play(5.5f);
        var shown = Shown(switcher.cars, switcher.rcccan, switcher.tttimer, switcher.pusee, switcher.textt, switcher.cmar, switcher.canvrt);
        Assert.Equal(new[] { true, true, true, true, false, false, false }, shown);
        Play(0.25f);
        Assert.Equal("1:50", timer.countdownTextt.text);
    }

    [Fact]
    public void LoadingScreenRequestsTheMenuAfterSixSeconds()
    {
        Build("Loading", 0);

        // Twenty-four frames reach exactly 6 s with no request yet; the 25th frame asks for the
        // menu.
        Play(6);
        Assert.Null(SceneManager.requested);
        Play(0.25f);
        Assert.Equal("jui", SceneManager.requested);
    }

    [Theory]
    [InlineData(0, "1:50")]
    [InlineData(3, "3:50")]
    [InlineData(16, "6:30")]
    [InlineData(25, "1:30")]
    public void LevelNumberSetsTheTimeLimit(int level, string shown)
    {
        Gameplay(level);

        // Six seconds cover the countdown, so the timer text now shows the level's limit.
        Play(6);
        Assert.Equal(shown, timer.countdownTextt.text);
    }

    [Theory]
    [InlineData(false, "")]
    [InlineData(true, "Interstitial shown\n")]
    public void TimeUpShowsTheFailPanelAndOneInterstitial(bool adReady, string shown)
    {
        Gameplay(3, adReady);

        // At level 3 the limit is 3:50, or 230 s, so 241 s covers both the countdown and the whole
        // limit.
        Play(241);
        Assert.Equal("0:0", timer.countdownTextt.text);
        // In both cases an interstitial ends up ready, yet the output shows one only when an ad
        // was loaded beforehand.
        Assert.True(timer.failpanel.activeSelf && Admob.Instance().isInterstitialReady());
        Assert.Equal(shown, output.ToString());
    }

    [Theory]
    [InlineData(false, "")]
    [InlineData(true, "Interstitial shown\n")]
    public void PauseHoldsTheTimerAndResumeGoesOn(bool adReady, string shown)
    {
        Gameplay(0, adReady);
        Play(6);

        timer.Puse();
        Assert.True(AudioListener.volume == 0 && timer.pausepanel.activeSelf && Admob.Instance().isInterstitialReady());
        Assert.Equal("Click plays\n" + shown, output.ToString());
        // A hundred seconds of frames while paused leave timeLeft at 110, and one second after
        // resuming takes it to 109.
        Play(100);
        Assert.Equal(110, timer.timeLeft);
        timer.resume();
        Assert.True(AudioListener.volume == 1 && !timer.pausepanel.activeSelf);
        Assert.EndsWith("Click plays\n", output.ToString());
        Play(1);
        Assert.Equal(109, timer.timeLeft);
    }

    [Fact]
    public void RetryRestartsGameplayAndHomeGoesToTheMenu()
    {
        Gameplay(0);
        timer.retry();
        Assert.Equal("Gameplay", SceneManager.requested);

        // The second build starts from the scene the retry request left.
        Gameplay(0);
        timer.Puse();
        timer.home();
        Assert.True(timer.loading.activeSelf && Time.timeScale == 1);
        Assert.Equal("jui", SceneManager.requested);
    }

    [Fact]
    public void PathHolderListsItsChildrenAndDrawsThePath()
    {
        Gameplay(0);

        aiCar.followPath.gameObject.SendMessage("OnDrawGizmos");
        var path = new[] { new Vector3(0, 0, 20), new Vector3(20, 0, 20), new Vector3(20, 0, 0), new Vector3(0, 0, 0) };
        Assert.Equal(path, aiCar.followPath.path_objs.ConvertAll(t => t.position));
        // Each leg draws a line from the previous waypoint, then a sphere of radius 0.3 at its
        // end; no line is drawn back to the first waypoint.
        var drawn = path.Skip(1).Select((to, i) => $"Gizmos.DrawLine {path[i]} {to}\nGizmos.DrawWireSphere {to} 0.3\n");
        Assert.Equal(string.Concat(drawn), output.ToString());
    }

    [Fact]
    public void PathFollowerDrivesToEachWaypointAndLoops()
    {
        Gameplay(0);
        aiCar.speed = 6;

        // With the cars shown from 5.5 s, 3.75 s at 6 units a second is 22.5 units: 20 up to (0,
        // 0, 20) and 1.5 along the next leg, with the car facing +X.
        Play(9.25f);
        Assert.Equal(new Vector3(1.5f, 0, 20), aiCar.transform.position);
        Assert.Equal(1, aiCar.CurrentWayPointID);
        Assert.True(N.Vector3.Distance(N.Vector3.UnitX, N.Vector3.Transform(N.Vector3.UnitZ, aiCar.transform.rotation)) < 1e-4);
        Play(10.25f);
        Assert.Equal(new Vector3(0, 0, 0), aiCar.transform.position);
        Assert.Equal(0, aiCar.CurrentWayPointID);
    }

    [Fact]
    public void WheelSpinsAboutItsOwnXAxis()
    {
        var wheel = new GameObject("Wheel").AddComponent<rotating>();
        wheel.transform.rotation = Quaternion.Euler(0, 90, 0);

        // Two frames of 0.045 s run. After the 90-degree yaw, forward points along +X and must end
        // pointing down, which a turn about world X could never produce.
        Play(0.09f, 0.045f);
        Assert.True(N.Vector3.Distance(-N.Vector3.UnitY, N.Vector3.Transform(N.Vector3.UnitZ, wheel.transform.rotation)) < 1e-4);
    }

    [Fact]
    public void CoinsTaggedPScoreAndFlashTheEffects()
    {
        Gameplay(0);
        var rock = new GameObject("Rock").AddComponent<Collider>();
        var coin = new GameObject("Coin") { tag = "p" }.AddComponent<Collider>();

        Play(0.25f);
        Assert.Equal("0", player.countText.text);
        // Only the collider tagged "p" scores, so the rock changes nothing and the coin adds 100.
        player.gameObject.SendMessage("OnTriggerEnter", rock);
        player.gameObject.SendMessage("OnTriggerEnter", coin);
        Assert.Equal("100", player.countText.text);
        Assert.Equal(new[] { true, false, true, true, true }, Shown(rock.gameObject, coin.gameObject, player.score_text, player.coin, player.coin1));
        Play(0.25f);
        Assert.Equal(new[] { false, true }, Shown(player.score_text, player.coin1));
        Play(1);
        Assert.Equal(new[] { false, false }, Shown(player.coin, player.coin1));
        // The message goes to the player car, so the now-hidden coin still scores again, reaching
        // 200.
        player.gameObject.SendMessage("OnTriggerEnter", coin);
        Assert.Equal("200", player.countText.text);
    }

    [Fact]
    public void SoundButtonPausesAndResumesAllAudio()
    {
        Gameplay(0);

        // Each call flips AudioListener.pause and swaps the two icons, printing On and then Off.
        soundButton.switching();
        Assert.Equal(new[] { true, true, false }, Shown(soundButton.soundon, soundButton.soundoff).Prepend(AudioListener.pause));
        soundButton.switching();
        Assert.Equal(new[] { false, false, true }, Shown(soundButton.soundon, soundButton.soundoff).Prepend(AudioListener.pause));
        Assert.Equal("On\nOff\n", output.ToString());
    }
}
