/*
 * Plays the game through Arena.AddScenes, SceneManager.LoadScene and Arena.Play, then reads state
 * back from the shared Engine.objects list. Each frame is 0.02 s, so 50 frames make one second of
 * play. That conversion underlies the frame counts and expected numbers below.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scene is shared state: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's own scenes with typed lines, as a player does.
public class GameTests
{
    /// <summary>
    /// Searches in creation order; First throws if no object has the component.
    /// </summary>
    static T Find<T>() => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    static Player player => Find<Player>();
    static Enemy enemy => Find<Enemy>();
    static ActionGround hud => Find<ActionGround>();
    /// <summary>
    /// Counts only active bullets, so the inactive templates are excluded.
    /// </summary>
    static int Bullets => Engine.objects.Count(o => o.activeInHierarchy && o.GetComponent<Bullet>() != null);

    /// <summary>
    /// Registering the scenes again is harmless. Loading Menu clears any earlier game, and "play"
    /// clicks the menu's button into a fresh Game.
    /// </summary>
    static void Start(string difficulty = "easy")
    {
        Arena.AddScenes(difficulty);
        SceneManager.LoadScene("Menu");
        Arena.Play("play");
    }

    [Fact]
    public void MenuPlaysAFreshGameStaysOnAnUnknownSceneAndQuits()
    {
        Start();
        Arena.Play("d 20");
        Arena.Play("p");
        Arena.Play("menu");
        Arena.Play("play");
        Arena.Play("1");
        // The player walked right before pausing, so x back at -5 shows that the game was rebuilt.
        Assert.Equal(-5f, player.transform.position.x);
        Assert.Equal("299", hud.Clock.text);
        Arena.Play("p");
        Arena.Play("menu");
        // A scene not in the dictionary makes LoadScene return before clearing, so the menu stays
        // and no Player exists.
        Find<SceneLoader>().Scene = "Nowhere";
        Arena.Play("play");
        Assert.DoesNotContain(Engine.objects, o => o.GetComponent<Player>() != null);
        Arena.Play("quit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void PlayerMovesAndStopsAtTheEdges()
    {
        Start();
        Arena.Play("a 10");
        // 10 frames × 0.02 s × 5 units/s gives 1 unit, from -5 to -6; the precision allows for
        // float sums.
        Assert.Equal(-6f, player.transform.position.x, 3);
        Arena.Play("a 100");
        // Unclamped, 100 more frames would reach -16; the player stops at -8.2, and at 8.2 on the
        // right.
        Assert.Equal(-8.2f, player.transform.position.x);
        Arena.Play("d 200");
        Assert.Equal(8.2f, player.transform.position.x);
    }

    [Fact]
    public void JumpRisesAndLandsOnTheGround()
    {
        Start();
        Arena.Play("w 10");
        Assert.True(player.transform.position.y > -2);
        Arena.Play("50");
        // 50 idle frames bring the player back to its starting height of -3.4.
        Assert.Equal(-3.4f, player.transform.position.y);
    }

    [Fact]
    public void ShootingSpendsAmmoHitsTheEnemyAndMissesExpire()
    {
        Start();
        Arena.Play("x 30");
        // Holding X for 30 frames spends a single round.
        Assert.Equal(29, player.ammo);
        Arena.Play("20");
        // One hit takes 10 from the enemy's 1000.
        Assert.Equal(990, enemy.health);
        Assert.Equal(0, Bullets);
        Arena.Play("a");
        Arena.Play("x");
        // The shot after one step left misses. After 96 frames it is still live, and by 106 it is
        // gone, matching deathtime 2 s = 100 frames.
        Arena.Play("95");
        Assert.Equal(1, Bullets);
        Arena.Play("10");
        Assert.Equal(0, Bullets);
        // With no ammo, 40 frames of X create no bullet.
        player.ammo = 0;
        Arena.Play("x 40");
        Assert.Equal(0, Bullets);
    }

    [Fact]
    public void UltimateTakesTheEnemyOffAndBringsItBackAwayFromThePlayer()
    {
        Start();
        Arena.Play("c");
        // Right at the start, C leaves the enemy seeking; the HUD reads "Ult: 24" after one frame.
        Assert.Equal("seek", enemy.state);
        player.health = 10000;
        // The raised health keeps the player alive through 1250 frames, which is 25 s.
        Arena.Play("1250");
        Arena.Play("c");
        // Compared through ToString, which rounds to two decimals and hides float drift.
        Assert.Equal(new Vector3(0, -10, 0).ToString(), enemy.transform.position.ToString());
        Arena.Play("249");
        Assert.Equal(750, enemy.health);
        Assert.Equal(7.5f, enemy.transform.position.x);
        Arena.Play("d 200");
        // 200 + 1050 frames makes another 25 s.
        Arena.Play("1050");
        Arena.Play("c");
        Arena.Play("249");
        // With the player moved right, the enemy comes back on the left at -7.5 instead of 7.5.
        Assert.Equal(-7.5f, enemy.transform.position.x);
    }

    [Fact]
    public void EnemyWalksToThePlayerAndShootsIt()
    {
        Start();
        Arena.Play("50");
        // 50 frames × 0.02 s × 2 units/s moves the enemy from 5 to 3.
        Assert.Equal(3f, enemy.transform.position.x, 3);
        Arena.Play("200");
        Assert.Equal(90, player.health);
    }

    [Theory]
    [InlineData("easy", false, false)]
    [InlineData("normal", true, false)]
    [InlineData("difficult", true, true)]
    public void DifficultyChoosesTheEnemysPauses(string difficulty, bool shoots, bool ults)
    {
        Start(difficulty);
        // The enemy is kept in place, and 600 one-frame lines, 12 s, record one state each.
        enemy.MoveVelocity = 0;
        var states = new List<string>();
        for (int i = 0; i < 600; i++) {
            Arena.Play("");
            states.Add(enemy.state);
        }
        Assert.Equal(shoots, states.Contains("shoot"));
        Assert.Equal(ults, states.Contains("ult"));
        if (ults) Assert.True(states.IndexOf("ult") < states.IndexOf("shoot"));
    }

    [Fact]
    public void HudFollowsThePlayAndGivesAmmoEveryTenSeconds()
    {
        Start();
        Arena.Play("1");
        Assert.Equal(new[] { "299", "HP: 100", "HP: 1000", "Ammo: 30", "Ult: 24" },
            new[] { hud.Clock, hud.PlayerHP, hud.EnemyHP, hud.PlayerAmmo, hud.UltCooldown }.Select(t => t.text));
        // After 499 frames ammo is still 30; the 500th frame, 10 s, adds one.
        Arena.Play("498");
        Assert.Equal("Ammo: 30", hud.PlayerAmmo.text);
        Arena.Play("1");
        Assert.Equal("Ammo: 31", hud.PlayerAmmo.text);
    }

    [Fact]
    public void PauseShowsItsScreenAndStopsThePlay()
    {
        Start();
        Arena.Play("d 10");
        // No button is named "p" here, so it is held as a key for one frame.
        Arena.Play("p");
        Vector3 at = player.transform.position;
        Arena.Play("d 50");
        Assert.True(hud.PauseScreen.activeInHierarchy);
        // Fifty frames of D while paused move nothing and leave the clock unchanged.
        Assert.Equal(at, player.transform.position);
        Assert.Equal("299", hud.Clock.text);
    }

    [Fact]
    public void EndScreenTellsHowTheRoundEnded()
    {
        Start();
        enemy.MoveVelocity = 0;
        // 15001 frames is just over 300 seconds.
        Arena.Play("15001");
        Assert.Equal("You have run out of time.\n You Lose.", Find<EndGame>().Body.text);
        Start();
        Arena.Play("1");
        player.health = 10;
        // With health 10, 250 frames of enemy fire end the round by health.
        Arena.Play("250");
        Assert.Equal("You have run out of Health.\n You Lose.", Find<EndGame>().Body.text);
        Start();
        Arena.Play("1");
        enemy.health = 10;
        // With 10 health left, one hit of 10 is enough.
        Arena.Play("x 60");
        Assert.Equal("You have defeated the AI.\n You Win.", Find<EndGame>().Body.text);
        Assert.True(Find<EndGame>().gameObject.activeInHierarchy);
    }
}
