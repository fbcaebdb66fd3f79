/*
 * Builds the menu and the level in code, setting each component's references by hand, and turns
 * one line of text input into input state followed by engine frames. Play reads the first word to
 * set touches, the scroll wheel or a pressed key, then runs Engine.Frame once, or for "wait" as
 * many times as the seconds span, stopping as soon as Engine.quit is set. Child places every
 * sub-object. In the level, one PlayerRotation is handed to each component that checks for pause.
 */
using System;
using System.Globalization;
using UnityEngine;

// The engine's part: the menu (build index 0) and the level (1) built in code, each reference set
// as Unity's inspector would, and the player's input run as frames.
public static class Scenes
{
    // One line of input (README), run as one frame, or as S seconds of frames for "wait S".
    public static void Play(string line)
    {
        // RemoveEmptyEntries makes extra spaces harmless, and an empty line gives no words, so the
        // switch sees "" and runs one frame with no input.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parses word i with the invariant culture, so "0.5" reads the same under any locale; a
        // missing word throws IndexOutOfRangeException and a word that is not a number throws
        // FormatException.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        int frames = 1;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "tap":
                Input.touches.Add(new Touch { position = new Vector2(Number(1), Number(2)), tapCount = 1 });
                break;
            case "drag":
                // Each touch takes four numbers: x, y, dx and dy. For "drag 10 20 1 0 30 40 -1 0"
                // this adds two touches, and a final group of fewer than four words is dropped.
                for (int i = 1; i + 3 < words.Length; i += 4)
                    Input.touches.Add(new Touch { position = new Vector2(Number(i), Number(i + 1)), deltaPosition = new Vector2(Number(i + 2), Number(i + 3)) });
                break;
            case "scroll":
                Input.scrollWheel = Number(1);
                break;
            case "back":
                Input.keyDown = KeyCode.Escape;
                break;
            case "wait":
                // The frame count is the seconds divided by the frame time, rounded. With a
                // deltaTime of 0.02, "wait 1" runs 50 frames and "wait 0.005" rounds to 0, so no
                // frame runs at all.
                frames = (int)Math.Round(Number(1) / Time.deltaTime);
                break;
        }
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
    }

    public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        // A null parent gives a root object, which Level uses for the three spawn points.
        child.transform.parent = parent?.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// The menu script gets a new skin, a Share added to its own object and a separate MenuAudio
    /// object. The camera tracks the menu helicopter, whose two fans are its children.
    /// </summary>
    public static void Menu()
    {
        var menuObject = new GameObject("Menu");
        var mainMenu = menuObject.AddComponent<menu>();
        mainMenu.mySkin = new GUISkin();
        mainMenu.shareClass = menuObject.AddComponent<Share>();
        mainMenu.MenuAudio = new GameObject("MenuAudio");

        var heli = new GameObject("MenuHeli");
        var spin = heli.AddComponent<HeliMenuWingSpin>();
        spin.backFan = Child(heli, "BackFan", new Vector3(0, 1, -6));
        spin.topfan = Child(heli, "TopFan", new Vector3(0, 2, 0));

        var camera = new GameObject("MenuCamera");
        camera.transform.position = new Vector3(0, 2, -12.5f);
        camera.AddComponent<SmoothLookAt>().target = heli.transform;
    }

    public static void Level()
    {
        // This PlayerRotation is the only holder of the pause flag. Below it is given to the
        // properties, the camera look, the helicopter wings, the spawner and the tank AI.
        var player = new GameObject("PlayerSpawn") { tag = "Player" };
        player.AddComponent<Collider>().radius = 1f;
        var pause = player.AddComponent<PlayerRotation>();
        var properties = player.AddComponent<PlayerProperties>();
        properties.SPlayerRotation = pause;
        var look = Child(player, "PlayerCamera", new Vector3(0, 1.7f, 0)).AddComponent<MouseLock>();
        look.SPlayerRotation = pause;

        // HeliInstantiate copies this Apache at HeliSpawn's position in its Start. In each Update
        // it pins the copy there and turns it toward the player, and OrbController on the copy
        // reads the facing flag this sets.
        var apache = Engine.Prefab(new GameObject("Apache"));
        var gun = Child(apache, "Gun", new Vector3(0, -1, 3));
        var wings = apache.AddComponent<HeliMainWingSpin>();
        wings.backFan = Child(apache, "BackFan", new Vector3(0, 1, -6));
        wings.topfan = Child(apache, "TopFan", new Vector3(0, 2, 0));
        wings.heliMuzzelFlash = Child(gun, "muzzleFlash", new Vector3(0, 0, 1));
        Child(gun, "HeliGunSound", Vector3.zero).AddComponent<AudioSource>();
        wings.targetPoint = player;
        wings.SPlayerRotation = pause;
        apache.AddComponent<OrbController>();

        var spawn = new GameObject("HeliSpawn");
        spawn.transform.position = new Vector3(0, 30, 45);
        spawn.AddComponent<HeliSpawnMoment>().HeliSpawn = new[]
        {
            Child(null, "HeliSpawnNorth", new Vector3(0, 30, 60)), Child(null, "HeliSpawnEast", new Vector3(60, 25, 0)),
            Child(null, "HeliSpawnWest", new Vector3(-60, 35, 0))
        };
        var heli = spawn.AddComponent<HeliInstantiate>();
        heli.heliPrefab = apache;
        heli.player = player;
        heli.SPlayerRotation = pause;
        new GameObject("HeliCamera").AddComponent<folowHeli>();

        var tank = new GameObject("MiniTank");
        tank.transform.position = new Vector3(15, 0, 15);
        tank.AddComponent<Collider>().radius = 1.5f;
        tank.AddComponent<AudioSource>();
        var ai = tank.AddComponent<MiniTankAI>();
        ai.SPlayerRotation = pause;
        ai.enemyAudio = new AudioClip { name = "tankFire" };
        ai.bulletPosition = Child(tank, "TankMuzzle", new Vector3(0, 2, 0.5f)).transform;
        var bullet = Engine.Prefab(new GameObject("TankBullet"));
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Collider>().radius = 0.2f;
        // The bullet's collision component gets the player's PlayerProperties directly.
        bullet.AddComponent<MIniTanksBulletCollision>().playerObject = properties;
        ai.bullet = bullet.transform;
    }
}
