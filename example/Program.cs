// Does Unity's part for the game, as its host program: builds the menu and the castle level ("SampleScene")
// in code with the stand-in of stubs/, routes the player's commands to the game's buttons and mouse, and runs the frames.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Program (no overview)
/// </summary>
public static class Program
{
    /// <summary>
    /// Set again by each scene build; every button command goes through the UIScript of the running
    /// scene.
    /// </summary>
    public static UIScript ui;
    public static GameObject shopPanel, shopButton;
    /// <summary>
    /// Buy names mapped to the tower models of the running castle, rebuilt with each castle.
    /// </summary>
    public static Dictionary<string, GameObject> models;
    /// <summary>
    /// Objects that Make puts in the scene; Engine.Load takes them, and the list starts anew for
    /// each scene.
    /// </summary>
    static List<GameObject> built;

    /// <summary>
    /// Reads commands until Application.Quit has run or input ends, printing each reply.
    /// </summary>
    public static void Main()
    {
        StartMenu();
        Console.WriteLine(Status());
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Console.WriteLine(Command(line));
    }

    public static void StartMenu()
    {
        // Ends every object and resets time before the menu's single UIScript object is built.
        Engine.Reset();
        Engine.sceneLoaded = name => { if (name == "SampleScene") BuildCastle(); };
        built = new List<GameObject>();
        ui = Make(0, 0, 0, 0).AddComponent<UIScript>();
        Engine.Load(built.ToArray());
    }

    public static void BuildCastle()
    {
        built = new List<GameObject>();
        Make(0, 10, 20, 10).AddComponent<Camera>();
        // The camera at height 20 looks down on a 40 by 40 floor box whose top is y 0, spanning x
        // and z from -10 to 30, so screen points fall on the floor.
        Make(0, 10, -0.5f, 10).AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
        GameSpaceNode next = null;
        foreach (int x in new[] { 12, 6, 0 })  // the path along z = 5, built from its end back to its start
        {
            var node = Make(0, x, 0, 5).AddComponent<GameSpaceNode>();
            node.NextGameNode = next;
            if (next != null) next.PrevGameNode = node;
            Make(3, x, 0, 5).AddComponent<BoxCollider>();
            next = node;
        }
        // Objects made with inScene false are templates: never woken, updated or found by Live
        // until Instantiate copies them into the scene.
        var enemy = Make(7, 0, 0, 0, false).AddComponent<Enemy>();
        enemy.rb = enemy.gameObject.AddComponent<Rigidbody>();
        enemy.gameObject.AddComponent<SphereCollider>();
        var manager = Make(0, 0, 0, 0).AddComponent<GameManager>();
        // After the loop, next is the node at x 0, the start of the path.
        manager.StartNodes = new[] { next };
        manager.EnemyToSpawn = enemy.gameObject;
        manager.PlayButton = Make(0, 0, 0, 0);
        manager.LivesText = Make(0, 0, 0, 0).AddComponent<TextMeshProUGUI>();
        manager.MoneyText = Make(0, 0, 0, 0).AddComponent<TextMeshProUGUI>();
        ui = Make(0, 0, 0, 0).AddComponent<UIScript>();
        shopPanel = Make(0, 0, 0, 0);
        // The panel starts hidden, so "buy" and "close" are refused until "shop" opens it.
        shopPanel.SetActive(false);
        shopButton = Make(0, 0, 0, 0);
        var flamer = Targeting<FlamerDamage>();
        // Instantiate remaps fields that point to a template's own components, so a copied flamer
        // points to its copy's TargetingTower.
        flamer.targetScript = flamer.GetComponent<TargetingTower>();
        var ghost = Make(6, 0, 0, 0, false).AddComponent<GhostTower>();
        ghost.rangeCollider = ghost.gameObject.AddComponent<SphereCollider>();
        ghost.range = 2;
        models = new Dictionary<string, GameObject>
        {
            ["basic"] = Model(Targeting<BasicTower>().gameObject, 300),
            ["flamer"] = Model(flamer.gameObject, 400),
            ["ghost"] = Model(ghost.gameObject, 250),
            ["pumpkin"] = Model(Make(6, 0, 0, 0, false).AddComponent<PumpkinPatch>().gameObject, 200),
        };
        Engine.Load(built.ToArray());
    }

