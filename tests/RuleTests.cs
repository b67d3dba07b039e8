/*
 * Runs the game's rules end to end through the Play helpers: each test starts from a fresh data
 * folder, optionally seeded with save JSON, then clicks objects by name and advances game time. It
 * then checks scene objects, the player, the menu stars and the save file. The waits between
 * clicks let fades and flights finish, so their lengths and order matter.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Puts an enemy of the level on the flying player, so the next frame's contact is a hit.
    /// </summary>
    static void HitBy(string enemy)
    {
        // The enemy's first child is moved, not the enemy itself, and the short wait lets the
        // engine process the contact before the caller asserts.
        Find(enemy).transform.GetChild(0).position = Game.player.transform.position;
        Wait(0.02f);
    }

    [Fact]
    public void AShieldAbsorbsOneHitOnly()
    {
        Open();
        StartRun(choice: "FreeShieldButton");
        FlyIntoRing();
        Assert.True(Game.player != null);
        // The free shield absorbed the ring hit: the player survives and both the flag and the
        // Hudun object are gone.
        Assert.False(Game.player.isHudun);
        Assert.False(Active("Hudun"));
        // Replay starts a new run without the shield, so the later enemy hit removes the player.
        Click("ReplayButton");
        Wait(2);
        Tap();
        Click("ClickImage");
        Wait(0.1f);
        HitBy("EnemyRotate");
        Assert.True(Game.player == null);
    }

    [Fact]
    public void AHitAtAStarPlatformKnocksBackAndAWorseWinKeepsTheBestStars()
    {
        Open("{\"level\":[3]}");
        StartRun();
        Tap();
        Tap();
        // Clicking and waiting 0.1 s puts the player in flight, which HitBy needs.
        Click("ClickImage");
        Wait(0.1f);
        HitBy("EnemyHorizontal");
        Wait(4);
        Assert.True(Game.player != null);
        // The knockback lands on the third platform, and the fourth platform's star has already
        // been taken.
        Assert.Equal(Rombo(3), Pos("Player(Clone)"));
        Assert.False(Get<Rombo>("Rombo4").hasStar);
        Assert.Equal(1, Count("Star"));
        Tap();
        Tap();
        Tap();
        Wait(4);
        Assert.Equal(2, Count("ShowStar(Clone)"));
        // After a two-star win, the saved three stars stay unchanged.
        Assert.Equal("{\"level\":[3]}", File.ReadAllText(SavePath));
        Click("VectoryMenuButton");
        Wait(5);
        Assert.Equal(3, Count("InitStar(Clone)"));
        Assert.Equal(0, Count("MenuStar(Clone)"));
        Assert.Equal(2, Game.nowLevel);
    }

    [Fact]
    public void ReviveOnlyOncePerRun()
    {
        Open();
        Ads.Advertisement.isLoaded = true;
        StartRun();
        FlyIntoRing();
        Wait(2);
        // Before the first revive, neither the lock nor the timer shows.
        Assert.False(Active("ReviveLocked"));
        Assert.False(Active("ReviveTime"));
        Click("ReviveButton");
        Wait(0.1f);
        Click("ClickImage");
        Wait(0.1f);
        HitBy("EnemyRotate");
        Wait(2);
        Assert.True(Active("ReviveLocked"));
        Assert.False(Active("ReviveTime"));
        Assert.False(Click("ReviveButton"));
    }

    [Fact]
    public void TheAdShieldNeedsALoadedAd()
    {
        Open();
        Click("LevelButton1");
        Wait(10.1f);
        Assert.True(Click("AdShieldButton"));
        Assert.True(Active("ZhunbeiBg"));
        Assert.True(Active("IsHudun"));
        Wait(1.2f);
        Assert.False(Active("ZhunbeiBg"));
        // With an ad now loaded, reopening the offer shows no HudunTime.
        Ads.Advertisement.isLoaded = true;
        Click("LevelButton1");
        Assert.False(Active("HudunTime"));
        Assert.True(Click("AdShieldButton"));
        Wait(2);
        Assert.True(Game.player.isHudun);
    }

    [Fact]
    public void TheFinishBannerShowsOnceEveryLevelIsCleared()
    {
        Open("{\"level\":[3,3]}");
        // The finish banner starts at zero scale.
        Assert.Equal(Vector3.zero, Find("GameEnd").transform.localScale);
        WinLevel3();
        Click("VectoryMenuButton");
        Wait(5);
        Assert.Equal(Pos("LevelButtonEnd"), Pos("MenuPlayer"));
        Assert.Equal(Vector3.one, Find("GameEnd").transform.localScale);
        Assert.Equal(1, Get<SpriteRenderer>("GameEnd").color.a, 3);
        // The banner and star total come back from the save file after a restart.
        Restart();
        Assert.Equal("9@9", Get<Text>("TakeStarText").text);
        Assert.Equal(Vector3.one, Find("GameEnd").transform.localScale);
    }

    static void WinLevel3()
    {
        StartRun("LevelButton3");
        for (int i = 0; i < 5; i++)
        {
            Tap();
        }
        Wait(4);
    }
}
