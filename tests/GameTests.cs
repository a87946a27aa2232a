using TMPro;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void WaveOneWalksThePathAndCostsLives()
    {
        Engine.Reset();
        var nodes = new GameSpaceNode[3];
        for (int i = 2; i >= 0; i--)
        {
            nodes[i] = new GameObject().AddComponent<GameSpaceNode>();
            nodes[i].transform.position = new Vector3(i * 2, 0, 0);
            nodes[i].NextGameNode = i < 2 ? nodes[i + 1] : null;
        }
        var enemy = new GameObject { layer = 7 }.AddComponent<Enemy>();
        enemy.rb = enemy.gameObject.AddComponent<Rigidbody>();
        var manager = new GameObject().AddComponent<GameManager>();
        manager.StartNodes = new[] { nodes[0] };
        manager.EnemyToSpawn = enemy.gameObject;
        manager.PlayButton = new GameObject();
        manager.LivesText = manager.gameObject.AddComponent<TextMeshProUGUI>();
        manager.MoneyText = manager.gameObject.AddComponent<TextMeshProUGUI>();
        var ui = new GameObject().AddComponent<UIScript>();
        Engine.Load(nodes[2].gameObject, nodes[1].gameObject, nodes[0].gameObject, manager.gameObject, ui.gameObject);
        Engine.Step();

        ui.PlayWaveButton();
        for (int i = 0; i < 60 * 6; i++) Engine.Step();

        Assert.Equal(97, manager.Health);
        Assert.Equal(GameManager.GameState.Buy, GameManager.gameState);
    }
}
