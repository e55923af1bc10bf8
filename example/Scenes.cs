/*
 * Registers builders for the menu and ingame scenes. For ingame it first makes the powerup prefabs
 * outside the scene, then the terrain, material library, win text, camera, goal, pick spawner and
 * two players with their hotbar objects. Building runs no script: each gets Start on the first
 * frame the engine runs after loading. screen() and the tests find these objects by name, so a
 * name changed here must change there too.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the menu and ingame scenes on the engine stand-in, as Unity would from its scene files, and
/// registers them under their names. Art is a blank placeholder: plain Materials with a name.
/// </summary>
public static class Scenes
{

    public static void register()
    {
        // The menu scene is a single object named Menu; screen() and the host tell the menu from
        // ingame by whether that name is found.
        SceneManager.Register("menu", () => new GameObject("Menu").AddComponent<Start>());
        SceneManager.Register("ingame", buildIngame);
    }

    static GameObject place(string name, Vector3 position, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = position;
        return gameObject;
    }

    static Material material(string name)
    {
        return new Material { name = name };
    }

    static GameObject prefab<T>(string name) where T : MonoBehaviour, new()
    {
        // A prefab stays out of Engine.scene, so it gets no Start or Update and Find never returns
        // it; its Instantiate copies join the scene, named with (Clone).
        var prefab = new GameObject(name, true);
        prefab.AddComponent<T>();
        prefab.AddComponent<Collider>().isTrigger = true;
        return prefab;
    }

    static void buildIngame()
    {
        var drillPickup = prefab<DrillPickup>("DrillPickup");
        var pickPickup = prefab<PickPickup>("PickPickup");
        var landMine = prefab<LandMine>("LandMine");
        landMine.GetComponent<LandMine>().explosionPrefab = new GameObject("Explosion", true);

        var terrainObject = place("Terrain", new Vector3(0, 4, 0));
        var terrain = terrainObject.AddComponent<Terrain>();
        // 513 samples over 200 units put one sample about every 0.39 units; a height h stands at
        // world y 4 + 180h, so 0.26 is y 50.8 and 0.29 is y 56.2.
        terrain.terrainData = new TerrainData { heightmapResolution = 513, size = new Vector3(200, 180, 200) };
        terrainObject.AddComponent<TerrainReset>().powerupPrefabs = new[] { drillPickup, pickPickup, landMine };

        // screen() prints the name of each slot image's material, so these names are the words in
        // the hotbar text, as in [Pick 30].
        var materials = new GameObject("WholeScreen").AddComponent<MaterialLib>();
        materials.UIPick = material("Pick");
        materials.UIDrill = material("Drill");
        materials.UIDynamite = material("Dynamite");

        new GameObject("WinText").AddComponent<Text>();
        // Only P1 gets the camera; looking down from y 100, it turns the mouse point (x, z) into
        // the ground point (x, z).
        var cam = place("Camera", new Vector3(0, 100, 0)).AddComponent<Camera>();

        // Scale 200 on x spans the whole terrain width; with depth 1 a body overlaps it within 1
        // of z 199.5, as at z 199, and as neither is a trigger WinCheck hears OnCollisionEnter.
        var goal = place("Goal", new Vector3(100, 51, 199.5f));
        goal.transform.localScale = new Vector3(200, 1, 1);
        goal.AddComponent<Collider>();
        goal.AddComponent<WinCheck>();

        place("PickSpawner", new Vector3(100, 51, 5)).AddComponent<PickSpawner>().pickPrefab = pickPickup;

        var transparent = material("transparent");
        player("P1", new Vector3(50, 51, 5), cam, terrain, transparent);
        // Both start in the low strip at z 5, 100 apart; the null camera makes P2 the gamepad
        // player.
        player("P2", new Vector3(150, 51, 5), null, terrain, transparent);
    }

    /// <summary>A player with its mesh, highlight and hotbar; P1 (with a camera) plays by mouse and keyboard, P2 by gamepad.</summary>
    static void player(string name, Vector3 spawn, Camera cam, Terrain terrain, Material transparent)
    {
        var player = place(name, spawn);
        player.AddComponent<Rigidbody>().freezeRotation = true;
        player.AddComponent<Collider>();
        player.AddComponent<Inventory>().transparent = transparent;
        player.AddComponent<Mortal>().spawn = spawn;
        player.AddComponent<PlayerLimiter>().spawn = spawn;

        var mesh = place(name + "Mesh", Vector3.zero, player.transform);
        mesh.AddComponent<Animator>();
        var highlight = place(name + "Highlight", Vector3.zero, mesh.transform).AddComponent<Light>();
        if (cam != null)
        {
            mesh.AddComponent<PCControl>().cam = cam;
            var miner = mesh.AddComponent<PCMiner>();
            miner.cam = cam;
            miner.highlight = highlight;
            miner.terrain = terrain;
        }
        else
        {
            mesh.AddComponent<JoyControl>();
            var miner = mesh.AddComponent<JoyMiner>();
            miner.highlight = highlight;
            miner.terrain = terrain;
        }

        // Hotbar objects are top-level, not children of the player, and are found only by names
        // such as P1Item2Durability.
        for (int f = 1; f <= 3; f++)
        {
            new GameObject(name + "Item" + f).AddComponent<Image>();
            new GameObject(name + "Item" + f + "Durability").AddComponent<Text>();
        }
        new GameObject(name + "Selection").AddComponent<Image>();
    }

    /// <summary>
    /// What the screen shows: each player's position, highlight, hotbar slots and selected slot, then the win text.
    /// </summary>
    public static string screen()
    {
        if (GameObject.Find("Menu") != null) return "menu: play or quit";
        var shown = $"t={Time.time:F2} | ";
        foreach (var player in new[] { "P1", "P2" })
        {
            shown += $"{player} {GameObject.Find(player).transform.position} aim {GameObject.Find(player + "Highlight").transform.position} ";
            for (int f = 1; f <= 3; f++)
            {
                var image = GameObject.Find(player + "Item" + f).GetComponent<Image>().material.name;
                var durability = GameObject.Find(player + "Item" + f + "Durability").GetComponent<Text>().text;
                shown += image == "transparent" ? "[-] " : $"[{image} {durability}] ";
            }
            var selector = GameObject.Find(player + "Selection").GetComponent<Image>().rectTransform.anchoredPosition.x;
            // An anchoredPosition.x of 50, 150 or 250 reads as slot 1, 2 or 3: (150 − 50) / 100 +
            // 1 = 2.
            shown += $"slot {(selector - 50) / 100 + 1} | ";
        }
        return shown + GameObject.Find("WinText").GetComponent<Text>().text;
    }

}
