// The start: builds one level in code as its Unity scene would, on the stand-in engine of stubs/, and plays
// about fifteen seconds of it with scripted input, printing what the game's own objects hold.
using System;
using System.Collections.Generic;
using System.Linq;
using Fungus;
using UnityEngine;
using UnityEngine.UI;

// Adds a component and fills its fields by name as the scene would; Engine.Set throws
// MissingFieldException for a name that is neither public nor [SerializeField], so a misspelt
// field stops the run before the first frame.
T Add<T>(GameObject g, params (string field, object value)[] fields) where T : Component, new()
{
    var component = g.AddComponent<T>();
    foreach (var (field, value) in fields)
        Engine.Set(component, field, value);
    return component;
}
// A tagged object in the scene with the default 1×1 box, so it sends and gets trigger messages
// with any box it overlaps, such as the player's at the origin.
GameObject Thing(string name, string tag, float x, float y)
{
    var g = new GameObject(name) { tag = tag };
    g.transform.position = new Vector3(x, y, 0);
    g.AddComponent<BoxCollider2D>();
    return g;
}
// A bare object carrying one component, for UI parts and sound sources that scripts only hold a
// reference to.
T UI<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
// SetParent keeps the world position, so the local offset is set after it; under a prefab, which
// is outside the scene, the child leaves the scene too and is copied along with the prefab.
GameObject Child(GameObject parent, string name, float x, float y)
{
    var g = new GameObject(name);
    g.transform.SetParent(parent.transform);
    g.transform.localPosition = new Vector3(x, y, 0);
    return g;
}

// Camera at z −10 with the default orthographic size 5; the mouse aim in the loop inverts its
// screen mapping with these values.
var camera = new GameObject("Main Camera") { tag = "MainCamera" };
camera.transform.position = new Vector3(0, 0, -10);
Camera view = camera.AddComponent<Camera>();
Add<cursor>(new GameObject("cursor") { tag = "cursor" });
// The flowchart only records the messages it is sent, which the per-second lines below print.
Flowchart flowchart = UI<Flowchart>("Flowchart");

GameObject gamer = Thing("player", "gamer", 0, 0);
gamer.AddComponent<Rigidbody2D>();
Sprite full = new Sprite(), half = new Sprite(), empty = new Sprite();
// HP counts half hearts: the end line prints it out of NumberOfHB × 2, here 6 of 6.
Player player = Add<Player>(gamer, ("speed", 1.5f), ("HP", 6), ("NumberOfHB", 3),
    ("lives", new[] { UI<Image>("heart 1"), UI<Image>("heart 2"), UI<Image>("heart 3") }),
    ("fullLive", full), ("halfLive", half), ("emptyLive", empty), ("flowchart", flowchart),
    ("animator", gamer.AddComponent<Animator>()), ("babloinfo", UI<Text>("coins")),
    ("death", UI<AudioSource>("death")), ("coin1", UI<AudioSource>("coin1")), ("coin5", UI<AudioSource>("coin5")),
    ("coin10", UI<AudioSource>("coin10")), ("coinrand", UI<AudioSource>("coinrand")));

GameObject goodbullet = Engine.Prefab("goodbullet");
goodbullet.AddComponent<Rigidbody2D>();
goodbullet.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
goodbullet.AddComponent<goodbullet>();
var weapon = new GameObject("weapon");
Child(weapon, "muzzle", 0, 0);
// In the weapon test a distance of 1 puts the muzzle one unit from the origin toward the cursor,
// so here it sits 0.8 away.
Add<HOLDGUN>(weapon, ("distance", 0.8f));
Add<BETTERULTRAWEAPON>(weapon, ("goodbullet", goodbullet), ("damage", 1), ("bulletforce", 12f), ("lifeT", 0.25f),
    ("pew", UI<AudioSource>("pew")));

// Enemy prefabs are out of the scene and tagged badguy, so they act only once the spawner
// instantiates them.
GameObject Chaser(string name, int hp, float speed)
{
    GameObject g = Engine.Prefab(name);
    g.tag = "badguy";
    g.AddComponent<BoxCollider2D>();
    Add<enemy>(g, ("HP", hp), ("speed", speed));
    return g;
}
GameObject badbullet = Engine.Prefab("badbullet");
badbullet.AddComponent<Rigidbody2D>();
badbullet.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
badbullet.AddComponent<badbullet>();
GameObject shooter = Chaser("shooter", 3, 0.5f);
// The muzzle 0.6 below the shooter joins the prefab and is copied with it; Instantiate remaps
// posSpawn to each copy's own muzzle.
Add<enemyshit>(shooter, ("badbullet", badbullet), ("posSpawn", Child(shooter, "muzzle", 0, -0.6f)), ("damage", 1),
    ("bulletforce", 4f), ("lifeT", 2f), ("evilpew", shooter.AddComponent<AudioSource>()));
