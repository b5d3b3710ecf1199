// The scenes and prefabs, built in code with only the objects, names, tags, layers and field values
// that the scripts read, and the animation events the scripts' methods stand for.
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Ground's layer and the masks given to the player and to ground enemies are all built from
    /// this value. Changing it in one place keeps them in agreement.
    /// </summary>
    public const int GroundLayer = 8;

    /// <summary>
    /// Keys are the names that Build looks up, both at startup and whenever a script loads a scene.
    /// Each of the first three scenes is a single root with its script and an AudioSource.
    /// </summary>
    static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>
    {
        ["StartScene"] = () => Go("StartScene", null, typeof(global::StartScene), typeof(AudioSource)),
        ["CopyrightScene"] = () => Go("CopyrightScene", null, typeof(global::CopyrightScene), typeof(AudioSource)),
        ["ReplayeScene"] = () => Go("ReplayScene", null, typeof(ReplayScene), typeof(AudioSource)),
        ["LoadScene"] = BuildLoadScene,
        ["GameScene"] = BuildGameScene,
    };

    /// <summary>A fresh engine with the named scene.</summary>
    public static void Start(string scene)
    {
        // Setting sceneLoader to Build sends the scripts' own scene loads through this same table
        // after the reset.
        Engine.Reset();
        Engine.sceneLoader = Build;
        if (!Build(scene)) Console.WriteLine("no scene " + scene);
    }

    static bool Build(string name)
    {
        // An unknown name returns false before the engine is touched.
        if (!scenes.TryGetValue(name, out var build)) return false;
        Engine.Load(build);
        Console.WriteLine("scene " + name + " loaded");
        return true;
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the new object's local position at zero under
    /// its parent, so At can set an exact offset afterwards.
    /// </summary>
    static GameObject Go(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Same as Go, but the object starts with a RectTransform, as UI components expect.
    /// </summary>
    static GameObject Ui(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    static GameObject At(this GameObject go, float x, float y) { go.transform.localPosition = new Vector3(x, y, 0); return go; }

    /// <summary>
    /// The collider is made a trigger before the shape callback runs, and the callback only sets
    /// its size or radius.
    /// </summary>
    static T Trigger<T>(GameObject go, Action<T> shape) where T : Collider2D
    {
        var c = go.AddComponent<T>();
        c.isTrigger = true;
        shape(c);
        return c;
    }

    /// <summary>
    /// An existing Animator is reused, so Anim can be called twice on one object. Each event maps a
    /// state to the methods called when that state ends. A later Ev for the same state replaces the
    /// earlier one.
    /// </summary>
    static Animator Anim(GameObject go, string entry, params (string state, string[] methods)[] events)
    {
        var a = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        a.entry = entry;
        foreach (var (state, methods) in events) a.events[state] = methods;
        return a;
    }

    static (string, string[]) Ev(string state, params string[] methods) => (state, methods);

    static void BuildLoadScene()
    {
        Go("LoadScene", null, typeof(global::LoadScene));
        // RegisterPanel sits under a root Canvas. Its name field gets a Placeholder text child,
        // and its id field is a plain Text.
        var panel = Ui("RegisterPanel", Ui("Canvas", null).transform).AddComponent<RegisterPanel>();
        var field = Ui("nameField", panel.transform, typeof(InputField)).GetComponent<InputField>();
        field.placeholder = Ui("Placeholder", field.transform, typeof(Text)).GetComponent<Text>();
        panel.nameField = field;
        panel.idField = Ui("idField", panel.transform, typeof(Text)).GetComponent<Text>();
    }

    /// <summary>
    /// The order matters. Prefabs are registered before the managers and scripts that load them.
    /// The joystick is built before the player that holds it, and the enemies come last because
    /// they take the player as their target.
    /// </summary>
    static void BuildGameScene()
    {
        Prefabs();
        foreach (var t in new[] { typeof(SkillManager), typeof(ItemManager), typeof(ItemInfoManager), typeof(EffectManager), typeof(EnemyManager) })
            Go(t.Name, null, t);
        var golds = Go("GoldManager", null, typeof(GoldManager)).GetComponent<GoldManager>();
        // Coins of value 10, 5 and 1 are separate prefabs, each built by Coin.
        golds.p10 = Coin(10); golds.p5 = Coin(5); golds.p1 = Coin(1);

        // A 60 by 1 box centered at (8, -0.5) spans x from -22 to 38 with its top at y 0. The
        // player at y 0.16, with body radius 0.16, rests exactly on it.
        var ground = Go("Ground", null, typeof(BoxCollider2D)).At(8, -0.5f);
        ground.layer = GroundLayer; ground.tag = "Ground";
        ground.GetComponent<BoxCollider2D>().size = new Vector2(60, 1);
        // The wall stands from y 0 to 3 at x -8. Wall.width repeats the collider's 0.5 width.
        var wall = Go("Wall", null, typeof(BoxCollider2D), typeof(Wall)).At(-8, 1.5f);
        wall.tag = "Wall";
        wall.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 3);
        wall.GetComponent<Wall>().width = 0.5f;
        Trigger<BoxCollider2D>(Go("OutLine", null, typeof(OutLine)).At(-6.5f, 0.5f), c => c.size = Vector2.one);
        var spring = Go("Spring", null, typeof(Spring)).At(-4.5f, 0.1f);
        Trigger<BoxCollider2D>(spring, c => c.size = new Vector2(0.6f, 0.2f));
        // The points are children placed ±3 from the spring, at world x -7.5 and -1.5.
        spring.GetComponent<Spring>().enemyPointLeft = Go("enemyPointLeft", spring.transform).At(-3, 0.1f);
        spring.GetComponent<Spring>().enemyPointRight = Go("enemyPointRight", spring.transform).At(3, 0.1f);
        var chest = Go("Chest", null, typeof(SpriteRenderer), typeof(AudioSource), typeof(Chest)).At(3, 0.25f);
        Trigger<CircleCollider2D>(chest, c => c.radius = 0.5f);
        Anim(chest, "small_chest_normal", Ev("small_chest_open", "Do"), Ev("big_chest_open", "Do"));
        chest.GetComponent<Chest>().priceSprite = Go("price", chest.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        var weapon = Go("WeaponIcon", null, typeof(SpriteRenderer), typeof(WeaponIcon)).At(6, 0.3f);
        Trigger<BoxCollider2D>(weapon, c => c.size = new Vector2(0.4f, 0.4f));
        weapon.GetComponent<WeaponIcon>().weaponName = "Pistol_Gold";
        Go("MidScene", null, typeof(SpriteRenderer), typeof(MidScene)).At(8, 2);
        // With gravity 0 the cube stays at (-2, 4) until something moves it.
        Go("Cube", null, typeof(Rigidbody2D), typeof(CubeGo)).At(-2, 4).GetComponent<Rigidbody2D>().gravityScale = 0;
        Go("WeaponTest", null, typeof(WeaponTest));

        BuildUICanvas();
        var joystick = BuildJoystick();
        var player = BuildPlayer(joystick);
        BuildFloatCanvas();
        BuildEnemies(player);
    }

    static Joystick BuildJoystick()
    {
        // The joystick sits at (150, 150) in UI units. radius and aRadius are both 50, and its
        // thumb is a child Button.
        var go = Ui("Joystick", null, typeof(Image), typeof(Joystick)).At(150, 150);
        Ui("thumb", go.transform, typeof(Image), typeof(Button));
        var j = go.GetComponent<Joystick>();
        j.radius = 50; j.aRadius = 50;
        j.background = go.GetComponent<Image>();
        j.debugText = Ui("debugText", go.transform, typeof(Text)).GetComponent<Text>();
        return j;
    }

    static GameObject BuildPlayer(Joystick joystick)
    {
        var go = Go("Player", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(AudioSource), typeof(Player)).At(0, 0.16f);
        go.tag = "Player";
        // The light 0.1 mass means impulses on the player move it strongly.
        go.GetComponent<Rigidbody2D>().mass = 0.1f;
        // One array is shared by the three shot states, so standing, running and jumping shots all
        // call M1911_Attack.
        string[] shot = { "M1911_Attack" };
        var animator = Anim(go, "suit_idle", Ev("suit_stand_shot", shot), Ev("suit_run_shot", shot), Ev("suit_jump_shot", shot),
            Ev("suit_m1911_sxsj", "M1911_SXSJ_AttackRight", "M1911_SXSJ_AttackLeft"), Ev("suit_m1911_ap", "M1911_AP"),
            Ev("suit_m1911_boom", "M1911_Boom"), Ev("suit_gold_sx", "Gold_SX"), Ev("suit_normal_reHpEP", "Anim_ReMaxHpEp10P"),
            Ev("suit_dead", "Dead"));
        // The "repel" trigger switches the animator to suit_repel.
        animator.transitions["repel"] = "suit_repel";
        var body = Go("body", go.transform, typeof(CircleCollider2D));
        // The child collider is tagged Player as well, so a tag check on whichever collider was
        // touched finds it.
        body.tag = "Player";
        body.GetComponent<CircleCollider2D>().radius = 0.16f;
        body.GetComponent<CircleCollider2D>().friction = 0; // the player sets its own velocity: friction doesn't change it
        Go("bloodPoint", go.transform).At(0, 0.3f);
        // checkPoint sits at -0.16, the bottom of the body circle, which is where the feet touch
        // the ground.
        Go("checkPoint", go.transform).At(0, -0.16f);
        var p = go.GetComponent<Player>();
        p.rightAp = Go("rightAp", go.transform).At(0.3f, 0.05f).transform;
        p.leftAp = Go("leftAp", go.transform).At(-0.3f, 0.05f).transform;
        p.name = "赵C";
        p.attribute = new Player.PlayerAttribute
        {
            hp = 100, maxHp = 100, ep = 100, maxEp = 100, sHp = 1, sEp = 1, demageValue = 10, floatDemage = 0.1f,
            critRate = 0.1f, cirtScale = 1.5f, moveSpeed = 2, jumpHeight = 5,
        };
        p.layerMask = 1 << GroundLayer;
        p.joystick = joystick;
        return go;
    }

    /// <summary>
    /// Slot names continue from the given start: ("solt", b, 4, 4) makes solt4 to solt7, which
    /// keeps names unique across the two skill panels.
    /// </summary>
    static GameObject[] Slots(string prefix, Transform parent, int from, int count, string tag = "Untagged")
    {
        var slots = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            slots[i] = Ui(prefix + (from + i), parent, typeof(Image));
            slots[i].tag = tag;
        }
        return slots;
    }

    static void BuildUICanvas()
    {
        var canvas = Ui("UICanvas", null, typeof(Canvas), typeof(CanvasGroup), typeof(UICanvas)).GetComponent<UICanvas>();
        var controller = Ui("ControllerPanel", canvas.transform, typeof(ControllerPanel)).GetComponent<ControllerPanel>();
        canvas.controllerPanel = controller;

        var info = Ui("infoPanel", controller.transform, typeof(ControllerPlayerInfoPanel));
        Anim(Ui("playerImage", info.transform, typeof(Image), typeof(AudioSource)), "head_idle");
        Ui("playerName", info.transform, typeof(Text));
        Ui("playerMoney", info.transform, typeof(Text));
        controller.infoPanel = info.GetComponent<ControllerPlayerInfoPanel>();

        var attack = Ui("attackPanel", controller.transform, typeof(ControllerPlayerAttackPanel)).GetComponent<ControllerPlayerAttackPanel>();
        controller.attackPanel = attack;
        var cButton = Ui("cButton", attack.transform, typeof(Image), typeof(CanvasGroup), typeof(AttackButtonX));
        // This gives cButton the same three "part" children as the SkillButton prefab, without
        // zeroing the third one's fill.
        Slots("part", cButton.transform, 0, 3);
        var a = Ui("skillButtonsAPanel", attack.transform, typeof(CanvasGroup));
        var b = Ui("skillButtonsBPanel", attack.transform, typeof(CanvasGroup));
        var bGroup = b.GetComponent<CanvasGroup>();
        // Panel B starts invisible and lets rays through, so Click reports "blocked" for anything
        // inside it until a script turns it back on.
        bGroup.alpha = 0; bGroup.interactable = false; bGroup.blocksRaycasts = false;
        // Slots 0 to 3 sit in panel A and 4 to 7 in panel B. Slot 8 sits straight under the attack
        // panel and holds aButton. Of the nine skillButtons, only index 8 is set here.
        var solts = new List<GameObject>(Slots("solt", a.transform, 0, 4));
        solts.AddRange(Slots("solt", b.transform, 4, 4));
        solts.Add(Ui("solt8", attack.transform));
        attack.skillButtonSolts = solts.ToArray();
        var aButton = Ui("aButton", solts[8].transform, typeof(Image), typeof(CanvasGroup), typeof(AttackButtonX)).GetComponent<AttackButtonX>();
        // aButton starts cooled, so it is usable at once.
        aButton.cooled = true;
        attack.skillButtons = new AttackButtonX[9];
        attack.skillButtons[8] = aButton;
        attack.grayMaterial = new Material { name = "gray" };
        attack.normalMaterial = new Material { name = "normal" };

        var status = Ui("statusPanel", controller.transform, typeof(ControllerPlayerStatusPanel)).GetComponent<ControllerPlayerStatusPanel>();
        controller.statusPanel = status;
        Ui("Text", Ui("hpBar", status.transform, typeof(Slider)).transform, typeof(Text));
        Ui("Text", Ui("ePBar", status.transform, typeof(Slider)).transform, typeof(Text));
        status.itemSolts = new List<GameObject>(Slots("itemSolt", Ui("itemList", status.transform, typeof(GridLayoutGroup)).transform, 0, 4));

        // The player panel is parked at x -2000, off-screen, until something moves it.
        var panel = Ui("PlayerPanel", canvas.transform, typeof(AudioSource), typeof(PlayerPanel)).At(-2000, 0).GetComponent<PlayerPanel>();
        canvas.playerPanel = panel;
        var skills = Ui("skillsPanel", panel.transform, typeof(CanvasGroup), typeof(PlayerSkillsPanel)).GetComponent<PlayerSkillsPanel>();
        panel.playerSkillsPanel = skills;
        var selected = Ui("selectedSkills", skills.transform);
        Ui("preS", selected.transform);
        skills.skillSolts = Slots("skillSolt", selected.transform, 0, 8, "UI_SkillSolt");
        skills.iconSolts = Slots("iconSolt", Ui("icons", skills.transform).transform, 0, 16);

        var items = Ui("itemsPanel", panel.transform, typeof(CanvasGroup), typeof(ItemsPanel)).GetComponent<ItemsPanel>();
        panel.playerItemsPanel = items;
        var iGroup = items.GetComponent<CanvasGroup>();
        // The items panel starts hidden and non-blocking, the same way as skill panel B.
        iGroup.alpha = 0; iGroup.interactable = false; iGroup.blocksRaycasts = false;
        items.itemSolts = new List<GameObject>(Slots("itemSolt", Ui("bag", items.transform).transform, 0, 16, "UI_ItemSolt"));
        items.itemSSolts = new List<GameObject>(Slots("itemSSolt", Ui("equip", items.transform).transform, 0, 4, "UI_ItemSSolt"));
        items.preSolts = Ui("preSolts", items.transform);
        items.itemNameText = Ui("itemName", items.transform, typeof(Text)).GetComponent<Text>();
        items.itemDesText = Ui("itemDes", items.transform, typeof(Text)).GetComponent<Text>();
    }

    static void BuildFloatCanvas()
    {
        var fc = Go("FloatCanvas", null, typeof(FloatCanvas)).GetComponent<FloatCanvas>();
        fc.floatCamera = Go("FloatCamera", fc.transform, typeof(Camera)).At(8, 2).GetComponent<Camera>();
        fc.floatCanvas = Ui("Canvas", fc.transform, typeof(Canvas)).GetComponent<Canvas>();
        ((RectTransform)fc.floatCanvas.transform).sizeDelta = new Vector2(1920, 1080);
        // Every NumberTypeX name other than None must have a public field named "pre" plus the
        // name plus "Number". If one lacks it, GetField returns null and SetValue throws.
        foreach (string n in Enum.GetNames(typeof(FloatCanvas.NumberTypeX)))
            if (n != "None") typeof(FloatCanvas).GetField("pre" + n + "Number").SetValue(fc, Floating(n + "Number", typeof(Text), typeof(FloatDemage)));
        fc.preAlsoSymbol = Floating("AlsoSymbol", typeof(FloatSymbol));
        fc.preQuestionmarkSymbol = Floating("QuestionmarkSymbol", typeof(FloatSymbol));
        fc.preSkullSymnol = Floating("SkullSymbol", typeof(FloatSymbol));
    }

    /// <summary>A number or symbol: its child's animation ends with Anim_Destory.</summary>
    static GameObject Floating(string name, params Type[] types)
    {
        var go = Engine.Prefab(name);
        // The root has no components of its own; the "value" child carries the given types and the
        // animator.
        Anim(Ui("value", go.transform, types), "float", Ev("float", "Anim_Destory"));
        return go;
    }

    static Gold Coin(int value)
    {
        var go = Engine.Prefab("Gold" + value, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Gold), typeof(BehaviorTree));
        go.tag = "SceneC";
        // Coins match Recover: mass 4, a 0.05 solid circle on the root and a 0.2 pickup trigger on
        // "pick", tagged SceneC.
        go.GetComponent<Rigidbody2D>().mass = 4;
        go.AddComponent<CircleCollider2D>().radius = 0.05f;
        Trigger<CircleCollider2D>(Go("pick", go.transform), c => c.radius = 0.2f);
        // The coin's behavior tree is a single AGoldFollow task, with no selector around it.
        go.GetComponent<BehaviorTree>().root = new AGoldFollow();
        var gold = go.GetComponent<Gold>();
        // dis 3 and moveSpeed 4 are the same for all three coin values; only value differs.
        gold.dis = 3; gold.moveSpeed = 4; gold.value = value;
        return gold;
    }
}
