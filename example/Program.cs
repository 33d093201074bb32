// Plays the engine's part: lays out the two scenes as the editor would have and runs frames.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // Build must fill Engine.scenes first, because Load runs the scene's builder by name.
        Build();
        Engine.Load("Main Menu");
        // The seed "0" makes the first Run step zero frames, so the starting layout prints before
        // any input is read. The loop ends when input runs out (ReadLine gives null) or a Run
        // reports that the game quit.
        for (string line = "0"; line != null && !Run(line); line = Console.ReadLine())
        {
            Show();
        }
    }

    public static void Build()
    {
        Engine.scenes["Main Menu"] = () => new GameObject("Main Menu").AddComponent<Buttons>();
        Engine.scenes["Level"] = Level;
    }

    static void Level()
    {
        var ship = new GameObject("Space Ship");
        ship.transform.position = new(0, -4, 0);
        ship.AddComponent<Collider2D>();
        var controller = ship.AddComponent<SpaceShipController>();
        controller.projectilePrefab = Prefab<Projectile>("Projectile", "Untagged");
        // The fire point is the ship's own transform, so anything placed at it starts where the
        // ship is.
        controller.firePoint = ship.transform;
        controller.heartText = Text("Heart Text");
        controller.audioSource = ship.AddComponent<AudioSource>();
        controller.shootSound = new() { name = "Shoot" };
        controller.gameOverSound = new() { name = "Game Over" };
        controller.gameOverUI = new GameObject("Game Over UI");
        controller.gameOverUI.AddComponent<Buttons>();
        new GameObject("Spawn Manager").AddComponent<SpawnManager>().astreoidPrefabs = new[] { Prefab<Asteroid>("Asteroid", "Asteroid") };
        new GameObject("Heart Manager").AddComponent<HeartManager>().heartObject = Prefab<Heart>("Heart", "Heart");
        var game = new GameObject("Game Manager").AddComponent<GameManager>();
        game.waveNumberText = Text("Wave Text");
        game.waveTimeNumberText = Text("Wave Time Text");
        new GameObject("Background").AddComponent<BackGroundLooper>();
    }

    /// <summary>
    /// The true flag keeps this template out of Engine.objects, so it never updates or collides.
    /// Only its Instantiate copies, named with "(Clone)", take part, each with T, a body and a
    /// collider.
    /// </summary>
    static GameObject Prefab<T>(string name, string tag) where T : Component, new()
    {
        var prefab = new GameObject(name, true) { tag = tag };
        prefab.AddComponent<T>();
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<Collider2D>();
        return prefab;
    }

    static TMP_Text Text(string name) => new GameObject(name).AddComponent<TMP_Text>();

    // A typed line: clicks, then frames with the keys held. True once the game quits.
    public static bool Run(string line)
    {
        // Numbers set the frame count, and the last one wins. Button names call that public
        // Buttons method by reflection before any frame runs. For example, "30 left space" steps
        // 30 frames with left held throughout and space pressed only in the first.
        string[] words = line.Split();
        int frames = 1;
        foreach (string word in words)
        {
            if (int.TryParse(word, out int count))
            {
                frames = count;
            }
            else if (word is "PlayGame" or "MainMenu" or "ExitGame" && Object.FindObjectOfType<Buttons>() is Buttons buttons)
            {
                typeof(Buttons).GetMethod(word).Invoke(buttons, null);
            }
        }
        Input.left = words.Contains("left");
        Input.right = words.Contains("right");
        for (int i = 0; i < frames; i++)
        {
            // Space counts only in the line's first frame, so one line makes at most one
            // GetKeyDown press.
            Input.spaceDown = i == 0 && words.Contains("space");
            Engine.Step();
            if (Engine.quit)
            {
                return true;
            }
        }
        return false;
    }

    static void Show()
    {
        // Each active object prints with its position to two decimals and any TMP_Text text, then
        // a blank line.
        foreach (var obj in Engine.objects.Where(o => o.activeSelf))
        {
            Vector3 p = obj.transform.position;
            Console.WriteLine($"{obj.name} ({p.x:0.00}, {p.y:0.00}) {obj.GetComponent<TMP_Text>()?.text}");
        }
        Console.WriteLine();
    }
}
