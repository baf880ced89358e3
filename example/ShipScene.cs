/*
 * Builds the ship scene in code by creating GameObjects, attaching components and filling their
 * serialized fields through Add, which passes each name and value pair to EngineHost.Set. Build
 * creates the sailor and the captain, a six-point walking path, the anchor and interactable
 * registries with their named children, the scenario runner on the sailor, and then the door, the
 * other ship, the camera, the sound settings and the game-level objects. The registries find
 * children by GameObject name, so every anchor and interactable is created under its registry's
 * transform. A component that another one references is always built before it, so it can be
 * passed as a field value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as the engine's scene loader would: objects, their components and
/// the components' serialized fields. Missing art is a blank placeholder.
/// </summary>
public static class ShipScene
{
    public static void Build()
    {
        // The sailor is the NPC. It starts at the origin, where the deck anchor also sits, and the
        // scenario runner and the camera are both tied to it.
        Character sailor = BuildCharacter<Character>("Sailor", Vector3.zero, true);
        // The captain is a Hero that is not an NPC, and the returned component is not kept.
        BuildCharacter<Hero>("Captain", new Vector3(-2f, 0f, 2f), false);
        // BuildPath joins only neighbouring points. The x values -8, -4, 0, 4, 6 and 8 match the
        // bath anchor, the door, the deck and the three cannons, so every anchor lies beside a
        // path point.
        PathGraph path = BuildPath(
            new Vector3(-8f, 0f, 0f), new Vector3(-4f, 0f, 0f), Vector3.zero,
            new Vector3(4f, 0f, 0f), new Vector3(6f, 0f, 0f), new Vector3(8f, 0f, 0f));

        // These two objects are the parents that the anchor and interactable lookups search
        // beneath.
        WorldAnchorRegistry anchors = Add<WorldAnchorRegistry>(Create("Anchors", Vector3.zero));
        InteractableRegistry interactables = Add<InteractableRegistry>(Create("Interactables", Vector3.zero));
        Add<WorldAnchor>(Create("deck", Vector3.zero, anchors.transform));
        var bathPosition = new Vector3(-8f, 0f, 1f);
        // The anchor and the interactable are both named bath and share a position, so a scenario
        // can use one name for the move and for the interaction.
        Add<WorldAnchor>(Create("bath", bathPosition, anchors.transform));
        BuildBath(bathPosition, interactables.transform);
        for (int i = 1; i <= 3; i++)
        {
            // For i = 1, 2 and 3 the x is 4, 6 and 8, at z = -1, so each cannon sits one unit off
            // the path plane.
            var position = new Vector3(2f + 2f * i, 0f, -1f);
            Add<WorldAnchor>(Create("cannon" + i, position, anchors.transform));
            BuildCannon("cannon" + i, position, interactables.transform);
        }

        // The regular_ and finish_ arrays are in ordinal name order. At least one file must start
        // with rage, because indexing [0] on an empty array throws.
        Add<CharacterScenarioRunner>(sailor.gameObject,
            "_scenarioFiles", LoadScenarios("regular_"),
            "_finishScenarioFiles", LoadScenarios("finish_"),
            "_rageScenarioFile", LoadScenarios("rage")[0],
            "_character", sailor,
            "_pathGraph", path,
            "_anchorRegistry", anchors,
            "_interactableRegistry", interactables);

        // The door stands on the second path point, at x = -4.
        BuildDoor(new Vector3(-4f, 0f, 0f));
        GameObject ship = Create("OtherShip", new Vector3(20f, 0f, 10f));
        // The ship's Animator is added to the same object and handed to AnotherShip as its
        // _animator.
        Add<AnotherShip>(ship, "_animator", Add<Animator>(ship));
        GameObject camera = Create("Main Camera", new Vector3(0f, 1f, -10f));
        Add<Camera>(camera);
        Add<CameraFollow>(camera, "_target", sailor.transform);

        BuildSound();
        Add<WorldFlagsRegistry>(Create("WorldFlags", Vector3.zero));
        Add<GameSaveController>(Create("GameSave", Vector3.zero));
        // The win and lose screens are inactive empty objects named after the screen.
        Add<Game>(Create("Game", Vector3.zero), "_winPrefab", Placeholder("WinScreen"), "_losePrefab", Placeholder("LoseScreen"));
    }

    public static Bath BuildBath(Vector3 position, Transform parent)
    {
        GameObject bath = Create("bath", position, parent);
        // HotBath is a child at the bath's own position and is passed as the _hotBath GameObject.
        return Add<Bath>(bath, "_hotBath", Create("HotBath", position, bath.transform));
    }

    public static Cannon BuildCannon(string name, Vector3 position, Transform parent)
    {
        GameObject cannon = Create(name, position, parent);
        return Add<Cannon>(cannon, "_animator", Add<Animator>(cannon));
    }

    public static Doors BuildDoor(Vector3 position)
    {
        GameObject door = Create("Door", position);
        // The two leaves are children offset 0.5 to either side of the door on x, and
        // _doorPosition is the door's own transform.
        return Add<Doors>(door,
            "_doorPart1", Create("LeafLeft", position + new Vector3(-0.5f, 0f), door.transform).transform,
            "_doorPart2", Create("LeafRight", position + new Vector3(0.5f, 0f), door.transform).transform,
            "_doorPosition", door.transform);
    }

    public static void BuildSound()
    {
        GameObject sound = Create("Sound", Vector3.zero);
        Add<SoundManager>(sound,
            "_soundSource", Add<AudioSource>(Create("Sounds", Vector3.zero, sound.transform)),
            "_musicSource", Add<AudioSource>(Create("Music", Vector3.zero, sound.transform)),
            "_clips", new[] { "WaterSplash", "CannonFire", "Tap", "Theme" }.Select(clip => new AudioClip { name = clip }).ToList());

        GameObject panel = Create("Settings", Vector3.zero);
        Add<DisableSoundsOnUnfocus>(panel);
        Add<PlayMusicOnStart>(panel, "_musicName", "Theme");
        GameObject waves = Create("Waves", Vector3.zero, panel.transform);
        Add<AudioSource>(waves);
        Add<AudioSourceVolume>(waves);
        // The engine sets these listeners from the scene; here they are added by hand.
        GameObject master = Create("MasterSlider", Vector3.zero, panel.transform);
        // SetMasterVolume is static, so the slider stores the volume even before a SoundManager
        // instance is in place.
        Add<Slider>(master).onValueChanged.AddListener(SoundManager.SetMasterVolume);
        Add<MasterSliderInit>(master);
        GameObject ambient = Create("AmbientSlider", Vector3.zero, panel.transform);
        Add<Slider>(ambient).onValueChanged.AddListener(SoundManager.SetAmbientVolume);
        Add<AmbientSliderInit>(ambient);
        Add<MusicButtons>(panel,
            "_buttonOn", Add<Button>(Create("MusicOn", Vector3.zero, panel.transform)),
            "_buttonOff", Add<Button>(Create("MusicOff", Vector3.zero, panel.transform)));
        Add<SoundButtons>(panel,
            "_buttonOn", Add<Button>(Create("SoundOn", Vector3.zero, panel.transform)),
            "_buttonOff", Add<Button>(Create("SoundOff", Vector3.zero, panel.transform)));
    }

    public static T BuildCharacter<T>(string name, Vector3 position, bool isNpc) where T : Character
    {
        GameObject body = Create(name, position);
        Animator animator = Add<Animator>(body);
        // There is one clip per CharacterAnimations name, each 1 second long, so the state info
        // for any of these states reports a length of 1.
        animator.runtimeAnimatorController = new RuntimeAnimatorController(
            Enum.GetNames(typeof(CharacterAnimations)).Select(state => new AnimationClip(state, 1f)).ToArray());

        var items = new List<CharacterItems.Data>();
        // None is left out, so there are four item objects, each named after its type and placed
        // at (0.3, 0.5) from the character as a child of the body.
        foreach (ItemType type in new[] { ItemType.Bucket, ItemType.BucketWater, ItemType.BucketHotWater, ItemType.Gun })
            items.Add(new CharacterItems.Data { Item = Create(type.ToString(), position + new Vector3(0.3f, 0.5f), body.transform), Type = type });

        GameObject bubble = Create("Bubble", position + new Vector3(0f, 2f), body.transform);
        Add<RotateToCamera>(bubble);
        // The bubble object and its Text belong to the child, while TextBubble sits on the body.
        TextBubble textBubble = Add<TextBubble>(body, "_bubble", bubble, "_text", Add<Text>(bubble));
        // The bubble starts hidden, and TextBubble shows it again when it has text.
        bubble.SetActive(false);

        // The character's speed is 4, and every part it uses was built above on the same body.
        return Add<T>(body,
            "_animator", animator,
            "_moveSpeed", 4f,
            "_itemsVisual", Add<CharacterItems>(body, "_data", items),
            "_itemThrower", Add<CharacterItemThrower>(body),
            "_textBubble", textBubble,
            "_isNpc", isNpc);
    }

    /// <summary>
    /// A chain of path points, each joined to the next by a connector.
    /// </summary>
    public static PathGraph BuildPath(params Vector3[] points)
    {
        PathGraph graph = Add<PathGraph>(Create("PathGraph", Vector3.zero));
        var pointSize = new Vector3(0.5f, 0.5f, 0.5f);
        for (int i = 0; i < points.Length; i++)
        {
            // Every point gets a 0.5 cube collider, and the first point has no predecessor, so it
            // gets no connector.
            AddBox<PathPoint>("Point" + i, points[i], pointSize, graph.transform);
            if (i == 0)
                continue;

            Vector3 span = points[i] - points[i - 1];
            var size = new Vector3(Math.Abs(span.x), Math.Abs(span.y), Math.Abs(span.z)) + pointSize;
            // The connector is centred between two points and sized to their span plus one point
            // size, so its box reaches into both point boxes. For (-8,0,0) and (-4,0,0) the size
            // is (4.5,0.5,0.5) centred at -6, covering x from -8.25 to -3.75.
            AddBox<PathPointConnector>("Connector" + i, (points[i] + points[i - 1]) / 2f, size, graph.transform);
        }

        return graph;
    }

    public static T AddBox<T>(string name, Vector3 position, Vector3 size, Transform parent) where T : Component
    {
        GameObject box = Create(name, position, parent);
        BoxCollider collider = Add<BoxCollider>(box);
        collider.size = size;
        // The collider is handed to the component's _collider field, which PathGraph reads as the
        // point or connector bounds.
        return Add<T>(box, "_collider", collider);
    }

    public static GameObject Create(string name, Vector3 position, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        // The position is set after parenting, so it is the world position whatever the parent is.
        gameObject.transform.position = position;
        return gameObject;
    }

    /// <summary>
    /// Adds a component and sets its serialized fields from pairs of name and value.
    /// </summary>
    public static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
    {
        T component = gameObject.AddComponent<T>();
        // Fields come in name and value pairs. An odd count throws on the missing value, and a
        // name that is not a string throws on the cast.
        for (int i = 0; i < fields.Length; i += 2)
            EngineHost.Set(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    /// <summary>
    /// The shipped scenarios whose file names start with the prefix, in the order of their names.
    /// </summary>
    public static TextAsset[] LoadScenarios(string prefix)
    {
        // Files are read from Scenarios under the application base directory. The ordinal order
        // puts regular_10 before regular_2, and each asset is named after its file without the
        // extension.
        return Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Scenarios"), prefix + "*.json")
            .OrderBy(file => file, StringComparer.Ordinal)
            .Select(file => new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) })
            .ToArray();
    }

    private static GameObject Placeholder(string name)
    {
        GameObject placeholder = Create(name, Vector3.zero);
        placeholder.SetActive(false);
        return placeholder;
    }
}
