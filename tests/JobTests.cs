/*
 * Drives the game end to end through the static Play helpers. Each test opens the program,
 * optionally with a save string such as {"level":[2]} or with toMap: false to stay on the start
 * screen. It then clicks named buttons, taps and lets time pass with Wait. Assertions read back
 * scene state by object name (active flags, positions, UI texts and colours, clone counts), the
 * static Game fields, the text Log and the save file at SavePath. Longer flows reuse StartRun,
 * WinLevel1 and FlyIntoRing as shared setup.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// One test a job of JOBS.md, each driven from the example's start as a user would.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartScreenShowsTheDateFadesTheCoverAndLoadsTheGame()
    {
        Open(toMap: false);
        Wait(0.3f);
        // UIPlayerAni must begin within 5 units of UIPlayer's height; after the later one-second
        // wait its y must have changed, so the animation has started from there.
        float y = Pos("UIPlayerAni").y;
        Assert.InRange(y, Pos("UIPlayer").y - 5, Pos("UIPlayer").y + 5);
        Wait(1);
        // Month and day are unpadded numbers, so on 5 March the texts must read "3" and "5".
        Assert.Equal(DateTime.Now.Month.ToString(), Get<Text>("MonthText").text);
        Assert.Equal(DateTime.Now.Day.ToString(), Get<Text>("DayText").text);
        Assert.Equal(0, Get<Image>("Cover").color.a, 3);
        Assert.NotEqual(y, Pos("UIPlayerAni").y);
        Click("StartButton");
        Wait(0.1f);
        Assert.False(Active("StartCanvas"));
        Assert.True(Active("Map"));
    }

    [Fact]
    public void MapUnlocksClearedLevelsWithTheirStarsAndMarksTheNewest()
    {
        Open("{\"level\":[2]}");
        // The saved array [2] shows up as the 2 before @ in the star text and as two InitStar
        // clones.
        Assert.Equal("2@9", Get<Text>("TakeStarText").text);
        Assert.Equal(2, Count("InitStar(Clone)"));
        Assert.Equal("1", Find("LevelButton1").GetComponentInChildren<Text>().text);
        Assert.Equal(Pos("LevelButton2").x, Pos("PlayText").x);
        Assert.Equal(Pos("LevelButton2"), Pos("MenuPlayer"));
        // Assert.Equal on Vector3 goes through the stub's Equals, which is exact per component
        // rather than the tolerant ==, so GameEnd's scale must be exactly zero.
        Assert.Equal(Vector3.zero, Find("GameEnd").transform.localScale);
        Assert.True(Click("LevelButton2"));
        Assert.False(Click("LevelButton3"));
    }

    [Fact]
    public void ChoosingALevelOpensTheShieldOfferWithItsCountdown()
    {
        Open();
        Assert.False(Click("LevelButton2"));
        Assert.False(Active("IsHudun"));
        Assert.True(Click("LevelButton1"));
        Assert.Equal(1, Game.levelNum);
        Assert.Equal("0~10", Get<Text>("HudunTimeText").text);
        Assert.True(Active("AdShieldLocked"));
        // Wait(5.01f) goes just past the five-second mark, where the countdown reads 0~05; five
        // more seconds reach 0~00 and hide AdShieldLocked.
        Wait(5.01f);
        Assert.Equal("0~05", Get<Text>("HudunTimeText").text);
        Wait(5);
        Assert.Equal("0~00", Get<Text>("HudunTimeText").text);
        Assert.False(Active("AdShieldLocked"));
    }

    [Fact]
    public void TheFreeShieldStartsAShieldedRunOfTheChosenLevel()
    {
        Open();
        StartRun(choice: "FreeShieldButton");
        Assert.False(Active("IsHudun"));
        Assert.False(Active("Map"));
        Assert.True(Active("Level1(Clone)"));
        Assert.Equal("1", Get<Text>("LevelNumText").text);
        Assert.Equal(Rombo(1), Pos("Player(Clone)"));
        Assert.True(Game.player.isHudun);
        Assert.True(Active("Hudun"));
        Assert.False(Game.isHudun);
    }

    [Fact]
    public void ATapFliesToTheNextPlatformDrawsTheLineAndBurstsTheRing()
    {
        Open();
        StartRun();
        Tap();
        Assert.Equal(Rombo(2), Pos("Player(Clone)"));
        Wait(1);
        Assert.Equal(1, Get<SpriteRenderer>("Line(Clone)").color.a, 3);
        Assert.Contains("sound: daodaAudio", Log);
        // bg is read after the first flight; the second flight must move Bg1 by 0.3 times the
        // third platform's y, while the camera follows to that y.
        float bg = Pos("Bg1").y;
        Tap();
        Assert.Equal(Rombo(3), Pos("Player(Clone)"));
        Assert.Equal(Rombo(3).y, Pos("MainCamera").y, 3);
        Assert.Equal(bg + 0.3f * Rombo(3).y, Pos("Bg1").y, 3);
        Wait(1);
        Assert.False(Active("EnemyRotate"));
        Assert.True(Active("EnemyHorizontal"));
    }

    [Fact]
    public void TheRingCirclesTheRowWrapsAndAHitEndsTheRun()
    {
        Open();
        StartRun();
        Transform ring = Find("EnemyRotate").transform.GetChild(0);
        Vector3 before = ring.position;
        Transform item = Find("EnemyHorizontal").transform.GetChild(0);
        float x = item.position.x;
        Wait(0.5f);
        Assert.NotEqual(before, ring.position);
        // After half a second the ring has moved, yet it stays 1.2 from the third platform to
        // three decimals.
        Assert.Equal(1.2f, Vector3.Distance(ring.position, Rombo(3)), 3);
        Assert.True(item.position.x > x);
        // After 20 seconds every row piece, including the row's own transform, which
        // GetComponentsInChildren returns first, must lie between x = -6.1 and 3.1, although the
        // first item was moving right.
        Wait(20);
        foreach (Transform t in Find("EnemyHorizontal").transform.GetComponentsInChildren<Transform>())
        {
            Assert.InRange(t.position.x, -6.1f, 3.1f);
        }
        Click("ReplayButton");
        Wait(2);
        FlyIntoRing();
        Assert.True(Game.player == null);
        Assert.True(Active("GameOver"));
        Assert.Contains("sound: enterEnemyAudio", Log);
    }

    [Fact]
    public void TouchingAStarCountsItAndTheStarRemovesItself()
    {
        Open();
        StartRun();
        Assert.Equal(3, Count("Star"));
        // The star counts as soon as it is touched, but the Star object is only gone one second
        // later.
        Tap(0.3f);
        Assert.Equal(1, Game.starNumber);
        Assert.Contains("sound: starAudio", Log);
        Wait(1);
        Assert.Equal(2, Count("Star"));
    }

    [Fact]
    public void FlyingOffTheEndWinsShowsTheStarsAndSavesThem()
    {
        Open();
        WinLevel1();
        Assert.True(Active("Vectory"));
        Assert.Equal(3, Count("ShowStar(Clone)"));
        Assert.True(Game.is_complete);
        // The save now holds 3 for level 1, matching the three ShowStar clones.
        Assert.Equal("{\"level\":[3]}", File.ReadAllText(SavePath));
    }

    [Fact]
    public void BackOnTheMapTheStarsPlayAndTheNextLevelOpens()
    {
        Open();
        WinLevel1();
        Click("VectoryMenuButton");
        Wait(5);
        Assert.True(Active("Map"));
        // GetComponentsInChildren skips inactive children, so the three MenuStar components must
        // sit on active objects under button 1.
        Assert.Equal(3, Find("LevelButton1").transform.GetComponentsInChildren<MenuStar>().Length);
        Assert.Equal(Pos("LevelButton2"), Pos("MenuPlayer"));
        Assert.Equal(2, Game.nowLevel);
        Assert.Equal("3@9", Get<Text>("TakeStarText").text);
        Assert.True(Click("LevelButton2"));
    }

    [Fact]
    public void GameOverRevivesOnThePlatformLastLeft()
    {
        Open();
        StartRun();
        FlyIntoRing();
        Wait(2);
        Assert.True(Active("ReviveLocked"));
        Assert.Equal("0~10", Get<Text>("ReviveTimeText").text);
        Wait(10);
        Assert.Equal("0~00", Get<Text>("ReviveTimeText").text);
        // With no ad loaded, the revive click still returns true but only shows ZhunbeiBg and
        // leaves GameOver open.
        Assert.True(Click("ReviveButton"));
        Assert.True(Active("ZhunbeiBg"));
        Assert.True(Active("GameOver"));
        // Once the ad is marked loaded, the same button revives the player on the second platform,
        // the one last left, and clears Game.canFuhuo.
        Ads.Advertisement.isLoaded = true;
        Assert.True(Click("ReviveButton"));
        Wait(0.1f);
        Assert.False(Active("GameOver"));
        Assert.Equal(Rombo(2), Pos("Player(Clone)"));
        Assert.False(Game.canFuhuo);
        Tap(0.5f);
        Assert.Equal(Rombo(3), Pos("Player(Clone)"));
    }

    [Fact]
    public void PauseContinuesGoesBackToTheMapOrReplays()
    {
        Open();
        StartRun();
        Click("PauseButton");
        Wait(2);
        Assert.InRange(Pos("PausedTitle").y, 1290, 1310);
        Transform play = Find("ContinueButton").transform;
        Click("ContinueButton");
        Wait(2);
        Assert.False(Active("GamePaused"));
        // The continue button's rotation is captured after the panel closes; Quaternion has no
        // Equals override in the stub, so the rotation must still match field for field 0.3
        // seconds later.
        Quaternion hidden = play.rotation;
        Wait(0.3f);
        Assert.Equal(hidden, play.rotation);
        Tap();
        Click("PauseButton");
        Wait(2);
        Click("PausedReplayButton");
        Wait(2);
        Assert.False(Active("GamePaused"));
        Assert.Equal(Rombo(1), Pos("Player(Clone)"));
        Click("PauseButton");
        Wait(2);
        Click("PausedMenuButton");
        Wait(2);
        Assert.True(Active("Map"));
        Assert.False(Active("GameUI"));
        Assert.False(Active("Level1(Clone)"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void TheReplayButtonRestartsTheLevel()
    {
        Open();
        StartRun();
        Tap();
        Assert.Equal(1, Game.starNumber);
        Click("ReplayButton");
        Wait(2);
        Assert.Equal(Rombo(1), Pos("Player(Clone)"));
        Assert.Equal(0, Game.starNumber);
        // Exactly one Level1 clone and all three stars after the replay show that the old level
        // was replaced rather than added to.
        Assert.Equal(1, Count("Level1(Clone)"));
        Assert.Equal(3, Count("Star"));
    }

    [Fact]
    public void TheSoundToggleMutesMusicAndEffects()
    {
        Open();
        StartRun();
        Click("SoundToggle");
        Assert.False(Game.isSound);
        Assert.False(Get<AudioSource>("bgm").isPlaying);
        string before = Log;
        Tap();
        // Only log text written after the toggle is searched, so sounds from earlier in the run do
        // not count.
        Assert.DoesNotContain("sound:", Log.Substring(before.Length));
        Click("SoundToggle");
        Assert.True(Get<AudioSource>("bgm").isPlaying);
        Tap();
        Assert.Contains("sound: flyAudio", Log.Substring(before.Length));
    }

    [Fact]
    public void TheBackButtonReturnsToTheStartScreen()
    {
        Open();
        Click("BackButton");
        Wait(0.1f);
        Assert.True(Active("StartCanvas"));
        Assert.False(Active("Map"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void ProgressIsKeptForTheNextStartOfTheProgram()
    {
        Open();
        WinLevel1();
        // Restart must bring back the progress that WinLevel1 saved: star text 3@9, current level
        // 2 and the marker on button 2.
        Restart();
        Assert.Equal("3@9", Get<Text>("TakeStarText").text);
        Assert.Equal(2, Game.nowLevel);
        Assert.Equal(Pos("LevelButton2"), Pos("MenuPlayer"));
    }

    [Fact]
    public void EffectsPlayAndRemoveThemselves()
    {
        Open();
        StartRun(choice: "FreeShieldButton");
        Tap(0.4f);
        Assert.True(Active("Emiterexplo(Clone)") || Active("EmiterAni(Clone)"));
        Wait(1);
        Tap(0.2f);
        Assert.True(Game.player != null);
        // Right after the second shielded tap the player survives, ShanRed is visible and the
        // camera is off x = 0; a second later all three are back at rest.
        Assert.True(Get<Image>("ShanRed").color.a > 0);
        Assert.NotEqual(0, Pos("MainCamera").x);
        Assert.True(Active("DisParticle(Clone)"));
        Wait(1);
        Assert.Equal(0, Pos("MainCamera").x);
        Assert.Equal(0, Get<Image>("ShanRed").color.a, 3);
        Assert.False(Active("DisParticle(Clone)"));
        Assert.False(Active("Emiterexplo(Clone)") || Active("EmiterAni(Clone)"));
        Assert.False(Active("Guodu"));
    }

    [Fact]
    public void LearnGrazioDrawsACircleOfTheRadiusAndColourAroundTheTransform()
    {
        Open(toMap: false);
        Transform t = Find("UIPlayer").transform;
        Gizmos.lines.Clear();
        new LearnGrazio(2, Color.red, t).Circle();
        // Radius 2 and red are read back from the recorded gizmo lines: there are 63 of them, each
        // starts 2 from the transform, and the first and last start at the same point.
        Assert.Equal(63, Gizmos.lines.Count);
        foreach (var line in Gizmos.lines)
        {
            Assert.Equal(2, Vector3.Distance(line.from, t.position), 3);
            Assert.Equal(Color.red, line.color);
        }
        Assert.Equal(Gizmos.lines[0].from, Gizmos.lines[62].from);
        // Only m00 is compared, to check that the gizmo matrix is left at identity after drawing.
        Assert.Equal(Matrix4x4.identity.m00, Gizmos.matrix.m00);
    }

    [Fact]
    public void TheUiLevelButtonIsLockedUntilSetStateThenOpensTheShieldOffer()
    {
        Open();
        Assert.False(Active("BtnLevelText"));
        Assert.False(Click("BtnLevelButton"));
        // Before SetState(true) the level text is hidden and clicks are refused; after it the text
        // reads 1 and the click opens the shield offer for level 1.
        Get<BtnLevel>("BtnLevel").SetState(true);
        Assert.Equal("1", Get<Text>("BtnLevelText").text);
        Assert.True(Click("BtnLevelButton"));
        Assert.True(Active("IsHudun"));
        Assert.Equal(1, Game.levelNum);
    }
}