    static GameObject Make(int layer, float x, float y, float z, bool inScene = true)
    {
        var g = new GameObject { layer = layer };
        g.transform.position = new Vector3(x, y, z);
        if (inScene) built.Add(g);
        return g;
    }

    static T Targeting<T>() where T : Tower
    {
        var tower = Make(6, 0, 0, 0, false).AddComponent<TargetingTower>();
        tower.gameObject.AddComponent<SphereCollider>();
        return tower.gameObject.AddComponent<T>();
    }

    static GameObject Model(GameObject tower, int cost)
    {
        var model = Make(2, 0, 0, 0, false).AddComponent<ModelTower>();
        model.rb = model.gameObject.AddComponent<Rigidbody>();
        model.Renderer = model.gameObject.AddComponent<Renderer>();
        model.Renderer.material.color = new Color(1, 1, 1, 0.5f);
        model.gameObject.AddComponent<BoxCollider>();
        model.GameTower = tower;
        // As a layer mask, ~1 sets every layer bit but layer 0's.
        model.IgnoreMe = ~1;
        // The tests see a basic tower take the money from 1000 to 700.
        model.cost = cost;
        model.GridLockAccuracy = 1;
        return model.gameObject;
    }

    public static string Status() => GameManager.Instance == null ? "menu: castle, quit"
        : $"{GameManager.Instance.LivesText.text} {GameManager.Instance.MoneyText.text} {GameManager.gameState}";

    public static string Command(string line)
    {
        // Extra spaces give no empty words; number holds only for exactly two words whose second
        // parses.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        bool castle = GameManager.Instance != null;
        float n = 0;
        bool number = w.Length == 2 && float.TryParse(w[1], out n);
        // Each case stands only where its button or panel would be shown; all else, like "play"
        // during a wave or "speed x", gets the default reply.
        switch (w.Length > 0 ? w[0] : "")
        {
            // The Step after loading runs Start on the new castle objects.
            case "castle" when !castle: ui.LoadCastleLevel(); Engine.Step(); break;
            case "quit" when !castle: ui.QuitGame(); break;
            case "shop" when castle && shopButton.activeSelf: ui.EnablePanel(shopPanel); ui.DisableButton(shopButton); break;
            case "close" when castle && shopPanel.activeSelf: ui.DisablePanel(shopPanel); ui.EnableButton(shopButton); break;
            case "buy" when castle && shopPanel.activeSelf && w.Length == 2 && models.ContainsKey(w[1]): ui.SpawnTower(models[w[1]]); break;
            case "mouse" when w.Length == 3 && float.TryParse(w[1], out float x) && float.TryParse(w[2], out float y):
                Input.mousePosition = new Vector3(x, y, 0);
                Engine.Step();
                break;
            // The button counts as pressed for one Step only, which then clears it.
            case "left" when w.Length == 1: Engine.pressedButton = 0; Engine.Step(); break;
            case "right" when w.Length == 1: Engine.pressedButton = 1; Engine.Step(); break;
            case "play" when castle && GameManager.Instance.PlayButton.activeSelf: ui.PlayWaveButton(); break;
            case "auto" when castle: ui.AutoRunBooleanSwitcher(); break;
            case "speed" when castle && number: ui.GameSpeedChanger(n); break;
            // Each Step adds timeScale/60 seconds, so "wait 1.5" runs 90 frames: 1.5 s of game
            // time at speed 1, 3 s at speed 2.
            case "wait" when number: for (int i = 0; i < n * 60; i++) Engine.Step(); break;
            default: return $"not a command or not shown here: {line}";
        }
        return Status();
    }
}
