// Plays the Unity host's part on the stand-in in stubs/: builds the two scenes that the scripts load by name,
// steps frames, sends clicks and hits, and prints what the player sees in one round.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Objects already sent Start. It is static and never cleared, so each object gets Start at
    /// most once per process, while a reloaded scene brings new instances that get their own Start.
    /// </summary>
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();

    /// <summary>
    /// Find sees only active objects in the scene and the prefab itself never is one, so this
    /// returns the scene's player, or null when no active object has that name.
    /// </summary>
    public static GameObject Player => GameObject.Find("player");

    /// <summary>
    /// Both scenes create an active object named txtLv, so this reads the label of whichever scene
    /// is loaded; it throws if none is active.
    /// </summary>
    public static string Label => GameObject.Find("txtLv").GetComponent<Text>().text;

    public static StartGame Menu => GameObject.Find("StartGame").GetComponent<StartGame>();

    /// <summary>
    /// FindAll ignores activeSelf, so gems hidden by a touch stay in this list, in scene order; the
    /// star prefab is not in the scene and is left out.
    /// </summary>
    public static List<GameObject> Gems => GameObject.scene.FindAll(g => g.tag == "Gem");

    // The scene loader: builds the scene as its editor scene holds it, art as blank placeholders, then sends Awake.
    public static void Build(string scene)
    {
        // Any name other than StartGame builds the game scene.
        if (scene == "StartGame")
        {
            GameObject menu = new GameObject("StartGame");
            menu.AddComponent<AudioSource>();
            StartGame startGame = menu.AddComponent<StartGame>();
            startGame.SoundOn = new Sprite("SoundOn");
            startGame.SoundOff = new Sprite("SoundOff");
            startGame.imgSound = new GameObject("imgSound").AddComponent<Image>();
            startGame.imgSound.sprite = startGame.SoundOn;
            startGame.txtLv = new GameObject("txtLv").AddComponent<Text>();
        }
        else
        {
            // Camera.main looks this tag up, and its ScreenToWorldPoint returns the point
            // unchanged, so mouse positions passed to Frame act as world positions.
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            GameObject sound = new GameObject("Sound");
            sound.AddComponent<AudioSource>();
            SoundControll soundControll = sound.AddComponent<SoundControll>();
            // A clip played at a point is recorded in AudioSource.played by this name, which Main
            // prints and the tests compare.
            soundControll.Connectef = new AudioClip("Connected");
            soundControll.Hold = new AudioClip("Hold");
            soundControll.Star = new AudioClip("Star");
            soundControll.Collis = new AudioClip("Collis");

            UIControll ui = new GameObject("UI").AddComponent<UIControll>();
            // Panels and stars start inactive, and GameObject.Find skips inactive objects, so a
            // non-null Find is how a shown panel is detected.
            ui.missionClear = new GameObject("missionClear") { activeSelf = false };
            ui.missionFail = new GameObject("missionFail") { activeSelf = false };
            ui.star = Enumerable.Range(1, 3).Select(i => new GameObject("star" + i) { activeSelf = false }.AddComponent<Image>()).ToList();

            creatMap map = new GameObject("creatMap").AddComponent<creatMap>();
            map.txtLv = new GameObject("txtLv").AddComponent<Text>();
            // Prefabs stay out of the scene and get no messages; copies keep the Gem tag, which is
            // how Gems finds them.
            map.star = Prefab("star", "Gem");
            map.star.AddComponent<Collider2D>();
            map.player = Prefab("player");
            map.player.AddComponent<Rigidbody2D>();
            map.player.AddComponent<ParticleSystem>();
            map.player.AddComponent<SpriteRenderer>();
            // The aim line is the player's first child, inactive until aiming; Copy duplicates
            // children, so Main and the tests reach it on the player copy with GetChild(0).
            map.player.transform.children.Add(new GameObject("line", true) { activeSelf = false }.transform);
            map.player.AddComponent<Ball>().openGoal = new Sprite("openGoal");
            map.goal = Prefab("goal", "Goal");
            map.goal.AddComponent<SpriteRenderer>().sprite = new Sprite("goal");
            map.goal.AddComponent<Collider2D>();
            // Starts disabled so that enabled can be read as whether the goal animates.
            map.goal.AddComponent<Animator>().enabled = false;
            map.wall = Prefab("wall");
            map.wall.AddComponent<Collider2D>();
        }
        // Iterates a snapshot because Awake can add objects through Instantiate, which sends the
        // copy its own Awake; the copy is not in the snapshot, so it is not sent Awake twice.
        foreach (GameObject g in GameObject.scene.ToList())
        {
            g.SendMessage("Awake");
        }
    }

    static GameObject Prefab(string name, string tag = "Untagged") => new GameObject(name, true) { tag = tag };

    // One frame with this frame's key and mouse: Start once to each active object, then Update.
    public static void Frame(KeyCode key = KeyCode.None, Vector3 mouse = default)
    {
        // These stay set after the frame ends, so the key counts as pressed until the next Frame
        // resets it.
        Input.keyDown = key;
        Input.mousePosition = mouse;
        // Objects made during this frame wait for the next one; objects destroyed by a scene load
        // mid-frame stay in the list, but SendMessage skips them.
        List<GameObject> objects = GameObject.scene.ToList();
        foreach (GameObject g in objects)
        {
            // activeSelf is tested first, so an inactive object is not marked as started and gets
            // Start in a later frame where it is active.
            if (g.activeSelf && started.Add(g))
            {
                g.SendMessage("Start");
            }
        }
        foreach (GameObject g in objects)
        {
            g.SendMessage("Update");
        }
    }

    // The ball touches the object: the host reports hits, there is no physics.
    public static void Touch(GameObject other) => Player.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    /// <summary>
    /// Each call is one collision with an empty Collision2D; the tests expect the tenth one in a
    /// level to fail it.
    /// </summary>
    public static void Bounce(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Player.SendMessage("OnCollisionEnter2D", new Collision2D());
        }
    }

    public static void Main()
    {
        // Must come before LoadLevel, which calls the loader without checking it.
        Application.sceneLoader = Build;
        Application.LoadLevel("StartGame");
        StartGame menu = Menu;
        AudioSource music = menu.GetComponent<AudioSource>();
        Console.WriteLine($"Menu: level {Label}, sound image {menu.imgSound.sprite.name}");
        menu.SwitchSound();
        Console.WriteLine($"Sound off: image {menu.imgSound.sprite.name}, music playing {music.isPlaying}");
        // The second toggle turns sound back on before play starts.
        menu.SwitchSound();
        Console.WriteLine($"Sound on: image {menu.imgSound.sprite.name}, music playing {music.isPlaying}");

        menu.VaoGame();
        // Sends Start to the newly loaded game scene's objects before the ball is read.
        Frame();
        Console.WriteLine($"GamePlay: {Label}, ball at {Player.transform.position}");
        Player.SendMessage("OnMouseDown");
        // OnMouseDown starts the drag, and this frame's Update aims from the given mouse point.
        Frame(mouse: new Vector3(-5f, 1f, 0f));
        GameObject line = Player.transform.GetChild(0).gameObject;
        Console.WriteLine($"Aim from mouse (-5, 1): line shown {line.activeSelf}, pointing {line.transform.right}");
        Player.SendMessage("OnMouseUp");
        Console.WriteLine($"Release: line shown {line.activeSelf}, velocity {Player.GetComponent<Rigidbody2D>().velocity}");

        GameObject goal = GameObject.FindGameObjectWithTag("Goal");
        // Touches every gem, hidden or not, before the goal; the tests expect the goal to react
        // only after a gem is taken.
        Gems.ForEach(Touch);
        Console.WriteLine($"Gems collected: goal sprite {goal.GetComponent<SpriteRenderer>().sprite.name}");
        Touch(goal);
        int stars = UIControll.uiControll.star.Count(s => s.gameObject.activeSelf);
        Console.WriteLine($"Goal: animating {goal.GetComponent<Animator>().enabled}, ads shown {Advertisement.shown}, mission clear {GameObject.Find("missionClear") != null}, stars {stars}");
        // played is never cleared in Main, so it lists every clip of the run.
        Console.WriteLine($"Sounds played: {string.Join(", ", AudioSource.played.Select(c => c.name))}");

        // NextLevel loads a new scene, and the Frame after it sends that scene's objects Start.
        creatMap.creat.NextLevel();
        Frame();
        Console.WriteLine($"Next: {Label}, level saved {PlayerPrefs.GetInt("lv")}");
        Bounce(10);
        Console.WriteLine($"Ten bounces: mission fail {GameObject.Find("missionFail") != null}, particles playing {Player.GetComponent<ParticleSystem>().isPlaying}");

        // The first Escape loads the menu from inside a gameplay Update. The menu objects are not
        // in that frame's snapshot, so they miss the key, and a second Escape frame is needed to
        // quit.
        Frame(KeyCode.Escape);
        Console.WriteLine($"Escape: menu, level {Label}");
        Frame(KeyCode.Escape);
        Console.WriteLine($"Escape: quit requested {Application.quitRequested}");
    }
}
