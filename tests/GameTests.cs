using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game's features, played on the example's scenes through the engine stand-in's frame loop. Each test
// starts from fresh PlayerPrefs, the clock at 0 and the scripts' statics as the program starts them.
public class GameTests
{
    public GameTests()
    {
        // A temporary file takes the place of the user's settings file, and DeleteAll empties both
        // the cache and that file so no test sees another's saved values.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "gunship-tests-prefs.txt");
        PlayerPrefs.DeleteAll();
        Engine.scenes[0] = Scenes.Menu;
        Engine.scenes[1] = Scenes.Level;
        Engine.effects.Clear();
        // Setting the frame to 0 puts Time.time back to 0, since the clock is derived from the
        // frame count.
        Engine.frame = 0;
        Engine.quit = menu.isQuit = aa.isWait = HeliInstantiate.isRotateTowardsPlayer = OrbController.isFire = false;
        aa.isFire = true;
        Input.acceleration = Vector3.zero;
    }

    /// <summary>
    /// A build given here replaces the scene registered under that index; the single Frame after
    /// loading runs every Start and the first OnGUI, so buttons are in GUI.drawn before the first
    /// Tap.
    /// </summary>
    static void Load(int scene, Action build = null)
    {
        if (build != null) Engine.scenes[scene] = build;
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    static void Play(string line) => Scenes.Play(line);

    /// <summary>
    /// Gives up after 500 frames, which is 10 seconds of game time at 0.02 s a frame, and then
    /// fails on the final assert.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    static bool Drawn(string name) => GUI.drawn.Any(d => d.name == name);
    static GameObject Find(string name) => GameObject.Find(name);
    static PlayerProperties Player => Find("PlayerSpawn").GetComponent<PlayerProperties>();
    static int Ads => Engine.effects.Count(e => e.StartsWith("ad:"));

    /// <summary>
    /// GUI rects count y from the top while touches count from the bottom, so the centre is
    /// flipped: a rect at y 100 with height 50 is tapped at 720 - 100 - 25 = 595.
    /// </summary>
    static void Tap(string button)
    {
        var r = GUI.drawn.First(d => d.name == "button " + button).rect;
        Play($"tap {r.x + r.width / 2:0} {Screen.height - r.y - r.height / 2:0}");
    }

    [Fact]
    public void MenuDrawsTitleAndButtonsAndSavesSettings()
    {
        PlayerPrefs.SetString("MusicOn", "False");
        Load(0);
        foreach (var name in new[] { "texture texTitle", "button musicOffText", "button texSoundOn", "button missionBtn", "button texApp", "button texShare" })
            Assert.True(Drawn(name), name);
        // The path setter drops the cached values, so the reads below come from the file on disk
        // and show only what was written by Save.
        PlayerPrefs.path = PlayerPrefs.path; // read back what was saved
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
    }

    [Theory]
    [InlineData("MusicOn", "musicOnText", "musicOffText")]
    [InlineData("SoundOn", "texSoundOn", "texSoundOff")]
    public void SettingButtonTogglesAndShowsAnAdWhenTurnedOn(string key, string on, string off)
    {
        Load(0);
        // The music object is kept before any toggle so its active state can be checked against
        // the MusicOn setting afterwards.
        var music = Find("Menu").GetComponent<menu>().MenuAudio;
        Tap(on);
        Play("");
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.Equal("False", PlayerPrefs.GetString(key));
        Assert.Equal(0, Ads);
        // For the SoundOn row MusicOn is still on, so the music is expected to stay active; for
        // the MusicOn row it is expected to be off.
        Assert.Equal(PlayerPrefs.GetString("MusicOn") == "True", music.activeSelf);
        Tap(off);
        Play("");
        Assert.Equal("True", PlayerPrefs.GetString(key));
        // Turning a setting off shows no ad, and turning it back on is expected to add exactly one
        // ad request.
        Assert.Equal(1, Ads);
        Assert.True(music.activeSelf);
    }

    [Fact]
    public void MissionButtonLoadsTheLevel()
    {
        Load(0);
        Tap("missionBtn");
        Assert.NotNull(Find("PlayerSpawn"));
        Assert.Null(Find("Menu"));
        Assert.Contains("activity indicator: Large", Engine.effects);
        Assert.Equal(1, Ads);
    }

    [Theory]
    [InlineData("texApp", "apps/developer?id=Example%20Studio")]
    [InlineData("texShare", "apps/details?id=com.ExampleStudio.gunship")]
    public void StoreButtonsOpenTheirAddressWithAnAd(string button, string address)
    {
        Load(0);
        Tap(button);
        // Index 0 requires the open effect to be the first one recorded after loading, ahead of
        // the ad request.
        Assert.Contains(address, Engine.effects[0]);
        Assert.Equal(1, Ads);
    }

    [Fact]
    public void BackKeyOpensTheQuitDialogWhoseNoClosesItAndExitQuits()
    {
        Load(0);
        Play("back");
        // The camera position is taken after the back key so the next frame can show that the
        // dialog holds the camera still.
        var camera = Find("MenuCamera").transform.position;
        Play("");
        Assert.True(Drawn("button texQuit") && Drawn("button texNo") && !Drawn("button missionBtn"));
        Assert.Equal(camera, Find("MenuCamera").transform.position);
        Tap("texNo");
        Play("");
        Assert.True(Drawn("button missionBtn"));
        Play("back");
        Play("");
        Tap("texQuit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuCameraOrbitsItsTargetAndReadsTheAccelerometerFromItsStartPose()
    {
        // Acceleration is set before loading so the camera's start pose is taken while the device
        // already reads this value.
        Input.acceleration = new Vector3(0, -1, 0);
        Load(0);
        var camera = Find("MenuCamera").transform;
        var start = camera.position;
        Play("wait 1");
        Assert.NotEqual(start, camera.position);
        // The orbit distance to the helicopter is expected to stay at 12.5 to three decimals after
        // a second of orbiting.
        Assert.Equal(12.5f, (camera.position - Find("MenuHeli").transform.position).magnitude, 3);
        var relative = camera.GetComponent<SmoothLookAt>().getAccelerometer(new Vector3(0, -1, 0));
        Assert.Equal(-1f, relative.z, 3);
    }

    [Fact]
    public void MenuHelicopterRotorsSpin()
    {
        Load(0);
        var fan = Find("TopFan").transform.localRotation;
        Play("");
        Assert.NotEqual(fan, Find("TopFan").transform.localRotation);
    }

    [Fact]
    public void EnemyHelicopterAppearsTurnsToThePlayerFiresAndMovesBetweenSpawnPoints()
    {
        Load(1);
        var heli = Find("Apache(Clone)").transform;
        // Right after loading, the spawned helicopter sits exactly on the spawn point that
        // HeliInstantiate copies each frame.
        Assert.Equal(Find("HeliSpawn").transform.position, heli.position);
        // Waits for HeliInstantiate's flag, which is set once the heli's forward is within 3
        // degrees of the player.
        RunUntil(() => HeliInstantiate.isRotateTowardsPlayer);
        Assert.InRange(Vector3.Angle(heli.forward, Find("PlayerSpawn").transform.position - heli.position), 0f, 3f);
        Assert.True(heli.Find("Gun/muzzleFlash").gameObject.activeSelf && heli.Find("Gun/HeliGunSound").gameObject.activeSelf);
        Assert.Equal(heli.position, Find("HeliCamera").transform.position);
        // After 15 seconds the spawn point itself is expected to have moved to one of the three
        // named positions.
        Play("wait 15");
        var points = new[] { "HeliSpawnNorth", "HeliSpawnEast", "HeliSpawnWest" }.Select(p => Find(p).transform.position);
        Assert.Contains(Find("HeliSpawn").transform.position, points);
    }

    [Fact]
    public void PlayerKeepsHealthWhileTheHeliTurnsThenLosesItToTheHeliGun()
    {
        Load(1);
        // With the tank off, the heli gun is the only thing that can lower the player's health.
        Find("MiniTank").SetActive(false);
        Play("wait 0.5");
        Assert.False(OrbController.isFire || Find("Apache(Clone)").transform.Find("Gun/muzzleFlash").gameObject.activeSelf);
        Assert.Equal(1000f, Player.playerHealth);
        RunUntil(() => OrbController.isFire);
        float health = Player.playerHealth;
        Play("wait 1");
        // One second is 50 frames at 0.02 s, so a loss of 0.05 per frame gives 2.5 in all, checked
        // to two decimals.
        Assert.Equal(health - 50 * 0.05f, Player.playerHealth, 2);
    }

    [Fact]
    public void MiniTankFacesThePlayerFiresAndPlaysItsSoundAndIdlesWithoutAPlayer()
    {
        PlayerPrefs.SetString("SoundOn", "True");
        Load(1);
        Play("wait 1");
        var tank = Find("MiniTank").transform;
        // The yaw of a rotation looking from the player toward the tank, compared with the tank's
        // yaw to whole degrees.
        float facing = Quaternion.LookRotation(tank.position - Find("PlayerSpawn").transform.position).eulerAngles.y;
        Assert.Equal(facing, tank.eulerAngles.y, 0);
        Assert.NotNull(Find("TankBullet(Clone)"));
        Assert.Contains("audio: MiniTank plays tankFire", Engine.effects);
        // With the player inactive, no tank bullet is expected to remain a second later.
        Find("PlayerSpawn").SetActive(false);
        Play("wait 1");
        Assert.Null(Find("TankBullet(Clone)"));
    }

    [Fact]
    public void TankBulletHittingThePlayerTakesSevenHealth()
    {
        Load(1);
        // With the heli spawn off, only the tank's bullets can hit, and a single hit takes 1000
        // down to 993.
        Find("HeliSpawn").SetActive(false);
        RunUntil(() => Player.playerHealth < 1000);
        Assert.Equal(993f, Player.playerHealth);
    }

    [Fact]
    public void DragInTheLeftOfTheScreenTurnsTheView()
    {
        Load(1);
        Play("drag 300 300 40 10");
        // Moving 40 across and 10 up is expected to give a yaw of 20 and a pitch of 355, that is 5
        // degrees up.
        Assert.Equal(new Vector3(355, 20, 0).ToString(), Find("PlayerCamera").transform.eulerAngles.ToString());
    }

    [Fact]
    public void BackKeyTogglesPauseInTheLevel()
    {
        Load(1);
        var pause = Find("PlayerSpawn").GetComponent<PlayerRotation>();
        Play("back");
        Assert.True(pause.isPause);
        Play("back");
        Assert.False(pause.isPause);
    }

    [Fact]
    public void PlayerPropertiesStartResetAndSave()
    {
        Load(1);
        var p = Player;
        // Fresh properties are expected as 30 ammo, no armour, no grenades and 1000 health.
        Assert.Equal((30, 0, 0, 1000f), (p.playerAmmos, p.playerArmorPower, p.playerGernadesHave, p.playerHealth));
        (p.playerAmmos, p.playerArmorPower, p.playerHealth) = (4, 5, 6);
        p.savePlayerProperties();
        PlayerPrefs.path = PlayerPrefs.path;
        // The grenade count was never changed, so 0 is expected beside the three values set above.
        Assert.Equal((4, 5, 0, 6f), (PlayerPrefs.GetInt("playerAmmos"), PlayerPrefs.GetInt("playerArmorPower"), PlayerPrefs.GetInt("playerGernadesHave"), PlayerPrefs.GetFloat("playerHealth")));
        p.resetPlayerProperties();
        Assert.Equal((30, 0, 0, 1000f), (p.playerAmmos, p.playerArmorPower, p.playerGernadesHave, p.playerHealth));
    }

    [Fact]
    public void HeliGunFiresItsRocketAtTheTargetAndPutsItBack()
    {
        aa gun = null;
        // Scene 2 is built here from scratch: a heli at (0, 10, 40) facing the origin, a gun with
        // a muzzle flash 2 ahead, a target at the origin and an inactive rocket.
        Load(2, () =>
        {
            var heli = Scenes.Child(null, "Heli", new Vector3(0, 10, 40));
            heli.transform.rotation = Quaternion.LookRotation(new Vector3(0, -10, -40));
            gun = heli.AddComponent<aa>();
            gun.backFan = gun.topfan = Scenes.Child(heli, "Fan", Vector3.zero);
            gun.heliMuzzelFlash = Scenes.Child(Scenes.Child(heli, "Gun", Vector3.zero), "muzzleFlash", new Vector3(0, 0, 2));
            gun.heliMuzzelFlash.SetActive(false);
            gun.targetPoint = new GameObject("Target");
            gun.prefebgunBullet = new GameObject("Rocket");
            gun.prefebgunBullet.AddComponent<Rigidbody>();
            gun.prefebgunBullet.SetActive(false);
        });
        // Both flags are set so the gun is expected to fire in the very next frame.
        HeliInstantiate.isRotateTowardsPlayer = aa.isWait = true;
        Play("");
        var rocket = gun.prefebgunBullet;
        Assert.True(gun.heliMuzzelFlash.activeSelf && rocket.activeSelf);
        // The rocket's velocity must point within 1 degree of the line from the gun to the target.
        Assert.InRange(Vector3.Angle(rocket.GetComponent<Rigidbody>().velocity, gun.targetPoint.transform.position - gun.transform.position), 0f, 1f);
        Play("wait 2");
        Assert.False(rocket.activeSelf);
        // After 2 seconds the rocket is expected hidden and parked 5 units above the muzzle flash.
        Assert.Equal(gun.heliMuzzelFlash.transform.position + new Vector3(0, 5, 0), rocket.transform.position);
    }

    [Fact]
    public void RocketHitHidesTargetAndRocketAndExplodesForThreeSeconds()
    {
        GameObject rocket = null, target = null;
        // Both colliders have the default radius 0.5, so they touch within 1 unit; at 100 units a
        // second the rocket moves 2 a frame and meets the tower at z 10 on its move from 8, the
        // fifth frame.
        Load(2, () =>
        {
            target = Scenes.Child(null, "Tower", new Vector3(0, 0, 10));
            target.tag = "Container";
            target.AddComponent<Collider>();
            rocket = new GameObject("Rocket");
            rocket.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 100);
            rocket.AddComponent<Collider>();
            var hit = rocket.AddComponent<bullet>();
            hit.bq = rocket.transform;
            hit.prefebExplosion = Engine.Prefab(new GameObject("Explosion"));
        });
        // 0.2 seconds is ten frames, more than the five the rocket needs to reach the tower.
        Play("wait 0.2");
        Assert.False(target.activeSelf || rocket.activeSelf);
        Assert.NotNull(Find("Explosion(Clone)"));
        // The explosion is expected to be gone once its three seconds have passed.
        Play("wait 3");
        Assert.Null(Find("Explosion(Clone)"));
    }

    [Fact]
    public void ShowAdButtonShowsAnAdAndSaysClick()
    {
        // The button has text, so it is drawn and tapped under that text rather than a style name.
        Load(2, () => new GameObject("Ads").AddComponent<showAd>());
        Tap("Show Ads");
        Assert.Equal(1, Ads);
        Assert.True(Drawn("label click"));
    }

    [Fact]
    public void LookPitchAndMenuZoomAreClamped()
    {
        Load(1);
        // A drag of 1000 upward is expected to stop the pitch at 340, 20 degrees up.
        Play("drag 300 300 0 1000");
        Assert.Equal(340f, Find("PlayerCamera").transform.eulerAngles.x, 2);
        Load(0);
        var camera = Find("MenuCamera").transform;
        float Distance() => (camera.position - Find("MenuHeli").transform.position).magnitude;
        // Scrolling 100 in is expected to stop the menu camera at its nearest distance of 10, and
        // the two-touch drag at its farthest of 15.
        Play("scroll 100");
        Assert.Equal(10f, Distance(), 3);
        Play("drag 400 300 200 0 600 300 -200 0");
        Assert.Equal(15f, Distance(), 3);
    }

    [Fact]
    public void DragInTheRightEdgeDoesNotTurnTheView()
    {
        Load(1);
        // x 1200 of a 1280 wide screen lies in the right edge, where a drag is expected to leave
        // the view untouched.
        Play("drag 1200 300 40 10");
        Assert.Equal(Quaternion.identity, Find("PlayerCamera").transform.localRotation);
    }

    [Fact]
    public void PauseStopsTheTankTheTouchLookAndTheHeliFire()
    {
        Load(1);
        // Waiting for fire first makes the pause stop a heli that is already shooting.
        RunUntil(() => OrbController.isFire);
        Play("back");
        var heli = Find("Apache(Clone)").transform;
        var tank = Find("MiniTank").transform.rotation;
        Assert.False(OrbController.isFire || heli.Find("Gun/muzzleFlash").gameObject.activeSelf || heli.Find("Gun/HeliGunSound").gameObject.activeSelf);
        Play("wait 1");
        // Health is read a second after pausing so the next second can show no further loss.
        float health = Player.playerHealth;
        Play("drag 300 300 40 10");
        Play("wait 1");
        Assert.Equal(health, Player.playerHealth);
        Assert.Equal(tank, Find("MiniTank").transform.rotation);
        Assert.Null(Find("TankBullet(Clone)"));
        Assert.Equal(Quaternion.identity, Find("PlayerCamera").transform.localRotation);
    }

    [Fact]
    public void SoundOffKeepsTheHeliGunAndTheTankQuiet()
    {
        // With sound off, the heli gun's sound object must stay inactive and no audio effect may
        // be recorded at all.
        PlayerPrefs.SetString("SoundOn", "False");
        Load(1);
        RunUntil(() => OrbController.isFire);
        Assert.False(Find("Apache(Clone)").transform.Find("Gun/HeliGunSound").gameObject.activeSelf);
        Assert.DoesNotContain(Engine.effects, e => e.StartsWith("audio:"));
    }

    [Fact]
    public void TankFiresBurstsOfFifteenThenRests()
    {
        Load(1);
        // With the heli off, only tank bullets are counted; 400 frames are 8 seconds of play.
        Find("HeliSpawn").SetActive(false);
        var shots = new List<float>();
        var seen = new HashSet<GameObject>();
        for (int i = 0; i < 400; i++)
        {
            Play("");
            foreach (var shot in Engine.Scene().Where(o => o.name == "TankBullet(Clone)" && seen.Add(o))) shots.Add(Time.time);
        }
        // Finds the first gap longer than a second; the index of the shot after it is the number
        // of shots in the first burst, so 15 is expected.
        int rest = Enumerable.Range(1, shots.Count - 1).First(i => shots[i] - shots[i - 1] > 1);
        Assert.Equal(15, rest);
        // The rest between bursts is expected to last between 2 and 3.2 seconds.
        Assert.InRange(shots[rest] - shots[rest - 1], 2f, 3.2f);
    }
}
