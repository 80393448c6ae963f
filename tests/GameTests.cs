/*
 * Builds a small scene for each test from the game's scripts, drives it with Engine.Frame and
 * scripted Input, and checks positions, fields, sounds and Fungus messages. The constructor resets
 * the shared static state before every test by unloading the scene, restoring timeScale and
 * clearing axes and prefs, and small helpers build players, tagged boxes, prefabs and UI parts.
 * Engine, Input, Time and Screen are static, so the assembly attribute turns parallel runs off.
 * Time.time and the screen mode still carry over from one test to the next, so tests measure time
 * relative to where it stands.
 */
using System.Collections.Generic;
using System.Linq;
using Fungus;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job: each builds its scene from src/'s classes as a Unity scene joins them.</summary>
public class GameTests
{
    static readonly Sprite Full = new Sprite(), Half = new Sprite(), Empty = new Sprite();

    /// <summary>
    /// xUnit makes a new class instance for each test, so this runs before every one; LoadScene
    /// empties the object list, coroutines, started set and contacts at once.
    /// </summary>
    public GameTests()
    {
        SceneManager.LoadScene("test");
        Time.timeScale = 1;
        Input.axes.Clear();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Name and tag are the same; with the default 1×1 box, any two Things less than one unit apart
    /// on both axes overlap and exchange trigger messages.
    /// </summary>
    static GameObject Thing(string tag, float x = 0, float y = 0)
    {
        var g = new GameObject(tag) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    /// <summary>
    /// A fresh in-scene object named after the type and holding just that component; Awake runs on
    /// it at once.
    /// </summary>
    static T New<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// Frames of 0.1 s; taking off half a frame keeps a product just above a whole number from
    /// adding a frame: Run(0.3) loops while i &lt; 2.5, three frames, and Run(2) gives twenty.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < seconds * 10 - 0.5f; i++)
            Engine.Frame(0.1f);
    }

    /// <summary>
    /// dynamic lets the same setup fill Player and HPsystem, which share these field names.
    /// </summary>
    static void Hearts(dynamic h, int hp, int hearts)
    {
        h.lives = new[] { New<Image>(), New<Image>(), New<Image>() };
        h.fullLive = Full;
        h.halfLive = Half;
        h.emptyLive = Empty;
        h.flowchart = New<Flowchart>();
        h.HP = hp;
        h.NumberOfHB = hearts;
    }

    /// <summary>
    /// Defaults to 6 HP over 3 hearts, all full; speed goes through Engine.Set, which reaches
    /// [SerializeField] private fields as well as public ones.
    /// </summary>
    static Player NewPlayer(int hp = 6, int hearts = 3)
    {
        GameObject g = Thing("gamer");
        g.AddComponent<Rigidbody2D>();
        var p = g.AddComponent<Player>();
        Engine.Set(p, "speed", 5f);
        Hearts(p, hp, hearts);
        p.animator = g.AddComponent<Animator>();
        p.babloinfo = New<Text>();
        p.coin1 = New<AudioSource>();
        p.coin5 = New<AudioSource>();
        p.coin10 = New<AudioSource>();
        p.coinrand = New<AudioSource>();
        return p;
    }

    /// <summary>
    /// A prefab stays out of the scene, so its scripts never get Start or Update; only copies made
    /// by Instantiate join and run.
    /// </summary>
    static GameObject BulletPrefab<T>() where T : Component, new()
    {
        GameObject prefab = Engine.Prefab(typeof(T).Name);
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<BoxCollider2D>();
        prefab.AddComponent<T>();
        return prefab;
    }

    /// <summary>
    /// Destroy takes effect at the end of Engine.Frame, so this stays true until that frame has
    /// finished.
    /// </summary>
    static bool Alive(Component c) => Engine.objects.Contains(c.gameObject);

    [Fact]
    public void Walking_follows_the_axes_and_drives_the_animator()
    {
        Player p = NewPlayer();
        // The first frame runs Start with no input, so nothing moves yet.
        Engine.Frame(0.1f);
        Assert.Equal(0, p.transform.position.x);
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = -1;
        Engine.Frame(0.1f);
        Engine.Frame(0.1f);
        // speed 5 for two frames of 0.1 s, not of the 0.02 s physics step
        Assert.Equal(1f, p.transform.position.x, 4);
        Assert.Equal(-1f, p.transform.position.y, 4);
        // The animator gets the raw axes and the length of the move, √2 ≈ 1.4142 for (1, −1).
        Assert.Equal(1, p.animator.GetFloat("horiz"));
        Assert.Equal(-1, p.animator.GetFloat("vert"));
        Assert.Equal(1.4142f, p.animator.GetFloat("speed"), 4);
    }

    [Fact]
    public void Health_shows_hearts_caps_healing_and_sends_death()
    {
        // HPsystem is checked with the same steps as the player's own health.
        var system = New<HPsystem>();
        Hearts(system, 3, 2);
        foreach (dynamic h in new MonoBehaviour[] { NewPlayer(3, 2), system })
        {
            Image[] lives = h.lives;
            List<string> messages = ((Flowchart)h.flowchart).messages;
            Engine.Frame(0.1f);
            // 3 HP over 2 hearts: one full heart worth 2, one half, and the third heart hidden
            // since NumberOfHB is 2.
            Assert.Equal(new[] { Full, Half, Empty }, lives.Select(i => i.sprite));
            Assert.Equal(new[] { true, true, false }, lives.Select(i => i.enabled));
            h.Heal(5);
            Engine.Frame(0.1f);
            // Heal(5) from 3 stops at the cap NumberOfHB × 2 = 4.
            Assert.Equal(4, (int)h.HP);
            h.HpUP(1);
            h.Heal(1);
            // After these three calls the three hearts read full, half, empty, so HP is 3, all
            // three are shown, and no death has been sent.
            h.TakeDamage(2);
            Engine.Frame(0.1f);
            Assert.Equal(new[] { Full, Half, Empty }, lives.Select(i => i.sprite));
            Assert.All(lives, i => Assert.True(i.enabled));
            Assert.Empty(messages);
            // 3 damage from 3 HP reaches 0 and sends a single death message.
            h.TakeDamage(3);
            Engine.Frame(0.1f);
            Assert.Equal("death", Assert.Single(messages));
        }
    }

    [Fact]
    public void Coins_add_their_value_play_their_sound_and_go()
    {
        Player p = NewPlayer();
        var money = p.gameObject.AddComponent<moneymanager>();
        money.babloinfo = New<Text>();
        GameObject[] coins = { Thing("bablo"), Thing("bablo5"), Thing("bablo10"), null };
        GameObject wall = Thing("wall");
        Engine.Frame(0.1f);
        // Player and moneymanager sit on the same object, so each gets every coin's trigger, and
        // the three coins add 16 to both.
        Assert.Equal(new[] { 16, 16 }, new[] { p.bablo, money.bablo });
        // Added after the first frame so its overlap is a new contact; the test expects it to add
        // a random 0 to 55.
        coins[3] = Thing("babloRD");
        Engine.Frame(0.1f);
        foreach (var (bablo, label) in new[] { (p.bablo, p.babloinfo), (money.bablo, money.babloinfo) })
        {
            Assert.InRange(bablo, 16, 16 + 55);
            // The label shows the total after a space.
            Assert.Equal(" " + bablo, label.text);
        }
        // isPlaying never turns off in this engine, so it records that each sound was played at
        // least once.
        Assert.All(new[] { p.coin1, p.coin5, p.coin10, p.coinrand }, s => Assert.True(s.isPlaying));
        // Every coin goes while the wall on the same spot stays, so pickup goes by tag.
        Assert.All(coins, c => Assert.DoesNotContain(c, Engine.objects));
        Assert.Contains(wall, Engine.objects);
    }

    [Fact]
    public void Weapons_aim_at_the_cursor_and_fire_goodbullets()
    {
        Screen.SetResolution(1000, 500, true);
        var camera = new GameObject("camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        var aim = new GameObject("cursor") { tag = "cursor" }.AddComponent<cursor>();
        NewPlayer();
        GameObject bullet = BulletPrefab<goodbullet>();

        var weapon = new GameObject("weapon");
        new GameObject("muzzle").transform.SetParent(weapon.transform);
        weapon.AddComponent<HOLDGUN>().distance = 1;
        var gun = weapon.AddComponent<BETTERULTRAWEAPON>();
        gun.goodbullet = bullet;
        gun.damage = 2;
        gun.bulletforce = 10;
        gun.lifeT = 0.5f;
        gun.pew = New<AudioSource>();

        var ultra = new GameObject("ultra").AddComponent<ULTRAWEAPON>();
        ultra.transform.position = new Vector3(3, 0, 0);
        var gunPoint = new GameObject("GUN");
        gunPoint.transform.SetParent(ultra.transform);
        gunPoint.transform.localPosition = new Vector3(1, 0, 0);
        Engine.Set(ultra, "bullet", bullet);
        Engine.Set(ultra, "GUN", gunPoint.transform);
        ultra.pew = New<AudioSource>();

        // At 1000×500 with orthographic size 5 the view spans ±10 by ±5 units, so mouse (650, 450)
        // maps to ((1.3 − 1) × 10, (1.8 − 1) × 5) = (3, 4).
        Input.mousePosition = new Vector3(650, 450, 0);
        Input.buttonsDown.Add("Fire1");
        Input.mouseButtonsDown.Add(0);
        Engine.Frame(0.1f);
        Assert.False(Cursor.visible);
        Assert.Equal(3, aim.transform.position.x, 4);
        Assert.Equal(4, aim.transform.position.y, 4);
        // The muzzle sits distance 1 from the origin toward the cursor, along (3, 4) / 5 = (0.6,
        // 0.8).
        Assert.Equal(0.6f, weapon.transform.GetChild(0).position.x, 4);
        Assert.Equal(0.8f, weapon.transform.GetChild(0).position.y, 4);
        Assert.True(gun.pew.isPlaying && ultra.pew.isPlaying);
        Rigidbody2D[] Shots() => Engine.objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r?.GetComponent<goodbullet>() != null).ToArray();
        Rigidbody2D fired = Shots().Single(r => r.velocity.magnitude > 0), dropped = Shots().Single(r => r != fired);
        Assert.Equal(0.6f, fired.position.x, 4);
        Assert.Equal(0.8f, fired.position.y, 4);
        // The fired bullet leaves the muzzle at bulletforce 10 along that direction: (6, 8).
        Assert.Equal(6, fired.velocity.x, 4);
        Assert.Equal(8, fired.velocity.y, 4);
        // ULTRAWEAPON at (3, 0) turns toward (3, 4), straight up, so its GUN child at local (1, 0)
        // ends at (3, 1) and its bullet's up points along −x; that bullet gets no velocity.
        Assert.Equal(3, dropped.position.x, 4);
        Assert.Equal(1, dropped.position.y, 4);
        Assert.Equal(-1, dropped.transform.up.x, 4);

        // A wall over the resting bullet at (3, 1); after this frame only the first shot remains.
        Thing("wall", 3, 1);
        Input.buttonsDown.Add("Fire1");
        Engine.Frame(0.1f);
        Assert.Equal(new[] { fired }, Shots());
        // A press after another 0.5 s adds a bullet again; the two long frames then clear the
        // shots one after the other.
        Engine.Frame(0.5f);
        Input.buttonsDown.Add("Fire1");
        Engine.Frame(0.1f);
        Assert.Equal(2, Shots().Length);
        Engine.Frame(4.5f);
        Assert.Single(Shots());
        Engine.Frame(5);
        Assert.Empty(Shots());
    }

    [Fact]
    public void Enemies_chase_shoot_and_hurt_the_player_and_die_to_bullets()
    {
        Player p = NewPlayer();
        // enemy and enemyshoot both walk toward the player at 1 unit a second: after a 1 s frame
        // they stand at x = 2 and −2.
        var chaser = Thing("badguy", 3, 0).AddComponent<enemy>();
        chaser.speed = 1;
        chaser.HP = 2;
        var runner = Thing("badguy", -3, 0).AddComponent<enemyshoot>();
        runner.speed = 1;
        runner.HP = 1;
        Engine.Frame(1);
        Assert.Equal(2, chaser.transform.position.x, 4);
        Assert.Equal(-2, runner.transform.position.x, 4);
        Engine.Frame(1.5f);
        // Another 1.5 s at that speed brings them to ±0.5, inside the player's box, and the test
        // expects HP 6 to drop to 4.
        Engine.Frame(0.1f);
        Assert.Equal(4, p.HP);

        for (int hp = 1; hp >= 0; hp--)
        {
            // A bullet 0.9 to the right overlaps the chaser's box; each hit takes 1 HP and removes
            // the bullet, and at 0 HP the chaser goes too.
            Vector3 at = chaser.transform.position + new Vector3(0.9f, 0, 0);
            var bullet = Thing("bullet", at.x, at.y).AddComponent<goodbullet>();
            bullet.SetDamage(1);
            Engine.Frame(0.1f);
            Assert.Equal(hp, chaser.HP);
            Assert.False(Alive(bullet));
        }
        Assert.False(Alive(chaser));

        GameObject shooter = Thing("badguy", 0, 6);
        var muzzle = new GameObject("muzzle");
        muzzle.transform.SetParent(shooter.transform);
        // The muzzle ends at (0, 5), and the wall at (0, 3) lies between it and the player at the
        // origin.
        muzzle.transform.localPosition = new Vector3(0, -1, 0);
        var evil = shooter.AddComponent<enemyshit>();
        evil.badbullet = BulletPrefab<badbullet>();
        evil.posSpawn = muzzle;
        evil.damage = 2;
        evil.bulletforce = 10;
        evil.lifeT = 1;
        evil.evilpew = New<AudioSource>();
        GameObject wall = Thing("wall", 0, 3);
        // Three frames of 0.1 s: the shooter fires and its sound plays, but with the wall in place
        // no bad bullet remains and HP stays 4.
        Run(0.3f);
        Assert.True(evil.evilpew.isPlaying);
        Assert.DoesNotContain(Engine.objects, o => o.GetComponent<badbullet>() != null);
        Assert.Equal(4, p.HP);
        // A hidden wall drops out of the overlap checks, which only take boxes on active objects;
        // within two seconds a shot of damage 2 takes HP from 4 to 2.
        wall.SetActive(false);
        Run(2);
        Assert.Equal(2, p.HP);
    }

    [Fact]
    public void The_spawner_spawns_each_prefab_after_its_interval_and_again_every_interval()
    {
        var spawner = New<EnemySpawner>();
        // Each slot gets its own prefab named after the field, and copies keep that name, so
        // spawns are counted per slot; the prefabs themselves are outside the scene and not
        // counted.
        string[] names = { "swarmerPrefab", "ss", "sy", "bigSwarmerPrefab", "z" };
        foreach (string name in names)
            Engine.Set(spawner, name, Engine.Prefab(name));
        spawner.spawn = New<AudioSource>();
        int[] Counts() => names.Select(n => Engine.objects.Count(o => o.name == n)).ToArray();
        Engine.Frame(0.1f);
        // 4.0 s in all and nothing yet; by 4.2 s the first three slots have spawned once and the
        // sound has played.
        Engine.Frame(3.9f);
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Counts());
        Assert.False(spawner.spawn.isPlaying);
        Engine.Frame(0.2f);
        Assert.Equal(new[] { 1, 1, 1, 0, 0 }, Counts());
        Assert.True(spawner.spawn.isPlaying);
        // By 8.3 s each of the first three has spawned again, and by 10.3 s the last two have
        // spawned once.
        Engine.Frame(4.1f);
        Assert.Equal(new[] { 2, 2, 2, 0, 0 }, Counts());
        Engine.Frame(2);
        Assert.Equal(new[] { 2, 2, 2, 1, 1 }, Counts());
        // Every spawn lands within x ±5 and y ±6.
        Assert.All(Engine.objects.Where(o => names.Contains(o.name)), o =>
        {
            Assert.InRange(o.transform.position.x, -5, 5);
            Assert.InRange(o.transform.position.y, -6, 6);
        });
    }

