// The engine's part: the level that Unity's scene, prefabs and animator controllers would hold,
// built in code with blank art (sprites and sounds without content).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    public const string Name = "Street";
    public static readonly string[] Sounds =
    {
        "14_sound_HardPunch3.wav", "19_sound_Ground4.wav", "1_sound_trucks_moving", "24_sound_GoodSmack1.wav",
        "30_sound_explosion6", "传送", "喷火音效", "拍篮球", "摩托车", "爆炸碎石", "直升机", "瞬间移动", "释放魔法火焰术2",
    };
    static readonly List<GameObject> prefabs = new List<GameObject>();

    /// <summary>A new game, as a new start of the program: statics as at start-up, the level built.</summary>
    public static void NewGame(int seed = 1)
    {
        // Seeding first means every later Random call, in Build and in play, follows the same
        // sequence for the same seed, so two games started with NewGame(1) draw the same random
        // numbers.
        Random.InitState(seed);
        // Time scale goes back to 1 in case the previous game left it at another value, such as a
        // stop on a panel.
        Time.timeScale = 1;
        // Keys still held from the last command would otherwise carry into the new game.
        Engine.Keys.Clear();
        Engine.Quit = false;
        // The chained assignment sets all four flags to false.
        DataBase.GameBegin = DataBase.Playerdie = DataBase.boss = DataBase.bossdie = false;
        // Build is registered under Name, and the Load below asks for that same name.
        Engine.AddScene(Name, Build);
        Engine.Load(Name);
    }

    /// <summary>
    /// Creates an object at (x, y, 0). Pass sprite false for objects that are never drawn, such as
    /// holders, the camera and the UI.
    /// </summary>
    static GameObject Obj(string name, float x, float y, Transform parent = null, bool sprite = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        // The parent is set first, so x and y are taken relative to it. With a null parent they
        // are world coordinates.
        o.transform.localPosition = new Vector3(x, y, 0);
        if (sprite) o.AddComponent<SpriteRenderer>();
        return o;
    }

    /// <summary>
    /// Adds T and runs set on it at once, then returns the component so the call can be chained, as
    /// the basketball players' list does with .gameObject.
    /// </summary>
    static T With<T>(GameObject o, System.Action<T> set = null) where T : Component, new()
    {
        T c = o.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Adds what Engine.Prefab gives for root to prefabs and returns root itself, so callers go on
    /// working on root.
    /// </summary>
    static GameObject Prefab(GameObject root)
    {
        prefabs.Add(Engine.Prefab(root));
        return root;
    }

    /// <summary>
    /// Numbering starts at 1: Sprites("door", 4) gives blank sprites door1 to door4.
    /// </summary>
    static List<Sprite> Sprites(string name, int count) =>
        Enumerable.Range(1, count).Select(i => new Sprite { name = name + i }).ToList();

    /// <summary>
    /// value becomes the event's float argument and text its string argument. The int argument
    /// stays 0.
    /// </summary>
    static AnimationEvent Event(float time, string function, float value = 0, string text = null) =>
        new AnimationEvent { time = time, functionName = function, floatParameter = value, stringParameter = text };

    static AnimationClip Clip(string name, float length, params AnimationEvent[] events) =>
        new AnimationClip { name = name, length = length, events = events };

    /// <summary>
    /// Every attack clip lasts 0.4 s. The extra events come first, then Attack with the damage at
    /// 0.2 s and AttackOver at the end. For example, Attack("马步重拳2", 9) raises Attack(9) at 0.2 s.
    /// </summary>
    static AnimationClip Attack(string name, float damage, params AnimationEvent[] more) =>
        Clip(name, 0.4f, more.Concat(new[] { Event(0.2f, "Attack", damage), Event(0.4f, "AttackOver") }).ToArray());

    static RuntimeAnimatorController Controller(string name, IEnumerable<AnimationClip> clips) =>
        new RuntimeAnimatorController { name = name, animationClips = clips.ToArray() };

    // Hurt clips hand back control at their end (StartBrain); hurtfly launches at its start.
    static AnimationClip[] Fighter() => new[]
    {
        Clip("idle", 1), Clip("walk", 0.8f), Clip("Run", 0.6f),
        Clip("gethurt1", 0.6f, Event(0.6f, "StartBrain")), Clip("gethurt2", 0.6f, Event(0.6f, "StartBrain")),
        Clip("hurtfly", 1.5f, Event(0, "HurtFly")), Clip("fallground", 0.8f, Event(0.8f, "StartBrain")),
        Clip("Die", 1.5f, Event(1.5f, "Die")),
    };

    /// <summary>
    /// The clips in first go ahead of the shared fighter clips. Since the Animator starts at a
    /// controller's first clip, "PlayerFly" starts on "fly" while "Player" starts on "idle".
    /// </summary>
    static RuntimeAnimatorController PlayerController(string name, params AnimationClip[] first) => Controller(name, first.Concat(Fighter()).Concat(new[]
    {
        Attack("马步冲拳1", 3, Event(0, "PlaySound", 0, "24_sound_GoodSmack1.wav")), Attack("马步冲拳2", 3),
        Attack("马步冲拳3", 5, Event(0.3f, "SpawnAttackFx")), Attack("马步重拳1", 6), Attack("马步重拳2", 9),
        Attack("冲刺轻拳1", 4, Event(0, "Jump", 1)), Attack("冲刺重拳1", 9, Event(0.25f, "AoeAttack")),
        Attack("冲刺铁拳1", 10, Event(0, "RealJump", 1), Event(0, "Isgod"), Event(0.1f, "AttackFire"), Event(0.35f, "Isgod")),
        Clip("holdup", 0.4f, Event(0.1f, "Holdup"), Event(0.4f, "HoldupOver")),
        Clip("throw", 0.4f, Event(0.1f, "Throw")), Clip("下车", 1),
    }));

    /// <summary>
    /// Enemies start at "idle" and get sit, sit2 and angry. The clips in more come last, as the
    /// boss's fly, forward, upattack and wavesword do.
    /// </summary>
    static RuntimeAnimatorController EnemyController(string name, params AnimationClip[] more) =>
        Controller(name, Fighter().Concat(new[] { Clip("sit", 1), Clip("sit2", 1), Clip("angry", 1) }).Concat(more));

    /// <summary>
    /// The order matters. Effects are registered before the player, whose AttackFx looks two of
    /// them up. DataCenter is filled after every Prefab call, so allFx sees them all. The later
    /// Find of "DataCenter" needs it to exist already.
    /// </summary>
    static void Build()
    {
        // Clearing first keeps a second Build from adding to the entries of the one before.
        prefabs.Clear();
        // The same ghost object is the shadow for the afterimages of the player, the boss and the
        // motorbikes, and it is left out of allFx.
        GameObject ghost = Prefab(Obj("ghost", 0, 0));
        foreach (string plain in new[] { "SwordSlash10", "八卦脚环", "盾", "血渍", "爆炸", "冲刺", "拳头火", "拳头烟雾", "attackfx4", "黄环", "封", "flycar" })
            Prefab(Obj(plain, 0, 0));
        // Three prefabs share the 波 component.
        foreach (string wave in new[] { "波", "八卦", "砸击" }) With<波>(Prefab(Obj(wave, 0, 0)));
        With<封印>(Prefab(Obj("封印", 0, 0)));
        With<传送>(Prefab(Obj("传送", 0, 0)));
        With<持续伤害>(Prefab(Obj("龙卷风", 0, 0)));
        With<无敌>(Prefab(Obj("无敌", 0, 0)));
        With<沙雕>(Prefab(Obj("沙雕", 0, 0)), s => s.Animation = Sprites("沙雕", 6));
        With<Sword>(Prefab(Obj("BossSword", 0, 0)));
        // Unlike BossSword, this prefab carries both Sword and Interactive.
        GameObject sword = Prefab(Obj("Sword", 0, 0));
        With<Sword>(sword);
        With<Interactive>(sword);
        GameObject fist = Prefab(Obj("火拳", 0, 0));
        // The only clip raises the 火拳结束 event at its end, at 0.9 s.
        With<Animator>(fist, a => a.controller = Controller("火拳", new[] { Clip("火拳", 0.9f, Event(0.9f, "火拳结束")) }));
        With<火拳>(fist);

        // The player is built as a live object, and only after all its components are added is it
        // registered as a prefab.
        GameObject player = Obj("Player", 0, 0);
        player.tag = "Player";
        Obj("shadow", 0, -1.5f, player.transform);
        Obj("hand", 1.2f, 0.8f, player.transform);
        Obj("head", 0, 1.5f, player.transform);
        Obj("feet", 0, -1, player.transform);
        // "flying part" starts inactive.
        Obj("flying part", 0, -1, player.transform).SetActive(false);
        With<Animator>(player, a => a.controller = PlayerController("Player"));
        With<Player>(player, p =>
        {
            p.health = 200;
            // A second controller whose first clip is "fly", on top of every clip the ground
            // controller has.
            p.Flyanimator = PlayerController("PlayerFly", Clip("fly", 1));
            // First throws if no prefab has the name, so attackfx4 and 拳头火 must stay registered
            // above this point.
            p.AttackFx = new List<GameObject> { prefabs.First(f => f.name == "attackfx4"), prefabs.First(f => f.name == "拳头火") };
        });
        With<Skill>(player);
        With<ActiveBase>(player);
        With<残影>(player, s => s.shadow = ghost);
        Prefab(player);

        GameObject boss = Obj("Boss", 0, 0);
        // The aura starts hidden.
        Obj("aura", 0, 0, boss.transform).SetActive(false);
        Obj("sword hand", 1.5f, 1, boss.transform);
        With<Animator>(boss, a => a.controller = EnemyController("Boss", Clip("fly", 1), Clip("forward", 0.3f), Clip("upattack", 0.5f), Clip("wavesword", 1)));
        With<Boss>(boss, b => b.health = 200);
        With<BossBrain>(boss);
        With<boss残影>(boss, s => s.shadow = ghost);
        Prefab(boss);

        // The car is a prefab that is handed to carSpawn and left out of allFx.
        GameObject car = Prefab(Obj("Car", 0, 0));
        With<Car>(car);

        With<DataCenter>(Obj("DataCenter", 0, 0, null, false), d =>
        {
            // prefabs now holds 27 objects: ghost, 12 plain effects, 3 waves, 8 scripted effects,
            // player, boss and car. Without ghost and car, allFx gets 25, in registration order.
            d.allFx = prefabs.Where(p => p != ghost && p != car).ToList();
            d.AllHat = Sprites("hat", 3);
            d.AllCloth = Sprites("cloth", 3);
        });
        // One blank clip per name in Sounds, in the same order.
        List<AudioClip> clips = Sounds.Select(s => new AudioClip { name = s }).ToList();
        With<AudioCenter>(Obj("AudioCenter", 0, 0, null, false), a => a.Audios = clips);
        With<MapCenter>(Obj("MapCenter", 0, 0, null, false));

        // The camera starts at x = -30, the same x as the intro car.
        GameObject camera = Obj("Main Camera", -30, -8.59f, null, false);
        camera.tag = "MainCamera";
        With<Camera>(camera, c => c.orthographicSize = 10);
        With<MyCamera>(camera, m =>
        {
            // Normal music keeps the default playOnAwake of true, while boss music turns it off.
            m.normalmusic = With<AudioSource>(Obj("normal music", 0, 0, camera.transform, false), s => s.clip = new AudioClip { name = "normal music" });
            m.bossmusic = With<AudioSource>(Obj("boss music", 0, 0, camera.transform, false), s =>
            {
                s.clip = new AudioClip { name = "boss music" };
                s.playOnAwake = false;
            });
        });

        GameObject ui = Obj("UI", 0, 0, null, false);
        GameObject hud = Obj("HUD", 0, 0, ui.transform, false);
        // The health bar starts full.
        With<Slider>(Obj("HealthBar", 0, 0, hud.transform, false), s => s.value = 1);
        With<Slider>(Obj("NormalBar", 0, 0, hud.transform, false));
        // In each panel the text children come first, then "time holder", so the holder's index
        // equals timeAt: 3 for pause, 2 for game over and victory. Program.Panel reads these
        // indices and expects the panels at UI children 1 to 3, after HUD at 0, so this order must
        // not change.
        foreach (var (panel, timeAt) in new[] { ("pause", 3), ("game over", 2), ("victory", 2) })
        {
            GameObject p = Obj(panel, 0, 0, ui.transform, false);
            for (int i = 0; i < timeAt; i++) Obj("text" + i, 0, 0, p.transform, false);
            With<Text>(Obj("time", 0, 0, Obj("time holder", 0, 0, p.transform, false).transform, false));
            // The panels start hidden, so Panel reports "none" until one is shown.
            p.SetActive(false);
        }
        // BaseUi is added after all of its children exist.
        With<BaseUi>(ui);

        GameObject introCar = Obj("汽车", -30, -12);
        GameObject door = Obj("door", 1, 0, introCar.transform);
        With<NormalAnimation>(door, n =>
        {
            n.Animation = Sprites("door", 4);
            // The door frames neither play on start nor destroy the door or the car.
            n.PlayAwake = n.IsDestroy = n.DestroyParent = false;
        });
        With<汽车>(introCar, c => c.轮胎 = new[] { Obj("wheel0", -2, -1, introCar.transform), Obj("wheel1", 2, -1, introCar.transform) });
        GameObject rig = Obj("intro rig", 8, -6, null, false);
        // The rig is at (8, -6), so BeginAnimal is at (8, -6) and Spawnpos at (8, -12) in world
        // terms.
        With<BeginAnimal>(Obj("BeginAnimal", 0, 0, rig.transform), b => b.Spawnpos = Obj("Spawnpos", 0, -6, rig.transform, false).transform);

        With<BackGround>(Obj("BackGround", 0, 0), b => b.dicstance = new Vector2(10, 500));
        // Two look-at points, at x 160 and, for the boss, x 520.
        With<lookatpoint>(Obj("lookatpoint", 160, -12, null, false));
        With<lookatpoint>(Obj("boss lookatpoint", 520, -12, null, false));

        GameObject barrel = Obj("爆炸物件", 18, -13);
        With<爆炸物件>(barrel, b => b.health = 12);
        With<Interactive>(barrel);
        With<ActiveBase>(barrel);
        GameObject kit = Obj("医疗包", 180, -12);
        With<Interactive>(kit);
        With<StaticBase>(kit);

        // Enemies sit along the street at rising x. The arguments after the name are x, y, health
        // and haveskill.
        GameObject walker = Enemy("walker", 35, -12, 30, 0);
        Obj("hat", 0, 1, walker.transform);
        Obj("cloth", 0, 0, walker.transform);
        With<NormalBrain>(walker);
        // Only minimoss gets Attack1, a 0.6 s clip that raises Attack at 0.3 s with a float
        // argument of 0.
        GameObject moss = Enemy("minimoss", 60, -14, 30, 1, Clip("Attack1", 0.6f, Event(0.3f, "Attack")));
        With<Skill>(moss);
        With<minimoss>(moss);
        With<Jump>(Enemy("jumper", 75, -12, 30, 5));
        GameObject pivot = Obj("spinner", 85, -12, null, false);
        // The man is a child of the pivot at (85, -12), so local (2, 0) starts him at world (87,
        // -12).
        With<RotateManBrain>(Enemy("spinning man", 2, 0, 30, 0, null, pivot.transform));
        GameObject rider = Obj("roadman", 92, -9);
        With<Animator>(rider, a => a.controller = EnemyController("roadman"));
        // The rider gets Roadman instead of EnemyBase, and it is also handed to carSpawn as its
        // only roadman.
        With<Roadman>(rider, r => { r.health = 30; r.haveskill = 12; });
        With<ActiveBase>(rider);

        var boys = new List<GameObject>();
        for (int i = 1; i <= 4; i++)
        {
            // x = 95 + 5i and y = -12 - i % 2, so the boys stand at (100, -13), (105, -12), (110,
            // -13) and (115, -12), each with health 100.
            GameObject boy = Enemy("football" + i, 95 + 5 * i, -12 - i % 2, 100, 0);
            for (int c = 0; c < 4; c++) Obj("part" + c, 0, 0, boy.transform);
            With<footboy>(boy);
            boys.Add(boy);
        }
        GameObject ball = Obj("足球", 105, -13);
        // The ball has health 1000 and holds the list of all four boys.
        With<football>(ball, f => { f.health = 1000; f.footballer = boys; });
        With<ActiveBase>(ball);

        GameObject sandman = Enemy("beach man", 140, -12, 30, 0);
        // Unlike the 沙雕 prefab, this copy in the scene does not play on awake, and it is the one
        // the beach man is given.
        GameObject sand = Obj("沙雕", 137, -12);
        With<沙雕>(sand, n =>
        {
            n.Animation = Sprites("沙雕", 6);
            n.PlayAwake = false;
        });
        With<StaticBase>(sand);
        With<BeachManBrain>(sandman, b => b.SandBiuld = sand);

        GameObject spawner = Obj("carSpawn", 150, -3, null, false);
        // The route is relative to the spawner at (150, -3). Entries 4 to 7 become point1 to
        // point4, at world (195, -4), (205, -7), (200, -5) and (210, -2).
        float[,] route = { { 0, 0 }, { 15, 0 }, { 30, 0 }, { 40, 0 }, { 45, -1 }, { 55, -4 }, { 50, -2 }, { 60, 1 } };
        var points = Enumerable.Range(0, 8).Select(i => Obj("waypoint" + i, route[i, 0], route[i, 1], spawner.transform, false).transform).ToList();
        With<carSpawn>(spawner, s =>
        {
            s.car = car;
            s.Carspng = Sprites("car", 3);
            (s.point1, s.point2, s.point3, s.point4) = (points[4], points[5], points[6], points[7]);
            s.roadmans = new List<GameObject> { rider };
        });

        var players = new List<GameObject>();
        // Two basketball players at x 205 and 225. With returns the component, so .gameObject gets
        // back the object for the list.
        foreach (float x in new[] { 205f, 225f }) players.Add(With<basktballer>(Enemy("basktballer", x, -12, 30, 0)).gameObject);
        // The players are set here, not in DataCenter's setup above, because they did not exist
        // yet when that ran.
        GameObject.Find("DataCenter").GetComponent<DataCenter>().Players = players;
        // The ball starts between the two players, at x 215.
        With<篮球>(Obj("篮球", 215, -12));

        for (int i = 1; i <= 2; i++)
        {
            // The bikes stand at x 300 and 350, each with health 20.
            GameObject bike = Enemy("motorbike" + i, 250 + 50 * i, -12, 20, 0);
            With<carbrain>(bike);
            With<AfterImageComponent>(bike, a => a.shadow = ghost);
        }
    }

    /// <summary>
    /// Gives an enemy its controller, with the extra clip appended when one is given, plus
    /// EnemyBase with health and haveskill and then ActiveBase. Callers add each enemy's own brain
    /// afterwards.
    /// </summary>
    static GameObject Enemy(string name, float x, float y, float health, int skill, AnimationClip extra = null, Transform parent = null)
    {
        GameObject e = Obj(name, x, y, parent);
        With<Animator>(e, a => a.controller = extra == null ? EnemyController(name) : EnemyController(name, extra));
        With<EnemyBase>(e, b => { b.health = health; b.haveskill = skill; });
        With<ActiveBase>(e);
        return e;
    }
}
