/*
 * Plays the game as the host does: the constructor resets Input and loads the menu, play() presses
 * play and runs a frame, and helpers hold axes or the mouse for counted 0.02 s frames. Asserts
 * read terrain heights, positions, enabled flags and the hotbar text of Scenes.screen(); timings
 * are frame counts, so 50 frames are one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene is shared static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scenes that example/ builds: the menu, then play, then input as a player gives it and
/// frames of 0.02 s, reading the result from the scene and from what the screen shows.
/// </summary>
public class GameTests
{

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one; Engine's clock is
    /// never reset, so the tests count frames rather than read Time.time.
    /// </summary>
    public GameTests()
    {
        Input.axes.Clear();
        Input.mouseButtons[0] = false;
        Input.mousePosition = Vector3.zero;
        Scenes.register();
        SceneManager.LoadScene("menu");
    }

    static void play()
    {
        GameObject.Find("Menu").GetComponent<Start>().play();
        run(1);
    }

    static void run(int frames)
    {
        for (int f = 0; f < frames; f++) Engine.RunFrame(0.02f);
    }

    /// <summary>Holds an axis for some frames, then lets it go for one.</summary>
    static void push(string axis, float value, int frames = 1)
    {
        Input.axes[axis] = value;
        run(frames);
        Input.axes[axis] = 0;
        // Letting go for a frame lets the next push count again; a push held for 5 frames still
        // moves one slot.
        run(1);
    }

    /// <summary>P1 holds the mouse button over a ground point for some frames.</summary>
    static void dig(float x, float z, int frames)
    {
        Input.mousePosition = new Vector3(x, z, 0);
        Input.mouseButtons[0] = true;
        run(frames);
    }

    /// <summary>P2 walks with a left-stick axis for some frames, then aims with a right-stick axis and mines for 102.</summary>
    static void joyDig(string walk, int frames, string aim)
    {
        Input.axes[walk] = 1;
        run(frames);
        Input.axes[walk] = 0;
        Input.axes[aim] = 1;
        Input.axes["MineJoy"] = -1;
        // 102 frames are 2.04 s, just past the two seconds one dig takes in the P1 test, where 99
        // frames dig nothing.
        run(102);
    }

    static GameObject find(string name) => GameObject.Find(name);

    static Vector3 at(string name) => find(name).transform.position;

    /// <summary>The hotbar part of the screen line for P1 or P2, such as "[Pick 30] [-] [-] slot 1".</summary>
    static string hotbar(string player) => Scenes.screen().Split(" | ")[player == "P1" ? 1 : 2].Split(") ")[2];

    /// <summary>
    /// GetHeights takes the column first, so the arguments are swapped to read heights[row,
    /// column].
    /// </summary>
    static float height(int row, int column) =>
        find("Terrain").GetComponent<Terrain>().terrainData.GetHeights(column, row, 1, 1)[0, 0];

    /// <summary>Moves the first powerup of that name onto a ground point.</summary>
    static void put(string name, float x, float z) => find(name).transform.position = new Vector3(x, 52.42f, z);

    [Fact]
    public void menuPlayLoadsIngameAndQuitRaisesQuitting()
    {
        bool quit = false;
        System.Action quitting = () => quit = true;
        Application.quitting += quitting;
        find("Menu").GetComponent<Start>().quit();
        Application.quitting -= quitting;
        Assert.True(quit);

        play();
        Assert.Null(find("Menu"));
        Assert.NotNull(find("P1"));
        Assert.NotNull(find("P2"));
        Assert.NotNull(find("Terrain"));
    }

    [Fact]
    public void terrainResetRaisesAllButTheStartStripAndSpawnsPowerups()
    {
        play();
        var heights = find("Terrain").GetComponent<Terrain>().terrainData.GetHeights(0, 0, 513, 513);
        for (int row = 0; row < 513; row++)
            for (int column = 0; column < 513; column++)
                Assert.Equal(row < 30 ? 0.26f : 0.29f, heights[row, column]);
        Assert.InRange(find("Terrain").transform.childCount, 300, 699);
    }

    [Fact]
    public void p1FacesTheMouseAndWalksWithTheKeyboard()
    {
        play();
        Input.mousePosition = new Vector3(40, 5, 0);
        run(1);
        // The mouse point (40, 5) is due −x of P1 at (50, 5): Atan2(−10, 0) / 2 = −π/4, and
        // sin(−π/4) ≈ −0.7071.
        Assert.Equal(-0.7071f, find("P1Mesh").transform.rotation.y, 3);

        Input.axes["VerticalKeyboard"] = 1;
        run(10);
        // Ten frames take z from 5 to 8, 0.3 per frame.
        Assert.Equal(8f, at("P1").z, 3);
        Assert.True(find("P1Mesh").GetComponent<Animator>().GetFloat("Forward") > 0.2f);
    }

    [Fact]
    public void p2WalksOutsideTheDeadzoneAndKeepsItsFacing()
    {
        play();
        Input.axes["HorizontalLeftJoy"] = 0.05f;
        run(5);
        Assert.Equal(150f, at("P2").x, 3);
        Input.axes["HorizontalLeftJoy"] = 0.5f;
        run(2);
        Assert.Equal(150.3f, at("P2").x, 3);

        Input.axes["HorizontalRightJoy"] = 1;
        run(1);
        Input.axes["HorizontalRightJoy"] = 0;
        run(1);
        // Facing +x gives Atan2(1, 0) / 2 = π/4 and y = sin(π/4) ≈ 0.7071, kept after the stick is
        // let go.
        Assert.Equal(0.7071f, find("P2Mesh").transform.rotation.y, 3);
    }

    [Fact]
    public void p1DigsThePatchUnderTheMouseAfterTwoSeconds()
    {
        play();
        dig(50, 14, 99);
        // At 99 frames (1.98 s) nothing is dug and the pick still has 30 uses; three frames more
        // pass two seconds.
        Assert.Equal(0.29f, height(35, 128));
        Assert.StartsWith("[Pick 30]", hotbar("P1"));

        run(3);
        // The lowered patch is ten by ten, rows 30 to 39 and columns 123 to 132; row 40 and column
        // 133 stay at 0.29.
        Assert.Equal(0.26f, height(30, 123));
        Assert.Equal(0.26f, height(39, 132));
        Assert.Equal(0.29f, height(40, 128));
        Assert.Equal(0.29f, height(35, 133));
        Assert.StartsWith("[Pick 29]", hotbar("P1"));
    }

    [Fact]
    public void p2DigsWhereTheRightStickAims()
    {
        play();
        joyDig("VerticalLeftJoy", 18, "VerticalRightJoy");
        Assert.Equal(0.26f, height(34, 384));
        Assert.StartsWith("[Pick 29]", hotbar("P2"));
    }

    [Fact]
    public void hotbarMovesOneSlotPerPushAndEquipsTheTool()
    {
        play();
        put("DrillPickup(Clone)", 50.5f, 5);
        run(1);
        var miner = find("P1Mesh").GetComponent<PCMiner>();

        push("KeySelector", 1, 5);
        Assert.EndsWith("slot 2", hotbar("P1"));
        Assert.Equal(0.8f, miner.getMineSpeed());
        push("KeySelector", 1);
        // This push finds slot 3 already selected and stays there: the selection does not wrap,
        // and two pushes back reach slot 1.
        push("KeySelector", 1);
        Assert.EndsWith("slot 3", hotbar("P1"));
        push("KeySelector", -1);
        push("KeySelector", -1);
        Assert.EndsWith("slot 1", hotbar("P1"));
        Assert.Equal(2f, miner.getMineSpeed());
    }

    [Fact]
    public void aToolOnItsLastUseIsRemovedAfterItsDig()
    {
        play();
        var inventory = find("P1").GetComponent<Inventory>();
        ((Tool)inventory.getSelected()).setDurability(1);
        dig(50, 14, 102);
        Assert.Equal(0.26f, height(35, 128));
        Assert.Null(inventory.getSelected());
        Assert.Equal("transparent", find("P1Item1").GetComponent<Image>().material.name);
        Assert.StartsWith("[-] [-] [-]", hotbar("P1"));
    }

    [Fact]
    public void pickupsFillTheFirstEmptySlotAndGoEvenWhenTheHotbarIsFull()
    {
        play();
        int powerups = find("Terrain").transform.childCount;
        put("DrillPickup(Clone)", 50.5f, 5);
        run(1);
        Assert.Equal("[Pick 30] [Drill 35] [-] slot 1", hotbar("P1"));
        Assert.Equal(powerups - 1, find("Terrain").transform.childCount);

        put("PickPickup(Clone)", 50.5f, 5);
        run(1);
        // The hotbar is full now, yet this drill is taken too: the count falls by three in all
        // while the hotbar keeps three tools.
        put("DrillPickup(Clone)", 50.5f, 5);
        run(1);
        Assert.Equal("[Pick 30] [Drill 35] [Pick 30] slot 1", hotbar("P1"));
        Assert.Equal(powerups - 3, find("Terrain").transform.childCount);
    }

    [Fact]
    public void pickSpawnerRefillsTwoSecondsAfterThePickIsTaken()
    {
        play();
        var spawner = find("PickSpawner").transform;
        Assert.Equal(1, spawner.childCount);

        Input.axes["HorizontalKeyboard"] = 1;
        // At 0.3 per frame the 50 units from x 50 to the spawner at x 100 take about 167 frames,
        // so 175 reach it.
        run(175);
        Input.axes["HorizontalKeyboard"] = 0;
        Assert.Equal("[Pick 30] [Pick 30] [-] slot 1", hotbar("P1"));
        Assert.Equal(0, spawner.childCount);
        run(80);
        Assert.Equal(0, spawner.childCount);
        // None 80 frames on, one after 95: the refill comes two seconds after the pick was taken,
        // shortly before the walk ended.
        run(15);
        Assert.Equal(1, spawner.childCount);
    }

    [Fact]
    public void landMineKillsP1WhoRespawnsAfterThreeAndAHalfSeconds()
    {
        play();
        int powerups = find("Terrain").transform.childCount;
        put("LandMine(Clone)", 50, 8);
        Input.axes["VerticalKeyboard"] = 1;
        // P1 reaches z 7.1, within 1 of the mine, in the 7th frame's Update, and the 8th frame's
        // physics step sets it off.
        run(8);
        Input.axes["VerticalKeyboard"] = 0;
        Assert.NotNull(find("Explosion(Clone)"));
        Assert.Equal(powerups - 1, find("Terrain").transform.childCount);
        Assert.StartsWith("[-] [-] [-]", hotbar("P1"));
        Assert.False(find("P1Mesh").GetComponent<PCControl>().enabled);

        run(151);
        Assert.Null(find("Explosion(Clone)"));
        Assert.False(find("P1Mesh").GetComponent<PCControl>().enabled);

        // Death came on the 8th frame; 175 frames (3.5 s) later is the 183rd, inside these 25
        // frames, 184 in all.
        run(25);
        Assert.True(find("P1Mesh").GetComponent<PCControl>().enabled);
        Assert.Equal(50f, at("P1").x, 3);
        Assert.Equal(5f, at("P1").z, 3);
        Assert.Equal(Quaternion.identity, find("P1").transform.rotation);
    }

    [Fact]
    public void landMineKillsOnlyThePlayerWhoSetsItOff()
    {
        play();
        // x 150 is P2's line and only P2 walks, so P1 keeps its pick and control.
        put("LandMine(Clone)", 150, 8);
        Input.axes["VerticalLeftJoy"] = 1;
        run(8);
        Assert.False(find("P2Mesh").GetComponent<JoyControl>().enabled);
        Assert.StartsWith("[-] [-] [-]", hotbar("P2"));
        Assert.True(find("P1Mesh").GetComponent<PCControl>().enabled);
        Assert.StartsWith("[Pick 30]", hotbar("P1"));
    }

    [Fact]
    public void aPlayerOnUndugGroundIsPutBackAtSpawn()
    {
        play();
        Input.axes["VerticalKeyboard"] = 1;
        // 22 frames reach z 11.6, row round(11.6 / 200 · 512) = 30, the first undug row; P1 is
        // sent back to z 5 and stands at y 50.8.
        run(22);
        Input.axes["VerticalKeyboard"] = 0;
        run(2);
        Assert.Equal(5f, at("P1").z, 3);
        Assert.Equal(50.8f, at("P1").y, 3);
    }

    [Fact]
    public void p1AtTheGoalWinsAndStopsBothPlayers()
    {
        play();
        // P1 is put at the goal: digging the way there is the mining tests' job.
        find("P1").transform.position = new Vector3(100, 50.8f, 199);
        // z 199 lies within 1 of the goal's z 199.5, so this frame's physics step makes them
        // touch.
        run(1);
        Assert.Equal("P1 wins!", find("WinText").GetComponent<Text>().text);
        Assert.False(find("P1Mesh").GetComponent<PCControl>().enabled);
        Assert.False(find("P2Mesh").GetComponent<JoyControl>().enabled);
        Assert.False(find("P1Mesh").GetComponent<PCMiner>().enabled);
        Assert.False(find("P2Mesh").GetComponent<JoyMiner>().enabled);
    }

    [Fact]
    public void miningAtEitherEdgeClampsThePatchToTheTerrain()
    {
        play();
        dig(1, 100, 102);
        // Mouse x 1 is at the terrain's edge; the patch stops at column 0 yet reaches column 9,
        // leaving column 10.
        Assert.Equal(0.26f, height(256, 0));
        Assert.Equal(0.26f, height(260, 9));
        Assert.Equal(0.29f, height(256, 10));

        dig(199, 199, 101);
        // Near the far corner rows and columns 503 to 512 are dug and 502 is not; this second dig
        // leaves the pick 28 uses.
        Assert.Equal(0.26f, height(512, 512));
        Assert.Equal(0.26f, height(503, 503));
        Assert.Equal(0.29f, height(502, 503));
        Assert.StartsWith("[Pick 28]", hotbar("P1"));

        // P2 walks to the far x edge of the start strip and digs beyond it.
        joyDig("HorizontalLeftJoy", 160, "HorizontalRightJoy");
        Assert.StartsWith("[Pick 29]", hotbar("P2"));
    }

}
