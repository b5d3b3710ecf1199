// The enemy jobs driven through GameScene, then the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Fires one shot by clicking the attack button through the host's click command; the kill test
    /// repeats it until thin is dead.
    /// </summary>
    const string Shoot = "click UICanvas/ControllerPanel/attackPanel/solt8/aButton";

    /// <summary>The root's child at branch of an enemy's tree, or that Sequence's child at index.</summary>
    static T TaskOf<T>(string enemy, int branch, int index = -1) where T : Task
    {
        // Casts without checks, so a wrong branch, an index past the Sequence's children or a
        // child that is no ParentTask throws instead of failing an assert.
        var child = ((ParentTask)Get<BehaviorTree>(enemy).root).children[branch];
        return (T)(index < 0 ? child : ((ParentTask)child).children[index]);
    }

    /// <summary>
    /// Counts root objects with that name; the bool test on g leaves out objects already marked
    /// destroyed, so spawned loot is counted by its clone name.
    /// </summary>
    static int Roots(string name) => Engine.roots.Count(g => g.name == name && g);

    /// <summary>
    /// Damages through the same SendMessage of Msg_DeHP that a hit uses, with the white number
    /// type.
    /// </summary>
    static void Hurt(string enemy, int value) =>
        Find(enemy).SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter { value = value, type = FloatCanvas.NumberType.White });

    [Fact]
    public void ThinShotDownDropsItsLootAndGoesAfterItsDeadClip()
    {
        Start("GameScene");
        Run("wait 0.02", "touch 200 150", "call Joystick OnPointerDown", "wait 3.5", "touch", "call Joystick OnPointerUP", "wait 3");
        var thin = Get<Thin>("thin");
        int dead = 0;
        EnemyManager.instance.OnEnemyDead += () => dead++;
        // At most 20 shots with up to 15 frames after each; both loops stop once hp reaches 0, so
        // the asserts see the state just after death.
        for (int shot = 0; shot < 20 && thin.attribute.hp > 0; shot++)
        {
            Run(Shoot);
            for (int f = 0; f < 15 && thin.attribute.hp > 0; f++) Engine.Step();
        }
        Assert.True(thin.attribute.hp <= 0);
        Assert.Equal(thin.attribute.hp, ((SingleHpBar)thin.hpBar).curHP);
        Assert.Equal(1, dead);
        Assert.DoesNotContain(thin, EnemyManager.instance.enemyBaseList);
        Assert.False(thin.aiTree.enabled);
        Assert.False(Find("thin/attack").activeSelf);
        Assert.False(Find("thin/hpBar").activeSelf);
        Assert.Equal(new[] { 1, 1, 2, 1 }, new[] { Roots("Gold10(Clone)"), Roots("Gold5(Clone)"), Roots("Gold1(Clone)"), Roots("Recover(Clone)") });
        // A hit during the dead clip drops nothing more.
        Hurt("thin", 10);
        Assert.Equal((1, 1), (dead, Roots("Recover(Clone)")));
        Run("wait 0.04");
        // Object's == counts a destroyed object as null, so this holds once the queued Destroy has
        // run at the end of a frame.
        Assert.True(thin == null);
    }

    [Fact]
    public void NinjaSpotsFlashesBesideThePlayerAndEscapesWhenLow()
    {
        Start("GameScene");
        Run("wait 0.02", "put Player 9 0.16");
        bool also = false;
        for (int f = 0; f < 5 && !also; f++)
        {
            Engine.Step();
            also = Find("FloatCanvas/Canvas/AlsoSymbol(Clone)") != null;
        }
        Assert.True(also);
        Run("wait 1.1");
        var ninja = Get<EnemyBase>("ninja");
        float px = Player.instance.transform.position.x;
        // After the flash the ninja stands 0.6 from the player on x, to two decimal places.
        Assert.Equal(0.6f, Math.Abs(ninja.transform.position.x - px), 2);
        Assert.True(ninja.InCloseAttackRange());

        // 20 is below the escape threshold of 30 that CEscape uses, so the ninja escapes about 4
        // units along x.
        ninja.attribute.hp = 20;
        float x = ninja.transform.position.x;
        Run("wait 1.1");
        Assert.InRange(Math.Abs(ninja.transform.position.x - x), 3.9f, 4.1f);
        Assert.Equal(50, ninja.attribute.hp);
    }

    [Fact]
    public void ThinInTheAirSpotsOnceAndKeepsItsJump()
    {
        Start("GameScene");
        // Moves ninja, mosquito and Monster far off, so any symbol on the canvas can only come
        // from thin, which is placed 2 up.
        Run("wait 0.02", "put ninja 40 5", "put mosquito 44 5", "put Monster 48 5", "put thin 3 2");
        var symbols = new HashSet<GameObject>();
        Transform canvas = Find("FloatCanvas/Canvas").transform;
        // Collects every canvas child seen over 15 frames; the set holds each object once, so a
        // symbol shown again as a new object counts twice.
        for (int f = 0; f < 15; f++)
        {
            Engine.Step();
            for (int i = 0; i < canvas.childCount; i++) symbols.Add(canvas.GetChild(i).gameObject);
        }
        Assert.Single(symbols);
        Assert.True(Get<Animator>("thin").GetCurrentAnimatorStateInfo(0).IsName("Thin_AJump"));
    }

    [Fact]
    public void ConditionsAndRangesFollowTheirDistances()
    {
        Start("GameScene");
        Run("wait 0.02");
        Vector3 p = Player.instance.transform.position;
        var ninja = Get<GroundEnemy>("ninja");
        var spy = TaskOf<CAction>("ninja", 2, 0);
        // Spy range is 4 on x: 3.9 succeeds and 4.1 fails. With openSpy off the condition succeeds
        // at any distance.
        ninja.transform.position = p + new Vector3(3.9f, 0, 0);
        Assert.Equal(TaskStatus.Success, spy.OnUpdate());
        Assert.True(ninja.InSpyRange());
        ninja.transform.position = p + new Vector3(4.1f, 0, 0);
        Assert.Equal(TaskStatus.Failure, spy.OnUpdate());
        Assert.False(ninja.InSpyRange());
        ninja.openSpy = false;
        Assert.Equal(TaskStatus.Success, spy.OnUpdate());
        Assert.False(ninja.InLongAttackRange());

        var escape = TaskOf<CEscape>("ninja", 0, 0);
        // Escape holds from 30 hp down: 31 fails and 30 succeeds.
        ninja.attribute.hp = 31;
        Assert.Equal(TaskStatus.Failure, escape.OnUpdate());
        ninja.attribute.hp = 30;
        Assert.Equal(TaskStatus.Success, escape.OnUpdate());

        Assert.False(ninja.IsJumping());
        ninja.transform.position = p + new Vector3(4.1f, 2, 0);
        Assert.True(ninja.IsJumping());

        var thin = Get<EnemyBase>("thin");
        thin.transform.position = p + new Vector3(2, 0, 0);
        Assert.True(thin.InAttackRange());
        thin.transform.position = p + new Vector3(0.5f, 0, 0);
        Assert.False(thin.InLongAttackRange());
        // With DoubleRange and isInCloseAttackRange set, thin counts as in attack range at 0.5,
        // yet 3.5 is still outside its long range.
        thin.attackType = EnemyBase.AttackType.DoubleRange;
        thin.isInCloseAttackRange = true;
        Assert.True(thin.InAttackRange());
        thin.transform.position = p + new Vector3(3.5f, 0, 0);
        Assert.False(thin.InLongAttackRange());

        // A flyer chases a point 0.4 above the player; it is in attack range within 3.5.
        var mosquito = Get<EnemyBase>("mosquito");
        mosquito.transform.position = p + new Vector3(-3, 0.4f - 4, 0);
        Assert.False(mosquito.InAttackRange());
        var move = TaskOf<AMove>("mosquito", 1, 2);
        move.OnStart();
        Assert.Equal(TaskStatus.Running, move.OnUpdate());
        // The target is 0.4 above the player, so from (-3, -3.6) it lies at (3, 4), which is 5
        // away and outside the 3.5 range. The unit direction (0.6, 0.8) is what these asserts
        // match.
        Assert.Equal(0.6f, mosquito.rigidbody.velocity.x, 3);
        Assert.Equal(0.8f, mosquito.rigidbody.velocity.y, 3);
        mosquito.transform.position = p + new Vector3(3.4f, 0, 0);
        // At (3.4, 0) the target lies at (-3.4, 0.4), about 3.42 away, just inside 3.5.
        Assert.True(mosquito.InAttackRange());

        var yAxis = TaskOf<AYAixs>("mosquito", 0, 1);
        // The two pairs differ by 0.08 and 0.12, so the tolerance XAxis allows lies between them.
        Assert.True(yAxis.XAxis(1.24f, 1.16f));
        Assert.False(yAxis.XAxis(1.24f, 1.36f));
    }

    [Fact]
    public void HpBarsFollowHitsAndHealsUpToMaxHp()
    {
        Start("GameScene");
        Run("wait 0.02");
        var thin = Get<EnemyBase>("thin");
        var single = (SingleHpBar)thin.hpBar;
        Hurt("thin", 30);
        // A negative value leaves hp as it was: 120 − 30 = 90, and the bar's scale is 90 / 120 =
        // 0.75.
        Hurt("thin", -5);
        Assert.Equal(90, thin.attribute.hp);
        Assert.Equal(90, single.curHP);
        Assert.Equal(0.75f, single.sprite.transform.localScale.x, 3);
        thin.Msg_ReHP(new EnemyBase.Msg_ReHP_Parameter { value = 50, type = FloatCanvas.NumberType.Green });
        Assert.Equal(120, thin.attribute.hp);
        Assert.Equal(120, single.curHP);

        // 1000 hp as 300/300/400: a hit the top segment absorbs, one that runs over, a heal.
        var multiple = (MultipleHpBar)Get<EnemyBase>("Monster").hpBar;
        // The 350 comes off the top segment of 400, leaving 50.
        Hurt("Monster", 350);
        Assert.Equal(new[] { 300, 300, 50 }, multiple.spriteValues.Take(3));
        // The top segment's 50 goes first and the other 50 runs into the middle one, taking it
        // from 300 to 250; the emptied top segment is made transparent.
        Hurt("Monster", 100);
        Assert.Equal(new[] { 300, 250, 0 }, multiple.spriteValues.Take(3));
        Assert.Equal(0, multiple.sprites[2].color.a);
        // The heal refills the middle segment from 250 to 280, not the emptied top one; curHP is
        // 300 + 280 = 580.
        Get<EnemyBase>("Monster").Msg_ReHP(new EnemyBase.Msg_ReHP_Parameter { value = 30 });
        Assert.Equal(new[] { 300, 280, 0 }, multiple.spriteValues.Take(3));
        Assert.Equal(580, multiple.curHP);

        var x = new GameObject("HPBarX", typeof(HPBarX)).GetComponent<HPBarX>();
        x.sprites = Enumerable.Range(0, 8).Select(i => new GameObject("s" + i, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>()).ToArray();
        x.InitMultipleBar(1000);
        x.DeValue(350);
        Assert.Equal(new[] { 300, 300, 50, 0 }, x.spriteValues.Take(4));
        // This bar drains from the top down: 50, then 300, then 50 of the bottom segment, which
        // leaves 250.
        x.DeValue(400);
        Assert.Equal(new[] { 250, 0, 0, 0 }, x.spriteValues.Take(4));
        x.InitSingleBar(200);
        x.DeValue(50);
        Assert.Equal(0.75f, x.sprites[0].transform.localScale.x, 3);
    }

    [Fact]
    public void EnemyHitsHurtThePlayerByTheirValues()
    {
        Start("GameScene");
        Run("wait 0.02");
        var hits = new (string, int)[]
        {
            ("Anim_Fat_LunZhan1", 7), ("Anim_Fat_LunZhan2", 10), ("Anim_Bick_Attack", 50), ("Anim_Thin_Apz", 13),
            ("Anim_Thin_SkillAttack", 9), ("Anim_Eye_Rotation", 5), ("Anim_Ninja_Attack", 25), ("XRay", 5),
        };
        foreach (var (name, value) in hits)
        {
            // Reset before each skill so that each assert sees that skill's damage alone.
            Player.instance.attribute.hp = 100;
            Run($"call SkillManager Do {name} thin Player");
            Assert.Equal(100 - value, Player.instance.attribute.hp);
        }
        Assert.Equal(120, Get<EnemyBase>("thin").attribute.hp);
        Run("wait 0.5");
        Assert.True(Player.instance.transform.position.x < -0.4f);

        var rolls = Enumerable.Range(0, 200).Select(_ => SkillManager.instance.GetAValue(Find("ninja"))).ToList();
        // Relies on 200 draws reaching both ends of the ninja's 20 to 30 roll.
        Assert.Equal((20, 30), (rolls.Min(), rolls.Max()));
    }

    [Fact]
    public void MirrorSendsBackThirtyPercentOrAllWhileNoDeHp()
    {
        Start("GameScene");
        Run("wait 0.02");
        var mirror = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Items/Mirror")).GetComponent<Mirror>();
        var ninja = Get<EnemyBase>("ninja");
        mirror.Effect();
        Run("call SkillManager Do Anim_Ninja_Attack ninja Player");
        // Effect sends back 7 of the ninja's 25, that is 30% (7.5) rounded down, while the player
        // still takes the full 25.
        Assert.Equal((93, 75), (ninja.attribute.hp, Player.instance.attribute.hp));
        mirror.ActiveFunc();
        Run("call SkillManager Do Anim_Ninja_Attack ninja Player");
        // ActiveFunc sends the whole 25 back and the player takes nothing: 93 − 25 = 68.
        Assert.Equal((68, 75), (ninja.attribute.hp, Player.instance.attribute.hp));
        mirror.Remove();
        Run("call SkillManager Do Anim_Bick_Attack ninja Player");
        Assert.Equal((68, 25), (ninja.attribute.hp, Player.instance.attribute.hp));
    }

    static Dictionary<string, EnemyEffect> Effects(EnemyEffectSystem system) =>
        (Dictionary<string, EnemyEffect>)typeof(EnemyEffectSystem).GetField("effcets", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);

    [Fact]
    public void MonsterKeysAddAnEffectAndSwitchToIdle()
    {
        Start("GameScene");
        string output = Run("wait 0.02", "key W", "key A", "key A", "key W", "wait 0.1", "key W");
        Assert.DoesNotContain("Exception", output);
        Assert.Contains(">Idle:0 Following Re:0", output);
        Assert.Contains("[Idle Stop]", output);
        var system = Get<Monster>("Monster").enemyEffectSystem;
        Assert.Equal(2, Effects(system).Count);
        var effect = Effects(system)["effect1"];
        system.Remove("effect1");
        Assert.False(effect.active);
        // Adding under a tag that is already present replaces the stored effect instead of keeping
        // the old instance.
        system.AddEffcet(new EnemyEffect { effectTag = "effect1", active = true });
        Assert.NotSame(effect, Effects(system)["effect1"]);
        // The next effect handed out is tagged effect3, and its tag and active flag survive a JSON
        // round trip.
        var fresh = EffectManager.instance.Get();
        var copy = (EnemyEffect)TestJson.JsonToObject(TestJson.ObjToJson(fresh), new EnemyEffect());
        Assert.Equal(("effect3", true), (copy.effectTag, copy.active));
    }

    [Fact]
    public void DoChangeSwapsTheIdleAndFollowingCounts()
    {
        Start("GameScene");
        Run("wait 0.02");
        var system = Get<Monster>("Monster").enemyEffectSystem;
        var effect = EffectManager.instance.Get();
        effect.OnIdle.reCount = 3;
        effect.OnIdle.interval = 1;
        effect.OnIdle.func = effect.OnFollowing.func = () => default;
        effect.OnFollowing.count = 3;
        system.AddEffcet(effect);
        system.AddEffcet(EffectManager.instance.Get());
        // Idle loads OnIdle.count from its reCount of 3 and parks OnFollowing's 3 in its reCount,
        // which zeroes the live count.
        system.DoChange(EnemyEffectSystem.EffectStatus.Idle);
        Assert.Equal((3, 0, 3), (effect.OnIdle.count, effect.OnFollowing.count, effect.OnFollowing.reCount));
        // With two effects listed, each still ticks once an interval.
        Run("wait 1.02");
        Assert.Equal(2, effect.OnIdle.count);
        Run("wait 0.5");
        // Following parks the idle count of 2 in its reCount and restores the following count of
        // 3.
        system.DoChange(EnemyEffectSystem.EffectStatus.Following);
        Assert.Equal((3, 0, 2), (effect.OnFollowing.count, effect.OnIdle.count, effect.OnIdle.reCount));
        // The idle wait that ends while Following keeps its handler, so Idle picks up the saved count.
        Run("wait 1");
        system.DoChange(EnemyEffectSystem.EffectStatus.Idle);
        Run("wait 1.02");
        // The saved 2 comes back, and one more tick brings it to 1.
        Assert.Equal(1, effect.OnIdle.count);
    }
}
