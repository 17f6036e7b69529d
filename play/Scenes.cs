using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// The scenes, built in code with what their scripts look up or keep in inspector fields, set as a
/// designer would set them in the editor.
/// </summary>
public static class Scenes
{
    public const int UI = 5, ParcelLayer = 8;
    /// <summary>The side of a parcel, in world units.</summary>
    public const float Tile = 2;

    public static void Build(string name)
    {
        if (name == "Intro")
        {
            Intro();
            return;
        }
        var player = Player();
        Make("GameManager").AddComponent<GameManager>()._pausePanel = Ui("PausePanel", false);
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        sound._sounds = new[] { "LevelMusic", "MenuMusic", "Step", "Ambience" }.Select(n => new AudioClip { name = n }).ToArray();
        sound._sourceMusic = sound.gameObject.AddComponent<AudioSource>();
        sound._sourceSound = sound.gameObject.AddComponent<AudioSource>();
        sound._dangerSound = sound.gameObject.AddComponent<AudioSource>();
        sound._dangerSound.clip = new AudioClip { name = "Danger" };
        sound._dangerSound.volume = 0;
        // The camera starts dark, and FadeCam reveals the scene.
        var effect = Make("Camera").AddComponent<OldCinemaEffect>();
        effect._shader = new ComputeShader();
        effect.VignetteStrange = 100;
        effect.GrainStrange = 0.5f;
        effect.JitterStrange = 0.001f;
        effect.gameObject.AddComponent<FadeCam>();
        if (name == "MainMenu") Dropdowns();
        else Level(player.gameObject);
    }

    static void Intro()
    {
        var bd = Make("BD").AddComponent<BD>();
        bd._pages = new[] { Ui("Page 1", true), Ui("Page 2", true), Ui("Page 3", true) };
        // Panels 1 to 9 lie on the first page, 10 to 15 on the second and 16 to 18 on the third.
        bd._bdCases = Enumerable.Range(1, 18).Select(i =>
        {
            var panel = Ui("Panel " + i, false);
            panel.transform.parent = bd._pages[i < 10 ? 0 : i < 16 ? 1 : 2].transform;
            return panel.AddComponent<UnityEngine.UI.Image>();
        }).ToArray();
    }

    static PlayerDeplacement Player()
    {
        var player = Make("Player");
        player.tag = "Player";
        var move = player.AddComponent<PlayerDeplacement>();
        move.firePoint = Make("FirePoint").transform;
        move.firePoint.parent = player.transform;
        move.firePoint.localPosition = new Vector3(0, 0, Tile);
        move.m_animator = player.AddComponent<Animator>();
        move._parcelLayerMask = 1 << ParcelLayer;
        return move;
    }

    /// <summary>
    /// A row of parcels north of the start and a branch east of it that only a turn reaches. On the
    /// row: the enemy zone, the enemy's crossing, and the story triggers; the level end is on the branch.
    /// </summary>
    static void Level(GameObject player)
    {
        player.AddComponent<Collider>();
        var turn = player.AddComponent<TurnThing>();
        turn.from = player.transform;
        turn._pivotConducteur = Make("Pivot").transform;
        player.AddComponent<Collision>();
        Make("Lamp").AddComponent<Light>().gameObject.AddComponent<Lamp>();
        for (int z = 0; z < 7; z++) Parcel(0, z);
        for (int x = 1; x < 3; x++) Parcel(x, 0);
        var spawner = At(Make("Spawner"), -1, 3).AddComponent<SpawnerAMob>();
        spawner._tileDeRepere = At(Make("Marker"), -1, 3);
        var enemy = Make("Enemy");
        enemy.tag = "Enemy";
        enemy.AddComponent<Collider>();
        enemy.AddComponent<EnnemyDeplacement>();
        Engine.objects.Remove(enemy);
        spawner._prefabEnemy = enemy;
        spawner._cheminDeRonde = new[] { spawner.transform, At(Make("Waypoint"), 0, 3).transform };
        Trigger("EnemyZone", "EnemyZone", 0, 2)._relativeEnemy = spawner.gameObject;
        var texts = new[] { Ui("Text 1", false), Ui("Text 2", false), Ui("Scream Panel", false) };
        var scream = Make("Scream").AddComponent<AudioSource>();
        scream.clip = new AudioClip { name = "Scream" };
        for (int i = 1; i <= 3; i++)
        {
            var story = Trigger(i.ToString(), "triggerFille", 0, 3 + i);
            story._panelsText = texts;
            story._screamer = scream;
        }
        At(Make("LevelEnd"), 2, 0).AddComponent<Collider>().gameObject.AddComponent<LevelEnd>();
    }

    static void Dropdowns()
    {
        var sample = Make("DropdownSample").AddComponent<DropdownSample>();
        var placeholder = Ui("DropdownWithPlaceholder", true).AddComponent<TMP_Dropdown>();
        placeholder.value = -1;
        // The fields are private and serialized: set them as the engine's serializer does.
        foreach (var (field, value) in new (string, object)[] { ("text", Ui("Text", true).AddComponent<TextMeshProUGUI>()),
            ("dropdownWithoutPlaceholder", Ui("Dropdown", true).AddComponent<TMP_Dropdown>()), ("dropdownWithPlaceholder", placeholder) })
        {
            typeof(DropdownSample).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sample, value);
        }
    }

    static GameObject Make(string name) => new GameObject(name);

    static GameObject Ui(string name, bool shown)
    {
        var ui = Make(name);
        ui.layer = UI;
        ui.SetActive(shown);
        return ui;
    }

    static GameObject At(GameObject thing, int x, int z)
    {
        thing.transform.position = new Vector3(x * Tile, 0, z * Tile);
        return thing;
    }

    static void Parcel(int x, int z)
    {
        var parcel = At(Make("Parcel"), x, z);
        parcel.layer = ParcelLayer;
        parcel.AddComponent<Collider>();
    }

    static Collision Trigger(string name, string tag, int x, int z)
    {
        var trigger = At(Make(name), x, z);
        trigger.tag = tag;
        trigger.AddComponent<Collider>();
        return trigger.AddComponent<Collision>();
    }
}
