/*
 * Builds in code the two scenes the game uses. First registers MainGame in Engine.Scenes and
 * creates the managers. MainGame creates the camera, the line drawer, four cocoons with a spawn
 * point above each, the round's managers and the two creature prefabs. Private serialized fields
 * are filled by name through Engine.Set, so each string must match a field of the script exactly.
 * Otherwise GetField finds nothing and SetValue throws.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Builds in code what Unity's scene files hold, with every serialized reference set. Art is left
/// blank: plain objects and named clips.
/// </summary>
public static class Scenes
{
    // The first scene: GameManager with its SceneLoadManager, and SoundManager.
    public static void First()
    {
        // Engine.Frame looks the scene up by this key when a load is pending, so the key must be
        // registered before any load of MainGame.
        Engine.Scenes["MainGame"] = MainGame;
        var managers = new GameObject("GameManager");
        var loader = managers.AddComponent<SceneLoadManager>();
        // AddComponent sends Awake and OnEnable at once, so a field set through Engine.Set is
        // still unset during those two messages and ready only by Start on the next frame.
        Engine.Set(managers.AddComponent<GameManager>(), "_sceneLoadManager", loader);
        var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound._musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound._effectSource = sound.gameObject.AddComponent<AudioSource>();
    }

    public static void MainGame()
    {
        // The tag is what Camera.main searches for.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var drawer = new GameObject("LineDrawer").AddComponent<LineDrawer>();
        Engine.Set(drawer, "_camera", camera);
        Engine.Set(drawer, "_lineMaterial", new Material { name = "Line" });

        var cocoons = new CircleCollider2D[4];
        var spawners = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            var cocoon = new GameObject("Cocoon" + i) { tag = "Cocoon" };
            // The x positions run -4.5, -1.5, 1.5 and 4.5 at y -3, and each spawner stands above
            // its cocoon at y 6.
            cocoon.transform.position = new Vector3(i * 3 - 4.5f, -3, 0);
            cocoons[i] = cocoon.AddComponent<CircleCollider2D>();
            cocoons[i].isTrigger = true;
            var web = cocoon.AddComponent<WebCocoon>();
            Engine.Set(web, "_anim", cocoon.AddComponent<Animator>());
            Engine.Set(web, "_coll", cocoons[i]);
            spawners[i] = new GameObject("Spawner" + i).transform;
            spawners[i].position = new Vector3(i * 3 - 4.5f, 6, 0);
        }
        var lose = new GameObject("LoseManager").AddComponent<LoseManager>();
        // The tests expect LoseManager to go through the cocoons in this array's order.
        Engine.Set(lose, "_cocoons", cocoons);
        Engine.Set(lose, "_loseSound", Clip("Lose"));

        var points = new GameObject("PointManager").AddComponent<PointManager>();
        foreach (var text in new[] { "_scoreboard", "_highscore", "_highscoreMenu" })
        {
            // Substring(1) drops the underscore, so "_scoreboard" becomes the object named
            // "scoreboard" that the tests look up.
            Engine.Set(points, text, new GameObject(text.Substring(1)).AddComponent<TextMeshProUGUI>());
        }
        var menu = new GameObject("MenuManager").AddComponent<MenuManager>();
        Engine.Set(menu, "_menu", new GameObject("Menu").AddComponent<Animator>());
        Engine.Set(menu, "_loseMenu", new GameObject("LoseMenu").AddComponent<Animator>());

        // A prefab lives outside the scene and gets no messages; only its clones from Instantiate
        // are Awake and Started.
        var spider = Prefab<SpiderScript>("Spider");
        Engine.Set(spider, "_particlePrefab", Engine.Asset("Particles"));
        Engine.Set(spider, "_spiderSound", Clip("Spider"));
        Engine.Set(spider, "_jumpSound", Clip("Jump"));
        var lizard = Prefab<LizardScript>("Lizard");
        Engine.Set(lizard, "_lizardEffect", Engine.Asset("LizardEffect"));
        Engine.Set(lizard, "_lizardSound", Clip("Lizard"));
        var spawner = new GameObject("SpawnerManager").AddComponent<SpawnerManager>();
        Engine.Set(spawner, "_spawners", spawners);
        // The spider prefab comes at index 0 and the lizard at index 1.
        Engine.Set(spawner, "_prefabs", new[] { spider.gameObject, lizard.gameObject });
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    // A creature prefab: its script beside a solid collider.
    private static T Prefab<T>(string name) where T : MonoBehaviour, new()
    {
        // The creature's collider keeps isTrigger false, so it is solid.
        var prefab = Engine.Asset(name);
        prefab.AddComponent<CircleCollider2D>();
        return prefab.AddComponent<T>();
    }
}
