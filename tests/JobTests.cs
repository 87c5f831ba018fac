/*
 * Each test loads a scene, advances it with commands in Program's syntax and with single frames,
 * and then inspects the scene objects, the shown texts and the printed lines. Scene 0 is checked
 * from the intro walk through beats, taps, death, the end panel, restart, ads and review. Scene 1
 * checks the hop controller. The timings follow from the inspector values set in Scenes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job, from the start as the program runs it.</summary>
public class JobTests : SceneTest {
    [Fact]
    public void IntroWalkEndsAtThePlayPositionAndHandsOverToTheController() {
        Load(0);
        // Halfway through the two-second walk the player is near x 2 on a walk frame, the
        // controller is still disabled and MainCamera is off.
        Do("wait 1");
        Assert.InRange(Player.transform.position.x, 1.5f, 2.5f);
        Assert.StartsWith("walk", Player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Controller.enabled);
        Assert.Null(GameObject.Find("MainCamera"));

        Do("wait 1.1");
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal("stand", Player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Controller.enabled);
        Assert.Null(GameObject.Find("StillCamera"));
        Assert.NotNull(GameObject.Find("MainCamera"));
    }

    [Fact]
    public void FirstTapHidesTheInfoAndTheBannerAndPlacesAHiddenTile() {
        Load(0);
        Do("wait 2.1");
        Assert.Equal("Tap To Play", Shown("InfoText"));
        Printed();

        Do("tap");
        Assert.Null(Shown("InfoText"));
        Assert.Contains("[ads] banner hidden", Printed());
        Assert.Equal(GameStatus.PLAYING, Controller.gameStatus);
        var tile = Assert.Single(Tiles);
        Assert.Equal(Vector3.zero, tile.transform.position);
        Assert.False(tile.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void EachBeatPlaysASoundShrinksTheOldTileAndGrowsANewOneUpLeft() {
        Play();
        Step();
        var tiles = Tiles;
        Assert.Equal(2, tiles.Length);
        // The newer tile, tiles[1], starts 3 left and 1 up of the first, at half scale.
        Assert.Equal(new Vector3(-3f, 1f, 0f), tiles[1].transform.position);
        Assert.Equal(0.5f, tiles[1].transform.localScale.x);
        Assert.Single(Object.FindObjectsOfType<AudioSourcDestroyer>());

        // The waits add up: at 0.25 s the old tile is about half size, by 0.35 s the 0.3-second
        // beat sound is gone, and by 0.95 s only the new tile remains, at full size, under the
        // player.
        Do("wait 0.25");
        Assert.InRange(tiles[0].transform.localScale.x, 0.4f, 0.6f);
        Do("wait 0.1");
        Assert.Empty(Object.FindObjectsOfType<AudioSourcDestroyer>());
        Do("wait 0.6");
        Assert.Equal(tiles[1], Assert.Single(Tiles));
        Assert.Equal(1f, tiles[1].transform.localScale.x);
        Assert.Equal(tiles[1].transform.position, Player.transform.position);
    }

    [Fact]
    public void ATapInTheWindowHopsOntoTheNewTileAndScoresWhenTheOldOneVanishes() {
        var controller = Play();
        NextBeat();
        Do("wait 0.6");
        Assert.Equal("1", Shown("ScoreText"));
        NextBeat();
        Step(tap: true);
        Do("wait 0.2");
        // At 0.2 s after the tapped beat the score is still 1. It reaches 2 by 0.6 s, with the
        // player on (-6, 2, 0).
        Assert.Equal("1", Shown("ScoreText"));
        Do("wait 0.4");
        Assert.Equal(new Vector3(-6f, 2f, 0f), Player.transform.position);
        Assert.Equal("2", Shown("ScoreText"));
        Assert.Equal(GameStatus.PLAYING, controller.gameStatus);
    }

    [Fact]
    public void ATapAfterTheWindowIsTooEarlyAndThePlayerFallsAndDies() {
        var controller = Play();
        NextBeat();
        // A tap 0.7 s after the beat is past the window: the game stops at once as too early, and
        // the death follows within 0.3 s.
        Do("wait 0.7");
        Do("tap");
        Assert.Equal("Too Early", Shown("InfoText"));
        Assert.Equal(GameStatus.NOTPLAYING, controller.gameStatus);
        Do("wait 0.3");
        Assert.Equal(GameStatus.DEAD, controller.gameStatus);
    }

    [Fact]
    public void ABeatWithNoTapIsTooLateAndKills() {
        var controller = Die();
        Assert.Equal("Too Late", Shown("InfoText"));
        Assert.Equal(GameStatus.DEAD, controller.gameStatus);
    }

    [Fact]
    public void GameOverDropsThenRisesAndOpensTheEndPanelWithTheScores() {
        Die();
        Assert.Contains("[sound] dead", Printed());
        Assert.StartsWith("dying", Player.GetComponent<SpriteRenderer>().sprite.name);
        var fell = Player.transform.position;
        Step();
        Assert.True(Player.transform.position.y < fell.y);
        Assert.Equal("Game Over", Shown("InfoText"));
        Assert.Contains("[sound] game-over", Printed());

        // The 4.5 s cover the drop, a rise of over 6 units and the end panel, and the score of 1
        // is stored as the high score.
        Do("wait 4.5");
        Assert.Equal(GameStatus.NOTPLAYING, Controller.gameStatus);
        Assert.True(Player.transform.position.y > fell.y + 6f);
        Assert.Null(GameObject.Find("GamePlayPanel"));
        Assert.Equal("1", Shown("ScoreAtEnd"));
        Assert.Equal("1", Shown("HighScoreEnd"));
        Assert.Equal(1, PlayerPrefs.GetInt("high-score", 0));

        // On a second death the end panel is not up after a second, but a tap brings it up at once
        // while the status stays DEAD.
        Die();
        Do("wait 1");
        Assert.Null(GameObject.Find("GameEndPanel"));
        Do("tap");
        Assert.NotNull(GameObject.Find("GameEndPanel"));
        Assert.Equal(GameStatus.DEAD, Controller.gameStatus);
    }

    [Fact]
    public void TheEndPanelSlidesInAndItsTextsAndButtonFadeIn() {
        // After the death, frames run one at a time until the panel is active. One frame more puts
        // it between -800 and -700, with the fades just above zero.
        Die();
        while (GameObject.Find("GameEndPanel") == null) Step();
        Step();
        var panel = GameObject.Find("GameEndPanel").GetComponent<RectTransform>();
        Assert.InRange(panel.anchoredPosition.y, -800f, -700f);
        Assert.InRange(GameObject.Find("ScoreAtEnd").GetComponent<Text>().color.a, 0.01f, 0.1f);
        Assert.InRange(GameObject.Find("RestartButton").GetComponent<Image>().color.a, 0.01f, 0.1f);

        Do("wait 1");
        Assert.Equal(0f, panel.anchoredPosition.y);
        Assert.Equal(1f, GameObject.Find("HighScoreEnd").GetComponent<Text>().color.a);
        Assert.Equal(1f, GameObject.Find("RestartButton").GetComponent<Image>().color.a);
    }

    [Fact]
    public void RestartBuildsTheSceneAgainAndKeepsTheHighScore() {
        Die();
        Do("wait 4.5");
        var before = Controller;
        // A different controller instance shows that the scene was built again; the high score
        // survives because PlayerPrefs are kept outside the scene.
        Do("click restart");
        Assert.NotSame(before, Controller);
        Assert.Equal(GameStatus.STARTOFGAME, Controller.gameStatus);
        Assert.Empty(Tiles);
        Assert.Null(GameObject.Find("GameEndPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("high-score", 0));
    }

    [Fact]
    public void AdsShowAtStartAndTheReviewPanelOpensTheMarket() {
        Load(0);
        var printed = Printed();
        Assert.Contains("[ads] banner shown at the bottom", printed);
        Assert.Contains("[ads] interstitial loaded", printed);

        PlayerPrefs.SetInt("Request-Of-Ad", 18);
        Die();
        Assert.NotNull(GameObject.Find("ReviewPanel"));
        Printed();
        Do("click rate");
        // The stub's Application.OpenURL prints the link, so the market link is read from the
        // output.
        Assert.Contains("[open] market://details?id=", Printed());
        Do("click close-review");
        Assert.Null(GameObject.Find("ReviewPanel"));
    }

    [Fact]
    public void TheEarlierHopControllerHopsOntoEachNewPlatformAndCrumblesTheOldest() {
        Load(1);
        Assert.Equal("Tap To Start", Shown("TapToStartText"));
        Do("tap");
        Assert.Null(Shown("TapToStartText"));
        // The first tap already places the next platform, and the player stands on it 0.6 s later.
        Assert.True(HasTileAt(new Vector3(-3f, 1f, 0f)));
        Do("wait 0.6");
        Assert.Equal(new Vector3(-3f, 1f, 0f), Player.transform.position);
        Assert.Null(Shown("GameOverText"));

        while (!HasTileAt(new Vector3(-6f, 2f, 0f))) Step();
        Assert.Single(Object.FindObjectsOfType<AudioSourcDestroyer>());
        Do("wait 0.3");
        Do("tap");
        Do("wait 0.6");
        Assert.Equal(new Vector3(-6f, 2f, 0f), Player.transform.position);
        Assert.Null(Shown("GameOverText"));
        Do("wait 0.5");
        // Half a second after the second hop the starting platform has crumbled. Then, 0.2 s
        // later, with no further tap, Game Over shows.
        Assert.False(HasTileAt(Vector3.zero));
        Assert.Equal(3, Tiles.Length);
        Do("wait 0.2");
        Assert.Equal("Game Over", Shown("GameOverText"));
    }
}