    [Fact]
    public void Pickups_heal_add_hearts_raise_the_shield_and_count_items_then_go()
    {
        Player p = NewPlayer(3, 2);
        var shield = new GameObject("shield");
        shield.SetActive(false);
        var sprite = new Sprite();
        // Four pickups at one spot: a heal of 2, one more heart, the shield switch and an item;
        // the set at x = 0 overlaps the player, the set at x = 5 only an object tagged badguy.
        MonoBehaviour[] Pickups(float x)
        {
            var heal = Thing("pickup", x).AddComponent<HPPLUS>();
            heal.restore = 2;
            var up = Thing("pickup", x).AddComponent<hpUP>();
            up.HpUpV = 1;
            up.HPup = New<AudioSource>();
            Thing("pickup", x).AddComponent<shit>().shield = shield;
            GameObject item = Thing("pickup", x);
            item.AddComponent<SpriteRenderer>();
            item.AddComponent<items>().item = new Item { itemSpr = sprite };
            return new MonoBehaviour[] { heal, up, item.GetComponent<items>() };
        }
        MonoBehaviour[] taken = Pickups(0);
        Pickups(5);
        Thing("badguy", 5);
        // collectedAmount is static and carries over between tests, so only the rise of 1 is
        // checked.
        int collected = Player.collectedAmount;
        Engine.Frame(0.1f);
        // From 3 HP over 2 hearts, the heal and the extra heart give 5 HP over 3 hearts.
        Assert.Equal(5, p.HP);
        Assert.Equal(3, p.NumberOfHB);
        Assert.True(((hpUP)taken[1]).HPup.isPlaying);
        Assert.True(shield.activeSelf);
        Assert.Same(sprite, taken[2].GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(collected + 1, Player.collectedAmount);
        Assert.All(taken, t => Assert.False(Alive(t)));
        // The four pickups at x = 5 stay, since the badguy there does not take them.
        Assert.Equal(4, Engine.objects.Count(o => o.CompareTag("pickup")));
    }

    [Fact]
    public void Level_timers_count_down_change_colour_and_send_their_message()
    {
        // labirunth and labirunth1 share these steps but take the warning colour at 30 and 5 s
        // left, turn red at 10 and 3, and send different messages.
        var timers = new (System.Func<MonoBehaviour>, float, Color, float, string)[]
        {
            (New<labirunth>, 30, Color.blue, 10, "deathu"),
            (New<labirunth1>, 5, Color.yellow, 3, "END"),
        };
        foreach (var (create, warn, warning, last, message) in timers)
        {
            dynamic timer = create();
            Text text = timer.timer = New<Text>();
            List<string> messages = (timer.flowchart = New<Flowchart>()).messages;
            Engine.Frame(0.6f);
            // The text shows the whole seconds left: still 300 after the first 0.6 s frame and 299
            // after 1.3 s.
            Assert.Equal("300 секунд", text.text);
            Engine.Frame(0.6f);
            Engine.Frame(0.1f);
            Assert.Equal("299 секунд", text.text);
            // With warn + 2 left, a 1 s frame leaves warn + 1 without the warning colour; the next
            // reaches warn and the colour changes.
            timer.lifetime = warn + 2;
            Engine.Frame(1);
            Assert.NotEqual(warning, text.color);
            Engine.Frame(1);
            Assert.Equal(warning, text.color);
            // From last + 1, one second brings it to last and the text turns red.
            timer.lifetime = last + 1;
            Engine.Frame(1);
            Assert.Equal(Color.red, text.color);
            // From 1 s left, one more second runs it out and the message is sent once.
            timer.lifetime = 1;
            Assert.Empty(messages);
            Engine.Frame(1);
            Assert.Equal(message, Assert.Single(messages));
        }
    }

    [Fact]
    public void Story_triggers_answer_their_tag_only()
    {
        var log = new List<string>();
        // Each event appends its line to log when invoked, so log records enter and exit calls in
        // order.
        UnityEvent Logs(string line)
        {
            var e = new UnityEvent();
            e.AddListener(() => log.Add(line));
            return e;
        }
        triggermanage Manager(float x, string tagFilter, bool dest, string name)
        {
            var t = Thing("trigger", x).AddComponent<triggermanage>();
            Engine.Set(t, "tagFilter", tagFilter);
            Engine.Set(t, "dest", dest);
            Engine.Set(t, "onTriggerEnter2D", Logs(name + " in"));
            Engine.Set(t, "onTriggerExit2D", Logs(name + " out"));
            return t;
        }
        var first = Thing("trigger").AddComponent<firsttrigger>();
        first.flowchart = New<Flowchart>();
        // once answers only gamer and removes itself as dest is true; any has an empty filter and
        // answers every tag.
        triggermanage once = Manager(0, "gamer", true, "once"), any = Manager(5, "", false, "any");
        GameObject wall = Thing("wall");
        // The wall overlaps first and once from the start, but neither answers a wall.
        Engine.Frame(0.1f);
        Assert.Empty(first.flowchart.messages);
        Assert.Empty(log);
        // A gamer at the origin sends start and fires once, which then leaves the scene.
        Thing("gamer");
        Engine.Frame(0.1f);
        Assert.Equal("start", Assert.Single(first.flowchart.messages));
        Assert.False(Alive(once));
        // Moving the wall onto any and then away logs its enter and exit; once is gone and logs no
        // exit.
        wall.transform.position = new Vector3(5, 0, 0);
        Engine.Frame(0.1f);
        wall.transform.position = new Vector3(10, 0, 0);
        Engine.Frame(0.1f);
        Assert.Equal(new[] { "once in", "any in", "any out" }, log);
        Assert.True(Alive(any));
    }

    [Fact]
    public void Menus_pause_swap_panels_load_the_main_menu_and_quit()
    {
        int quits = 0;
        Application.quitting += () => quits++;
        GameObject panel = new GameObject("pause"), settings = new GameObject("settings");
        panel.SetActive(false);
        settings.SetActive(false);
        var pause = New<Pause>();
        pause.pause = panel;
        pause.settings = settings;
        // Escape toggles the pause panel and timeScale between 0 and 1.
        Input.keysDown.Add(KeyCode.Escape);
        Engine.Frame(0.1f);
        Assert.True(panel.activeSelf && pause.isPaused);
        Assert.Equal(0, Time.timeScale);
        Input.keysDown.Add(KeyCode.Escape);
        Engine.Frame(0.1f);
        Assert.False(panel.activeSelf || pause.isPaused);
        Assert.Equal(1, Time.timeScale);

        // Paused opens the pause panel; ToSettings swaps it for the settings panel.
        pause.Paused();
        pause.ToSettings();
        Assert.False(panel.activeSelf);
        Assert.True(settings.activeSelf);
        settings.SetActive(false);
        var menu = New<mainmenu>();
        menu.settings = settings;
        menu.ToSettings();
        Assert.True(settings.activeSelf);
        // mainmenu, Pause and death each quit through Application.Quit, which here only raises
        // quitting, so the count is 3.
        menu.Exit();
        pause.Exit();
        New<death>().Exit();
        Assert.Equal(3, quits);

        // mainMenu restores timeScale 1 before loading 1MainMenu, which empties the scene at once
        // here.
        pause.mainMenu();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.objects);
        // death reaches the same menu from another scene.
        SceneManager.LoadScene("level");
        New<death>().mainMenu();
        Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Settings_list_the_modes_apply_and_save_them_and_load_them_back()
    {
        // Three modes, two of them 1920×1080, for the dropdown to list as width x height and
        // refresh rate.
        Screen.resolutions = new[]
        {
            new Resolution { width = 800, height = 600, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 144 },
        };
        Screen.SetResolution(1920, 1080, false);
        var mixer = new AudioMixer();
        GameObject pause = new GameObject("pause"), panel = new GameObject("settings");
        setttings Panel()
        {
            var s = New<setttings>();
            s.audioMixer = mixer;
            s.resolutionDropdown = New<Dropdown>();
            s.volumeSlider = New<Slider>();
            s.pause = pause;
            s.settings = panel;
            Engine.Frame(0.1f);
            return s;
        }
        // With prefs empty, the first panel lists the modes, picks index 2, the last entry
        // matching the 1920×1080 screen, and turns full screen on.
        setttings first = Panel();
        Assert.Equal(new[] { "800x600 60Hz", "1920x1080 60Hz", "1920x1080 144Hz" }, first.resolutionDropdown.options);
        Assert.Equal(2, first.resolutionDropdown.value);
        Assert.True(Screen.fullScreen);
        // The panel's setters apply the changes: mode 0 gives an 800-wide screen, windowed, and a
        // mixer volume of −20.
        first.resolutionDropdown.value = 0;
        first.SetResolution(0);
        first.SetFullscreen(false);
        first.SetVolume(-20);
        Assert.Equal(800, Screen.currentResolution.width);
        Assert.False(Screen.fullScreen);
        Assert.True(mixer.GetFloat("Volume", out float volume));
        Assert.Equal(-20, volume);
        // SaveSettings writes them to PlayerPrefs, which the constructor cleared; the second panel
        // reads them back.
        first.SaveSettings();

        // Full screen is turned on again so that the saved windowed choice has to be restored by
        // the load.
        Screen.fullScreen = true;
        setttings second = Panel();
        Assert.Equal(0, second.resolutionDropdown.value);
        Assert.False(Screen.fullScreen);
        Assert.Equal(-20, second.volumeSlider.value);
        // ExitSettings goes back to the pause panel; a released Escape then closes both.
        second.ExitSettings();
        Assert.True(pause.activeSelf);
        Assert.False(panel.activeSelf);
        Input.keysUp.Add(KeyCode.Escape);
        Engine.Frame(0.1f);
        Assert.False(pause.activeSelf || panel.activeSelf);
    }

    [Fact]
    public void Up_down_moves_down_before_its_seed_then_up_and_moves_the_seed_on_at_twice_it()
    {
        var mover = New<up_down>();
        // Time.time is not reset between tests, so the seed is set 2 s after the current time.
        float seed = Time.time + 2;
        Engine.Set(mover, "addHPSeed", seed);
        // Before the seed it moves down 1 unit a second: y = −1 after 1 s.
        Engine.Frame(1);
        Assert.Equal(-1, mover.transform.position.y, 3);
        // This frame ends 0.5 s past the seed and the whole 1.5 s goes upward, to 0.5, since
        // Engine.Frame advances Time.time before Update.
        Engine.Frame(1.5f);
        Assert.Equal(0.5f, mover.transform.position.y, 3);
        // After a frame of seed seconds and one of 1 s the test expects y = seed − 0.5, and after
        // 3 s more upward, seed + 2.5.
        Engine.Frame(seed);
        Engine.Frame(1);
        Assert.Equal(seed - 0.5f, mover.transform.position.y, 3);
        Engine.Frame(3);
        Assert.Equal(seed + 2.5f, mover.transform.position.y, 3);
    }
}
