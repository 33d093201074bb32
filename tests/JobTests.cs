using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's state is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    readonly StringWriter console = new();

    public JobTests()
    {
        Console.SetOut(console);
        Time.timeScale = 1f;
        Engine.quit = false;
        Program.Build();
        Engine.Load("Level");
    }

    static GameObject[] Named(string name) => Engine.objects.Where(o => o.name == name).ToArray();
    static string Text(string name) => Named(name)[0].GetComponent<TMP_Text>().text;
    static Transform Ship => Object.FindObjectOfType<SpaceShipController>().transform;
    static GameObject Drop(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y, 0), prefab.transform.rotation);
    static GameObject Asteroid => Object.FindObjectOfType<SpawnManager>().astreoidPrefabs[0];
    static string Waves() => Text("Wave Text") + " " + Text("Wave Time Text");
    static GameObject[] Clones(string name) => Named(name + "(Clone)");
    /// <summary>
    /// Everything spawned here falls, so the highest copy is the most recently spawned one.
    /// </summary>
    static Transform Newest(string name) => Clones(name).Select(o => o.transform).MaxBy(t => t.position.y);

    // Keeps the long runs free of random hits on the ship.
    static void ShipAway() => Ship.position = new(20, -4, 0);

    [Fact]
    public void J1_PlayLoadsTheLevelAndRestoresTime()
    {
        Engine.Load("Main Menu");
        Time.timeScale = 0f;
        // The zero time scale set first shows that PlayGame itself restores it.
        Program.Run("PlayGame");
        Assert.Single(Named("Space Ship"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J2_ExitEndsTheProgram()
    {
        Engine.Load("Main Menu");
        Assert.True(Program.Run("ExitGame"));
        Assert.Contains("Game closed.", console.ToString());
    }

    [Fact]
    public void J3_MainMenuLeavesTheGameOverScreen()
    {
        Program.Run("1");
        Object.FindObjectOfType<SpaceShipController>().GameOver();
        Program.Run("MainMenu");
        Assert.Single(Named("Main Menu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J4_ShipSteersAtItsSpeed()
    {
        Program.Run("60 left");
        // Sixty frames make one second, so ending at -5 from x 0 means five units a second.
        Assert.Equal(-5f, Ship.position.x, 3);
    }

    [Fact]
    public void J5_EachPressShootsOneProjectileThatFliesUpUntilSeven()
    {
        Program.Run("10 space");
        Program.Run("55 space");
        // Two "Shoot" lines split the output into three pieces, one press per Run line.
        Assert.Equal(3, console.ToString().Split("Shoot").Length);
        Program.Run("13");
        Assert.Empty(Clones("Projectile"));
    }

    [Fact]
    public void J6_ProjectileRemovesAnAsteroidAndFliesOn()
    {
        // With fallSpeed 0 the asteroid waits three units above the ship for the projectile.
        Drop(Asteroid, 0, -1).GetComponent<Asteroid>().fallSpeed = 0;
        Program.Run("40 space");
        Assert.Empty(Clones("Asteroid"));
        Assert.Single(Clones("Projectile"));
        Assert.Contains("Çarpışma gerçekleşti", console.ToString());
    }

    [Fact]
    public void J7_AsteroidsFallEveryThreeSecondsAndLeaveBelowMinusSix()
    {
        ShipAway();
        // 180 frames are exactly three seconds, and no asteroid is in yet.
        Program.Run("180");
        Assert.Empty(Clones("Asteroid"));
        Program.Run("61");
        Assert.InRange(Newest("Asteroid").position.x, -8f, 8f);
        Assert.Equal(0.5f, Newest("Asteroid").position.y, 3);
        // After 120 more frames the first asteroid has fallen out and only the fresh one remains.
        Program.Run("120");
        Assert.Equal(5.5f, Clones("Asteroid").Single().transform.position.y);
    }

    [Fact]
    public void J8_WavesCountUpAndMakeAsteroidsFallFaster()
    {
        ShipAway();
        Program.Run("61");
        Assert.Equal("1 19", Waves());
        // The total is now 1201 frames, just past twenty seconds, so the second wave has begun.
        Program.Run("1140");
        Assert.Equal("2 20", Waves());
        Program.Run("121");
        Assert.Equal(5.4f, Newest("Asteroid").position.y, 3);
        Assert.Equal(-6f, Newest("Asteroid").GetComponent<Rigidbody2D>().velocity.y);
        // At 2582 frames, about 43 seconds, the game is in its third wave.
        Program.Run("1260");
        Assert.Equal(-7.5f, Newest("Asteroid").GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void J9_HeartsFallEveryTwentyFiveSeconds()
    {
        ShipAway();
        // 1500 frames are exactly twenty-five seconds.
        Program.Run("1500");
        Assert.Empty(Clones("Heart"));
        Program.Run("61");
        Assert.InRange(Newest("Heart").position.x, -8f, 8f);
        Assert.Equal(1.5f, Newest("Heart").position.y, 3);
        Program.Run("120");
        Assert.Empty(Clones("Heart"));
    }

    [Fact]
    public void J10_ShipPicksUpAHeart()
    {
        // Dropping the heart on the ship's position makes the two overlap on the next step.
        Drop(Object.FindObjectOfType<HeartManager>().heartObject, 0, -4);
        Program.Run("1");
        Assert.Equal("4", Text("Heart Text"));
        Assert.Empty(Clones("Heart"));
    }

    [Fact]
    public void J11_AsteroidsTakeHeartsAndTheLastEndsTheGame()
    {
        // One frame first, so every Start has run and the texts are set before the loop checks
        // them.
        Program.Run("1");
        for (int hearts = 2; hearts >= 0; hearts--)
        {
            Assert.False(Named("Game Over UI")[0].activeSelf);
            Drop(Asteroid, 0, -4);
            Program.Run("1");
            Assert.Equal(hearts.ToString(), Text("Heart Text"));
            Assert.Empty(Clones("Asteroid"));
        }
        Assert.Empty(Named("Space Ship"));
        Assert.Contains("Game Over", console.ToString());
        Assert.True(Named("Game Over UI")[0].activeSelf);
        // After the game is over, thirty seconds' worth of frames spawn nothing and leave the wave
        // display unchanged.
        Program.Run("1800");
        Assert.Empty(Clones("Asteroid"));
        Assert.Equal("1 20", Waves());
    }

    [Fact]
    public void J12_BackgroundScrollsAndJumpsBack()
    {
        var background = Named("Background")[0].transform;
        Program.Run("60");
        Assert.Equal(-1f, background.position.y, 3);
        background.position = new(0, -9.99f, 0);
        // Starting from -9.99, one frame at one unit a second takes the background to about
        // -10.007, so it jumps back to 10.
        Program.Run("1");
        Assert.Equal(10f, background.position.y);
    }
}
