/*
 * Plays each scenario only through Program.Command, as the console player would, restarting from
 * the menu and reading results from GameManager and the live objects Engine reports. In the money
 * checks, each enemy killed adds 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each job played as the player plays it, through the example's castle scene and commands.
public class GameTests
{
    static GameManager Game => GameManager.Instance;

    static string Play(params string[] commands)
    {
        string shown = null;
        foreach (var command in commands) shown = Program.Command(command);
        return shown;
    }

    static void Castle(params string[] commands)
    {
        Program.StartMenu();
        Play("castle");
        Play(commands);
    }

    [Fact]
    public void MenuOpensTheCastleLevelAndQuits()
    {
        Program.StartMenu();
        Assert.Equal("Lives: 100 Money: 1000 Buy", Play("castle"));
        // Loads the castle again through the UI; the != null check uses Unity-style equality, so a
        // destroyed LivesText counts as null.
        Program.ui.LoadCastleLevel();
        Engine.Step();
        Assert.True(Game.LivesText != null);
        Program.StartMenu();
        Play("quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void WaveSpawnsThreeEnemiesPerWaveNumberThatWalkThePathAndCostLives()
    {
        Castle("play");
        Assert.False(Game.PlayButton.activeSelf);
        // While the wave runs the play button is hidden, so the command gets the "not ..." reply.
        Assert.StartsWith("not", Play("play"));
        // Wave 1's three enemies arrive about 12.3 s in and 0.6 s apart; wave 2's six take lives
        // from 97 to 91.
        Play("wait 12.3");
        Assert.Equal(99, Game.Health);
        Play("wait 0.6");
        Assert.Equal(98, Game.Health);
        Play("wait 0.6");
        Assert.Equal(97, Game.Health);
        Assert.Equal(GameManager.GameState.Buy, GameManager.gameState);
        Assert.True(Game.PlayButton.activeSelf);
        Play("play", "wait 16");
        Assert.Equal(91, Game.Health);
        Castle("shop", "buy flamer", "mouse 1 7", "left", "buy flamer", "mouse 1 3", "left", "play", "wait 1.1");
        Assert.Equal(GameManager.GameState.WaveSpawn, GameManager.gameState);
        Play("wait 1.5", "play", "wait 4");
        // 1000 − 2 × 400 for the flamers, plus 1 for each of the 3 + 6 enemies killed, gives 209.
        Assert.Equal((209, GameManager.GameState.Buy), (Game.Money, GameManager.gameState));
    }

    [Fact]
    public void TowerModelIsPlacedOnTheGridUnlessBlockedOrTooDear()
    {
        Castle("shop", "buy basic", "buy flamer");
        var model = Assert.Single(Engine.Live<ModelTower>());
        // (6, 5) is the path's middle node: the model loses its green and no tower is made.
        Play("mouse 6 5", "left");
        Assert.Equal(0, model.Renderer.material.color.g);
        Assert.Empty(Engine.Live<BasicTower>());
        // Snaps to (6, 7) and takes 300 of the 1000.
        Play("mouse 6.4 7.3", "left");
        var tower = Assert.Single(Engine.Live<BasicTower>());
        Assert.Equal((6f, 7f), (tower.transform.position.x, tower.transform.position.z));
        Assert.Equal(700, Game.Money);
        Play("buy basic", "right");
        Assert.Empty(Engine.Live<ModelTower>());
        // Too little money: the model loses its green and nothing is built or paid.
        Game.Money = 100;
        Play("buy basic", "mouse 2 9", "left");
        Assert.Equal(0, Assert.Single(Engine.Live<ModelTower>()).Renderer.material.color.g);
        Assert.Single(Engine.Live<BasicTower>());
        Assert.Equal(100, Game.Money);
    }

    [Fact]
    public void BasicTowerKillsEnemiesForTheirReward()
    {
        Castle("shop", "buy basic", "mouse 6 7", "left", "play", "wait 15");
        // Two of three enemies die, for 700 + 2; the third costs a life.
        Assert.Equal((99, 702), (Game.Health, Game.Money));
        Castle("play", "wait 1");
        var enemy = Engine.Live<Enemy>().First();
        enemy.TakeDamage(2);
        enemy.TakeDamage(2);
        Play("wait 1");
        Assert.Equal(1001, Game.Money);
    }

    [Fact]
    public void FlamerBurnsTheEnemiesInItsRange()
    {
        Castle("shop", "buy flamer", "mouse 6 7", "left", "play", "wait 4.5");
        Assert.Equal(new[] { 1, 1, 2 }, Engine.Live<Enemy>().Select(enemy => enemy.Health));
        Play("wait 10.5");
        Assert.Equal(100, Game.Health);
        // 1000 − 400 + 3 kills.
        Assert.Equal(603, Game.Money);
    }

    [Fact]
    public void GhostTowerSlowsEnemiesInItsRangeOnly()
    {
        Castle("shop", "buy ghost", "mouse 6 7", "left", "play", "wait 3");
        var enemy = Engine.Live<Enemy>().First();
        Assert.Equal(1, enemy.speedModifier);
        Play("wait 2");
        Assert.Equal(0.6f, enemy.speedModifier, 3);
        Play("wait 8");
        Assert.Equal(1, enemy.speedModifier, 3);
    }

    [Fact]
    public void PumpkinPatchEarnsDuringWavesOnly()
    {
        Castle("shop", "buy pumpkin", "mouse 2 9", "left", "wait 6");
        // 200 paid, nothing earned during 6 s of Buy; 3 more after 5.1 s of the wave.
        Assert.Equal(800, Game.Money);
        Play("play", "wait 5.1");
        Assert.Equal(803, Game.Money);
    }

    [Fact]
    public void AutoRunStartsEachWaveUntilSwitchedOff()
    {
        // By 14 s wave 1's three enemies have cost 3 lives and wave 2 is spawning without a play
        // command.
        Castle("auto", "wait 14");
        Assert.Equal((97, GameManager.GameState.WaveSpawn), (Game.Health, GameManager.gameState));
        Play("auto", "wait 17");
        Assert.Equal((91, GameManager.GameState.Buy), (Game.Health, GameManager.gameState));
    }

    [Fact]
    public void DoubleSpeedWalksThePathInHalfTheFrames()
    {
        // At speed 2 the first enemy arrives after about half of the 12.3 s that speed 1 takes.
        Castle("speed 2", "play", "wait 6.15");
        Assert.Equal(99, Game.Health);
    }

    [Fact]
    public void ShopButtonShowsThePanelAndCloseHidesIt()
    {
        Castle("shop");
        Assert.Equal((true, false), (Program.shopPanel.activeSelf, Program.shopButton.activeSelf));
        Assert.StartsWith("not", Play("shop"));
        Play("close");
        Assert.Equal((false, true), (Program.shopPanel.activeSelf, Program.shopButton.activeSelf));
    }
}
