/*
 * Tests for the beat, tap-timing, ad-scheduling, high-score and error rules in scene 0. They drive
 * frames through the SceneTest helpers and assert on controller fields, on-screen text, console
 * output and PlayerPrefs. Parallel runs are disabled because every test shares the redirected
 * console, PlayerPrefs and the loaded scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : SceneTest {
    [Fact]
    public void TheBeatShortensAtTheSixthTwelfthAndNineteenthCountedBeatThenInSmallSteps() {
        var controller = Play();
        var jump = Player.GetComponent<JumpHandling>();
        NextBeat();
        var times = new Dictionary<int, float> { [1] = controller.TimeOfBeat };
        for (int counted = 2; counted <= 24; counted++) {
            NextBeat();
            Step();
            // The speed is lowered just before the 24th tap, and the assertion on speedOfJump
            // expects that tap to bring it back to 10.
            if (counted == 24) jump.speedOfJump = 5f;
            Step(tap: true);
            times[counted] = controller.TimeOfBeat;
        }
        Assert.Equal(GameStatus.PLAYING, controller.gameStatus);
        // Worked values: 1 becomes 0.8 at beat 6 (×0.8), 0.64 at beat 12 (×0.8) and 0.576 at beat
        // 19 (×0.9). From there each later change is a small subtraction, such as 0.00667 at beat
        // 24.
        Assert.Equal(1f, times[5]);
        Assert.Equal(0.8f, times[6], 4);
        Assert.Equal(0.8f, times[11], 4);
        Assert.Equal(0.64f, times[12], 4);
        Assert.Equal(0.576f, times[19], 4);
        Assert.Equal(0.576f, times[23], 4);
        Assert.Equal(0.576f - 0.00667f, times[24], 4);
        Assert.Equal(10f, jump.speedOfJump);
        Assert.Equal(0.2f, controller.endSense);
    }

    [Fact]
    public void ASecondTapInTheWindowOrATapDuringTheFirstHopIsTooEarly() {
        var controller = Play();
        NextBeat();
        // This is the same wait-then-beat sequence Die uses, but here the tap comes inside the
        // window, so play continues.
        Do("wait 0.6");
        NextBeat();
        Step(tap: true);
        Assert.Equal(GameStatus.PLAYING, controller.gameStatus);
        Step(tap: true);
        Assert.Equal("Too Early", Shown("InfoText"));

        // A fresh scene where the tap lands during the automatic first hop, which ends the game.
        controller = Play();
        NextBeat();
        Step(tap: true);
        Assert.Equal("Too Early", Shown("InfoText"));
        Assert.Equal(GameStatus.NOTPLAYING, controller.gameStatus);
    }

    [Fact]
    public void GameEndsShowInterstitialsAtSixAndTwelveTheReviewOnceAtNineteenThenAVideo() {
        Load(0);
        var ads = Object.FindObjectOfType<AdShowController>();
        var shown = new List<string>();
        for (int end = 1; end <= 38; end++) {
            // Clears the captured output so that only this request's lines are checked.
            Printed();
            ads.showAtEndAdRequest();
            var printed = Printed();
            if (printed.Contains("[ads] interstitial shown")) shown.Add(end + " interstitial");
            if (printed.Contains("[ads] video ad shown")) shown.Add(end + " video");
            if (GameObject.Find("ReviewPanel") != null) shown.Add(end + " review");
            // Hides the panel so that the next pass only finds a newly shown review.
            ads.hideReviewPanel();
        }
        Assert.Equal(new[] { "6 interstitial", "12 interstitial", "19 review", "25 interstitial", "31 interstitial", "38 video" }, shown);
        // After the video at end 38, the request counter is expected to be reset to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Request-Of-Ad", -1));
    }

    [Fact]
    public void ALowerScoreLeavesTheHighScore() {
        PlayerPrefs.SetInt("high-score", 5);
        Die();
        // The wait lets the end texts appear, since Shown returns null for anything off screen.
        Do("wait 4.5");
        Assert.Equal("1", Shown("ScoreAtEnd"));
        Assert.Equal("5", Shown("HighScoreEnd"));
        Assert.Equal(5, PlayerPrefs.GetInt("high-score", 0));
    }

    [Fact]
    public void AClickOffScreenOnlySaysSoAndAnEmptyBannerIdFailsToLoad() {
        Load(0);
        var before = Controller;
        Assert.StartsWith("the restart button is not on screen", Do("click restart"));
        // The same controller instance shows that the scene was not reloaded.
        Assert.Same(before, Controller);

        // Rebuilds scene 0 with an empty banner id, so the load takes the failure path.
        SceneManager.Register(0, () => {
            Scenes.Game();
            Object.FindObjectOfType<AdmobController>().banneradUnitId = "";
        });
        Printed();
        Load(0);
        var printed = Printed();
        Assert.Contains("HandleFailedToReceiveAd event received with message: the banner's ad unit id is empty", printed);
        Assert.DoesNotContain("banner shown", printed);
    }
}
