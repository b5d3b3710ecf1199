// The prefabs under every path src/ loads with Resources.Load, and the enemies with their behavior trees.
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly string[] itemNames =
    {
        "BloodCup", "BloodShoes", "Boomerang", "CiHuan", "CrystalBottle", "Dice", "FireShoes", "LeeKnife", "Mine",
        "Mirror", "MonsterTooth", "Purse", "QuickShoes", "RedBugle", "RedCrystal", "StrongFruit", "YellowTin",
    };

    /// <summary>
    /// The prefab is stored in Resources.prefabs under the path that the game later loads. The
    /// assignment expression yields the stored value, which is cast back, so callers can keep
    /// chaining on the same prefab.
    /// </summary>
    static GameObject Register(string path, GameObject prefab) => (GameObject)(Resources.prefabs[path] = prefab);

    /// <summary>
    /// The bullet gets a 0.2 by 0.1 trigger box and its travel distance, speed and scale. Its
    /// knockback distance repleDis defaults to 0.3, which a caller may raise afterwards, as the AP
    /// bullet does. The prefab is registered under its own name, so its load path equals that name.
    /// </summary>
    static GameObject Bullet(string name, float distance, float speed, float scale)
    {
        var go = Engine.Prefab(name, typeof(SpriteRenderer), typeof(PlayerBullet));
        Trigger<BoxCollider2D>(go, c => c.size = new Vector2(0.2f, 0.1f));
        var b = go.GetComponent<PlayerBullet>();
        b.distance = distance; b.speed = speed; b.scale = scale; b.repleDis = 0.3f;
        return Register(name, go);
    }

    /// <summary>
    /// A zero size means no collider at all; Crystal and the visual-only effects rely on that. The
    /// prefab is not registered here. Some effects are reachable only through a field of another
    /// prefab, and the caller registers the rest.
    /// </summary>
    static GameObject Effect(string name, Vector2 size, params Type[] types)
    {
        var go = Engine.Prefab(name, typeof(SpriteRenderer));
        foreach (var t in types) go.AddComponent(t);
        if (size != Vector2.zero) Trigger<BoxCollider2D>(go, c => c.size = size);
        return go;
    }

    /// <summary>
    /// Runs first in BuildGameScene. The four item effects are built before the item loop because
    /// the loop wires them into the item classes.
    /// </summary>
    static void Prefabs()
    {
        var button = Register("SkillButton", Engine.Prefab("SkillButton", typeof(Image), typeof(CanvasGroup), typeof(AttackButtonX)));
        button.tag = "Skill";
        // The button gets three "part" images. Setting the third one's fillAmount to zero makes it
        // start empty.
        Slots("part", button.transform, 0, 3)[2].GetComponent<Image>().fillAmount = 0;
        Register("SkillIcon", Engine.Prefab("SkillIcon", typeof(Image), typeof(CanvasGroup), typeof(SkillIcon))).tag = "UI_SkillButton";
        var icon = Register("ItemIcon", Engine.Prefab("ItemIcon", typeof(Image), typeof(CanvasGroup), typeof(ItemIcon)));
        icon.tag = "UI_ItemIcon";
        // The icon's mask is its own child image named "mask", assigned straight into the ItemIcon
        // field.
        icon.GetComponent<ItemIcon>().mask = Ui("mask", icon.transform, typeof(Image)).GetComponent<Image>();
        Register("ItemDropIcon", Effect("ItemDropIcon", new Vector2(0.4f, 1.6f), typeof(ItemDropIcon)));

        // This effect is never registered. Items reach it only through Boomerang.preBoom; the same
        // holds for the knife, fire and crystal effects below.
        var boom = Effect("BoomerangEffect", new Vector2(0.3f, 0.3f), typeof(BoomerangEffect)).GetComponent<BoomerangEffect>();
        boom.distance = 3; boom.time = 0.5f;
        var knife = Effect("LeeKnifeEffect", new Vector2(0.4f, 0.4f), typeof(LeeKnifeEffect)).GetComponent<LeeKnifeEffect>();
        knife.distance = 3; knife.time = 0.3f;
        var fire = Effect("FireEffect", new Vector2(1, 0.5f), typeof(FireEffect));
        var crystal = Effect("Crystal", Vector2.zero);
        foreach (string name in itemNames)
        {
            // Builds the path "Items/" plus the name, for example "Items/Dice". The object carries
            // an Image, the item's own class found by name, and ItemButton.
            var item = Register("Items/" + name, Engine.Prefab(name, typeof(Image), Type.GetType(name + ", Game"), typeof(ItemButton)));
            // Each item gets a "cool" child image whose fill starts at zero.
            Ui("cool", item.transform, typeof(Image)).GetComponent<Image>().fillAmount = 0;
            // The item component is matched by its concrete class. Only these four classes get an
            // effect prefab; every other item, or a null component, matches no case and is left
            // unwired.
            switch (item.GetComponent<ItemBase>())
            {
                case Boomerang b: b.preBoom = boom.gameObject; break;
                case LeeKnife l: l.preKnife = knife.gameObject; break;
                case FireShoes f: f.preFire = fire; break;
                case RedCrystal r: r.preCrystal = crystal; break;
            }
        }

        // M1911 and Gold bullets differ only in scale: 1 against 1.2.
        Bullet("BulletM1911", 5, 10, 1);
        Bullet("BulletGold", 5, 10, 1.2f);
        // The AP bullet goes farther and faster (6 and 12 against 5 and 10) and is drawn 1.5 times
        // as large. It sets trs and repel and knocks back 0.5 instead of the default 0.3.
        var ap = Bullet("BulletM1911AP", 6, 12, 1.5f).GetComponent<PlayerBullet>();
        ap.trs = true; ap.repel = true; ap.repleDis = 0.5f;
        // The animator and M1911Boom sit on a child named "boom", not on the bullet. When that
        // child's m1911_boom state ends, it calls DestoryX.
        Anim(Go("boom", Bullet("BulletM1911Boom", 4, 8, 3).transform, typeof(M1911Boom)), "m1911_boom", Ev("m1911_boom", "DestoryX"));
        // This bullet has a 1 by 1 trigger. It ends itself through DestoryThis at the end of its
        // gold_sx_bullet animation.
        Anim(Register("Gold_SX_Bullet", Effect("Gold_SX_Bullet", Vector2.one, typeof(GoldSXBullet))), "gold_sx_bullet", Ev("gold_sx_bullet", "DestoryThis"));
        Register("Gold_SX_Effect", Effect("Gold_SX_Effect", Vector2.zero));
        Register("Gold_JJ_Effect", Effect("Gold_JJ_Effect", Vector2.zero));
        // Gold360 has no sprite or collider of its own. The bullet it spawns is an unregistered
        // effect held only in pObj, with a 0.2 square trigger.
        var gold360 = Register("Gold360", Engine.Prefab("Gold360", typeof(Gold360)));
        gold360.GetComponent<Gold360>().pObj = Effect("Gold360Bullet", new Vector2(0.2f, 0.2f), typeof(Gold360Bullet));
        Anim(Register("SuitFlashShadow", Effect("SuitFlashShadow", Vector2.zero, typeof(PlayerFlashShadow))), "suit_flash_shadow", Ev("suit_flash_shadow", "Destory"));
        Register("SuitSpeed", Effect("SuitSpeed", Vector2.zero));
        Register("NinjaSmoking", Effect("NinjaSmoking", Vector2.zero));
        // Recover is built the same way as the gold coins in Coin. A small 0.05 solid circle on
        // the root lets it rest on the ground. A separate 0.2 trigger on the "pick" child gives
        // the wider pickup area.
        var recover = Register("Recover", Engine.Prefab("Recover", typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Recover)));
        recover.tag = "SceneC";
        recover.GetComponent<Rigidbody2D>().mass = 4; // a Blast impulse of up to 5 then moves it no faster than the player
        recover.AddComponent<CircleCollider2D>().radius = 0.05f;
        Trigger<CircleCollider2D>(Go("pick", recover.transform), c => c.radius = 0.2f);
    }

    /// <summary>
    /// The enemy is a root object at (x, y) with a kinematic body, so physics does not push it. Its
    /// idle animation plays first, and the end of its "_dead" state calls OnDeadEnd. Its type is
    /// Fly only when T derives from FlyEnemy; otherwise it is Ground.
    /// </summary>
    static T Enemy<T>(string name, float x, float y, GameObject player, EnemyBase.AttackType attackType, EnemyBase.EnemyAttribute attribute) where T : EnemyBase
    {
        var go = Go(name, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(T), typeof(BehaviorTree)).At(x, y);
        go.tag = "Enemy";
        go.GetComponent<Rigidbody2D>().isKinematic = true;
        Anim(go, name + "_idle", Ev(name + "_dead", "OnDeadEnd"));
        Trigger<CircleCollider2D>(Go("body", go.transform), c => c.radius = 0.2f);
        Trigger<BoxCollider2D>(Go("attack", go.transform), c => c.size = new Vector2(1.2f, 0.6f));
        var e = go.GetComponent<T>();
        e.name = name; e.target = player; e.attackType = attackType; e.openSpy = true;
        e.type = typeof(FlyEnemy).IsAssignableFrom(typeof(T)) ? EnemyBase.EnemyType.Fly : EnemyBase.EnemyType.Ground;
        // Every enemy starts at full health, whatever hp the caller passed.
        attribute.hp = attribute.maxHp;
        e.attribute = attribute;
        e.bloodPoint = Go("bloodPoint", go.transform).At(0, 0.35f).transform;
        var bar = Go("hpBar", go.transform).At(0, 0.5f);
        // Only more than 300 max hp gets the eight-sprite bar. The Monster at 1000 gets it;
        // exactly 300, or the thin at 120, gets the single bar.
        if (attribute.maxHp > 300)
        {
            var multiple = bar.AddComponent<MultipleHpBar>();
            multiple.sprites = new SpriteRenderer[8];
            for (int i = 0; i < 8; i++) multiple.sprites[i] = Go("bar" + i, bar.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            e.hpBar = multiple;
        }
        else
        {
            var single = bar.AddComponent<SingleHpBar>();
            single.sprite = Go("bar", bar.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            e.hpBar = single;
        }
        // Gold drop and the hp and mp rewards are the same for every enemy.
        e.gold = 17; e.reHp = 10; e.reMp = 10;
        // Only ground enemies get a mask: 1 << 8 = 256, matching the Ground object's layer.
        if (e is GroundEnemy g) g.groundLayerMask = 1 << GroundLayer;
        return e;
    }

    /// <summary>
    /// Builds the chase branch: CAction must hold, then AFloat, then AMove, using the given move
    /// animation and the enemy's "_idle" state. The thin and the mosquito share it. The ninja
    /// builds its own version with AFlash before AMove.
    /// </summary>
    static Task Spotted(GameObject go, GameObject player, string move) => new Sequence(
        new CAction { enemyObj = go, targetObj = player }, new AFloat(),
        new AMove { enemyObj = go, targetObj = player, AnimMove = move, AnimIdle = go.name + "_idle" });

    /// <summary>
    /// Enemies are placed 4 apart along x, from 12 to 24, all to the right of the player at 0. The
    /// mosquito flies at y 2.
    /// </summary>
    static void BuildEnemies(GameObject player)
    {
        var ninja = Enemy<GroundEnemy>("ninja", 12, 0.2f, player, EnemyBase.AttackType.CloseRange,
            new EnemyBase.EnemyAttribute { maxHp = 100, demage = 25, floatDemage = 0.2f, spyDistance = 4, moveSpeed = 1 });
        // A Selector runs its children in order and stops at the first that succeeds, and a
        // Sequence stops at the first child that fails. So the ninja tries the CEscape branch
        // (enemyHpP 0.3) first, then a close attack, then the chase with a flash, then AJump, and
        // falls back to ASpy.
        ninja.GetComponent<BehaviorTree>().root = new Selector(
            new Sequence(new CEscape { enemyHpP = 0.3f }, new ANinjaEscape()),
            new Sequence(new CCloseAttack(), new ACloseAttack()),
            new Sequence(new CAction { enemyObj = ninja.gameObject, targetObj = player }, new AFloat(),
                new AFlash { enemy = ninja.gameObject, target = player },
                new AMove { enemyObj = ninja.gameObject, targetObj = player, AnimMove = "ninja_move", AnimIdle = "ninja_idle" }),
            new AJump(),
            new ASpy { enemyObj = ninja.gameObject, animSpyName = "ninja_move" });

        var thin = Enemy<Thin>("thin", 16, 0.2f, player, EnemyBase.AttackType.LongRange,
            new EnemyBase.EnemyAttribute { maxHp = 120, demage = 13, floatDemage = 0.2f, spyDistance = 5, longRangeAttackDistance = 3, minLongAttackDistance = 1, moveSpeed = 1 });
        // canThrow is set so that the throw branch below can act.
        thin.canThrow = true;
        // The brick is a child at (0.4, 0.3) with its own trigger of 0.3 square.
        var brick = Go("ThinBrick", thin.transform, typeof(Rigidbody2D), typeof(ThinBrick)).At(0.4f, 0.3f);
        brick.GetComponent<Rigidbody2D>().isKinematic = true; // a body of its own: its touches are not the thin's
        Trigger<BoxCollider2D>(brick, c => c.size = new Vector2(0.3f, 0.3f));
        // The thin prefers a close attack. It throws only when CAttack holds, waiting 2 seconds
        // with a throw-end time of 0.5, and chases otherwise.
        thin.GetComponent<BehaviorTree>().root = new Selector(
            new Sequence(new CCloseAttack(), new ACloseAttack()),
            new Sequence(new CAttack { enemyObj = thin.gameObject, targetObj = player },
                new AThrow { enemyObj = thin.gameObject, targetObj = player, animPreThrow = "thin_prethrow", animThrow = "thin_throw", waitTime = 2f, animThrowEndTime = 0.5f }),
            Spotted(thin.gameObject, player, "thin_move"),
            new AJump(),
            new ASpy { enemyObj = thin.gameObject, animSpyName = "thin_move" });

        // A FlyEnemy, so its type becomes Fly and it gets no ground mask.
        var mosquito = Enemy<FlyEnemy>("mosquito", 20, 2, player, EnemyBase.AttackType.LongRange,
            new EnemyBase.EnemyAttribute { maxHp = 80, demage = 5, spyDistance = 5, longRangeAttackDistance = 3.5f, moveSpeed = 1 });
        // xPoint marks where the shot starts, offset 0.3 right and 0.1 down from the mosquito's
        // origin.
        var xPoint = Go("xPoint", mosquito.transform).At(0.3f, -0.1f);
        // The ray prefab is not registered, so only AXShot reaches it through preRay. Its visible
        // sprite is the child "ray", and it runs for 0.3.
        var ray = Engine.Prefab("XRay", typeof(RayEffect));
        ray.GetComponent<RayEffect>().obj = Go("ray", ray.transform, typeof(SpriteRenderer));
        ray.GetComponent<RayEffect>().time = 0.3f;
        // The mosquito first lines up on y with AYAixs, then fires AXShot. It chases when not in
        // attack range and spies otherwise.
        mosquito.GetComponent<BehaviorTree>().root = new Selector(
            new Sequence(new CAttack { enemyObj = mosquito.gameObject, targetObj = player },
                new AYAixs { enemyObj = mosquito.gameObject, targetObj = player },
                new AXShot { preRay = ray, xPoint = xPoint }),
            Spotted(mosquito.gameObject, player, "mosquito_fly"),
            new ASpy { enemyObj = mosquito.gameObject, animSpyName = "mosquito_fly" });

        // The Monster's tree has only two branches: AXAixs when CAttack holds, and AAction
        // otherwise. It has no chase or spy.
        var monster = Enemy<Monster>("Monster", 24, 0.2f, player, EnemyBase.AttackType.LongRange,
            new EnemyBase.EnemyAttribute { maxHp = 1000, demage = 50, spyDistance = 4, longRangeAttackDistance = 4, moveSpeed = 0.5f });
        monster.GetComponent<BehaviorTree>().root = new Selector(
            new Sequence(new CAttack { enemyObj = monster.gameObject, targetObj = player }, new AXAixs { enemyObj = monster.gameObject, targetObj = player }),
            new AAction());
    }
}