GameObject swarmer = Chaser("swarmer", 2, 1.2f);
// swarmerPrefab, ss and sy all get the same swarmer, so three swarmers come per wave; the spawner
// test shows those three slots first after about 4 s and then every 4 s, the last two slots later.
Add<EnemySpawner>(new GameObject("spawner"), ("swarmerPrefab", swarmer), ("ss", swarmer), ("sy", swarmer),
    ("bigSwarmerPrefab", Chaser("big swarmer", 4, 0.8f)), ("z", shooter), ("spawn", UI<AudioSource>("spawn")));

// Three coins near the start; the coin test shows these three tags together worth 16.
Thing("coin", "bablo", 2, 0);
Thing("coin", "bablo5", 4.5f, 2);
Thing("coin", "bablo10", 2, 4.5f);
// An untagged heart that restores 2 HP to the player touching it.
Add<HPPLUS>(Thing("heart", "Untagged", 0, 2.5f), ("restore", 2));
Text timerText = UI<Text>("timer");
// Per the timer test, labirunth counts lifetime down on its text and sends deathu to the flowchart
// once it runs out; 10 s puts that inside the run.
Add<labirunth>(new GameObject("labirunth"), ("lifetime", 10f), ("timer", timerText), ("flowchart", flowchart));
// Both panels start hidden; Pause shows the pause panel and sets timeScale to 0 when Escape is
// pressed.
GameObject pausePanel = new GameObject("pause panel"), settingsPanel = new GameObject("settings panel");
pausePanel.SetActive(false);
settingsPanel.SetActive(false);
Add<Pause>(new GameObject("pause"), ("pause", pausePanel), ("settings", settingsPanel));

string[] walk = { "Horizontal", "Vertical" };
// Unit axis pairs for a scripted walk: right, up, left, down.
float[][] legs = { new float[] { 1, 0 }, new float[] { 0, 1 }, new float[] { -1, 0 }, new float[] { 0, -1 } };
int read = 0;
for (int frame = 1; frame <= 15 * 60; frame++)
{
    // Each leg lasts 150 frames, 2.5 s: frames 1–149 go right, 150–299 up, 300–449 left, 450–599
    // down, then round again from 600.
    float[] leg = legs[frame / 150 % legs.Length];
    Input.axes[walk[0]] = leg[0];
    Input.axes[walk[1]] = leg[1];
    // Aims at the enemy nearest the player, measured from the player to every object carrying an
    // enemy script.
    GameObject target = Engine.objects.Where(o => o.GetComponent<enemy>() != null)
        .OrderBy(o => (o.transform.position - gamer.transform.position).magnitude).FirstOrDefault();
    if (target != null)
    {
        Resolution screen = Screen.currentResolution;
        Vector3 d = target.transform.position - camera.transform.position;
        // Inverse of Camera.ScreenToWorldPoint: at 1920×1080 and size 5 the view spans 5 ×
        // 1920/1080 ≈ 8.89 units on each side, so a target 2 units right of the camera gives x =
        // (2/8.89 + 1) × 960 ≈ 1176 pixels.
        Input.mousePosition = new Vector3((d.x / (view.orthographicSize * screen.width / screen.height) + 1) * screen.width / 2,
            (d.y / view.orthographicSize + 1) * screen.height / 2, 0);
        // Fire1 is one-frame input, cleared after each frame, so a press every 20 frames gives
        // three shots a second while an enemy exists.
        if (frame % 20 == 0)
            Input.buttonsDown.Add("Fire1");
    }
    // Escape at 5 s pauses and at 6 s resumes; timeScale 0 makes deltaTime 0, so game time falls
    // about a second behind the frame count.
    if (frame == 5 * 60 || frame == 6 * 60)
        Input.keysDown.Add(KeyCode.Escape);
    Engine.Frame(1f / 60);
    if (frame % 60 == 0)
    {
        // Only the messages sent since the last print, tracked by read.
        List<string> messages = flowchart.messages.Skip(read).ToList();
        read = flowchart.messages.Count;
        // Repeats are folded, so the same message sent three times prints once followed by x3.
        string news = string.Join(" ", messages.GroupBy(m => m).Select(m => m.Count() > 1 ? m.Key + " x" + m.Count() : m.Key));
        Vector3 at = gamer.transform.position;
        Console.WriteLine($"{frame / 60,2} s  game time {Time.time,5:F2}  player ({at.x,5:F2}, {at.y,5:F2})  HP {player.HP}  coins {player.bablo,2}" +
            $"  enemies {Engine.objects.Count(o => o.GetComponent<enemy>() != null),2}  timer \"{timerText.text}\"  {news}");
    }
}
// HP is shown out of NumberOfHB × 2, the half-heart maximum that the health test caps healing at.
Console.WriteLine($"end: game time {Time.time:F2} s, HP {player.HP} of {player.NumberOfHB * 2}, coins {player.bablo}, " +
    $"enemies alive {Engine.objects.Count(o => o.GetComponent<enemy>() != null)}, " +
    $"bullets in flight {Engine.objects.Count(o => o.GetComponent<goodbullet>() != null || o.GetComponent<badbullet>() != null)}, " +
    $"Fungus messages {flowchart.messages.Count}");
