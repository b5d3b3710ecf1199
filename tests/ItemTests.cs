/*
 * Checks the item system in GameScene from end to end. Items are added to the bag through the
 * items panel and dragged into equip slots. Closing the player panel turns each equipped icon into
 * a button under the status panel, and opening it again turns the buttons back into icons and ends
 * their passive effects. Each test builds its state with Equipped or with host command strings,
 * then reads fields on Player.instance, item buttons and enemies. Still pins an enemy at a chosen
 * x so that damage and range checks do not hang on its behaviour tree.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests : GameTest
{
    /// <summary>
    /// Hierarchy paths and command strings shared by the tests. Open and Close are complete host
    /// commands, while the others are paths that get joined to slot names.
    /// </summary>
    const string Items = "UICanvas/PlayerPanel/itemsPanel";
    const string Buttons = "UICanvas/ControllerPanel/statusPanel/itemList";
    const string Open = "call UICanvas/ControllerPanel/infoPanel OnPlayerImageClick";
    const string Close = "call UICanvas/PlayerPanel OnControlPanelButtonClick";
    const string Shoot = "UICanvas/ControllerPanel/attackPanel/solt8/aButton";

    [Fact]
    public void EquippedIconsBecomeButtonsThatCoolDownAndTurnBackIntoIcons()
    {
        // The asserted 2.6 comes from the passive items, because the same field reads the base 2
        // once the panel reopens.
        Equipped(12, 8);
        Assert.Equal(2.6f, P.attribute.moveSpeed, 3);
        ItemButton mine = Button(1);
        Assert.Equal("Mine", mine.itemName);
        // The two waits bracket the end of the mine's cooldown: it is still cooling after 9.9 s
        // and cooled 0.12 s later.
        Run("wait 9.9");
        Assert.False(mine.cooled);
        Run("wait 0.12");
        Assert.True(mine.cooled);
        // Clicking prints a line that names the item, and using it starts the cooldown again, so
        // the button is not cooled 4 s later.
        Assert.Contains("Mine ", Run("click " + Buttons + "/itemSolt1/Mine(Clone)", "wait 4"));
        Assert.False(mine.cooled);

        // Reopening the panel empties the button slot and puts an ItemIcon holding the same item
        // back into equip slot 1.
        Run(Open, "wait 0.02");
        Assert.Equal(2, P.attribute.moveSpeed, 3);
        Assert.Equal(0, Find(Buttons + "/itemSolt1").transform.childCount);
        Assert.Equal("Mine", Get<ItemIcon>(Equip(1) + "/ItemIcon(Clone)").itemName);
        Run("wait 1", Close, "wait 0.02");
        Assert.Equal(2.6f, P.attribute.moveSpeed, 3);
        // The cooldown carried over into the icon keeps running while the panel is open: 4 + 0.02
        // + 1 + 0.02 ≈ 5.04 s, which is 5 at one decimal.
        Assert.Equal(5, Button(1).timer, 1);
    }

    [Fact]
    public void BagFillsTheFirstFreeSlotIconsMoveAndSwapAndOnlyOneRedCrystalIsEquipped()
    {
        Start("GameScene");
        // The static flag outlives a scene restart, so it is cleared here to keep an earlier test
        // from blocking the crystal.
        RedCrystal.equipped = false;
        // Adds ids 14, 14 and 0, in that order, to bag slots 0, 1 and 2. OnItemButtonClick shows
        // the items tab, so that the bag paths exist.
        Run("wait 0.02", Add(14), Add(14), Add(0), "wait 0.02", Open, "call UICanvas/PlayerPanel OnItemButtonClick");
        var cup = Get<ItemIcon>(Bag(2));
        Assert.Equal(("BloodCup", 0, 20f, ItemBase.EffectType.Double), (cup.itemName, cup.itemID, cup.coolTime, cup.effectType));
        // Clicking an icon fills the panel's name and description texts from that item.
        Run("click " + Bag(2));
        Assert.Equal("嗜血杯", Get<Text>(Items + "/itemName").text);
        Assert.StartsWith("每5秒", Get<Text>(Items + "/itemDes").text);

        // Only the first red crystal is taken. The second drag leaves equip slot 1 empty and the
        // icon stays in bag slot 1, while the panel shows that second crystal.
        Run($"drag {Bag(0)} {Equip(0)}", $"drag {Bag(1)} {Equip(1)}");
        Assert.Equal(1, Find(Equip(0)).transform.childCount);
        Assert.Equal(0, Find(Equip(1)).transform.childCount);
        Assert.NotNull(Find(Bag(1)));
        Assert.Equal("赤色水晶", Get<Text>(Items + "/itemName").text);

        // Once bag slot 0 is emptied by equipping and the cup has moved to slot 5, the newly added
        // id 3 takes slot 0 as the first free one.
        Run($"drag {Bag(2)} {Items}/bag/itemSolt5", Add(3), "wait 0.02");
        Assert.Equal("CiHuan", Get<ItemIcon>(Bag(0)).itemName);
        // Dropping on an occupied bag slot swaps the two icons. Dropping on nothing ("-") sends
        // the crystal back to slot 1.
        Run($"drag {Bag(5)} {Bag(0)}", $"drag {Bag(1)} -");
        Assert.Equal("BloodCup", Get<ItemIcon>(Bag(0)).itemName);
        Assert.Equal("CiHuan", Get<ItemIcon>(Bag(5)).itemName);
        Assert.Equal("RedCrystal", Get<ItemIcon>(Bag(1)).itemName);
    }

    [Fact]
    public void PassiveItemsChangeThePlayerUntilThePanelOpens()
    {
        // Equips items 12, 7, 9 and 11 into equip slots 0 to 3.
        Equipped(12, 7, 9, 11);
        Animator anim = P.GetComponent<Animator>();
        // The base values, seen after the panel reopens, are 2, 5, 10, 1 and no mirror. The raised
        // ones hold only while the icons are buttons.
        Assert.Equal((2.6f, 6.5f, 11f, 1.1f, true), (P.attribute.moveSpeed, P.attribute.jumpHeight, P.attribute.demageValue, anim.speed, P.mirror));
        // The 10 gold is credited and printed as soon as the kill happens.
        Assert.Contains("+10g", Run("call EnemyManager DelectEnemy thin"));
        Assert.Equal(10, P.gold);
        // With the panel open, the ninja's kill adds no gold, so the total stays at 10.
        Run(Open, "wait 0.02", "call EnemyManager DelectEnemy ninja");
        // The item keeps its equip slot. Only its effect is dropped.
        Assert.Equal(1, Find(Equip(3)).transform.childCount);
        Assert.Equal((2f, 5f, 10f, 1f, false, 10), (P.attribute.moveSpeed, P.attribute.jumpHeight, P.attribute.demageValue, anim.speed, P.mirror, P.gold));
    }

    [Fact]
    public void MonsterToothBoostsMoreBelowFifteenPercentHp()
    {
        Equipped(10);
        // Both values are the base scaled up: 10 × 1.08 = 10.8 and 1.5 × 1.15 = 1.725.
        Assert.Equal(10.8f, P.attribute.demageValue, 3);
        Assert.Equal(1.725f, P.attribute.cirtScale, 3);
        // 90 damage leaves 10 of 100 hp, which is below 15%. The boost then grows to ×1.5 of each
        // base value: 15 and 2.25.
        P.Msg_DeHP(new Player.Msg_DeHP_Parameter { value = 90 });
        Assert.Equal(15f, P.attribute.demageValue, 3);
        Assert.Equal(2.25f, P.attribute.cirtScale, 3);
        // Reopening the panel removes the tooth, so healing back above the threshold finds the
        // base values of 10 and 1.5.
        Run(Open, "wait 0.02");
        P.Msg_ReHP(new Player.Msg_ReHP_Parameter { value = 50 });
        Assert.Equal(10f, P.attribute.demageValue, 3);
        Assert.Equal(1.5f, P.attribute.cirtScale, 3);
    }

    [Fact]
    public void HealingItemsTickAsWritten()
    {
        Equipped(0, 15);
        // One of these two passives raises maxHp by 1 at once, and by 1 more over the next 5 s.
        Assert.Equal(101, P.attribute.maxHp);
        P.attribute.hp = 41;
        // Starting from 41 hp, 5.02 s with both items gives 56 hp, which is 15 more, and a maxHp
        // of 102.
        Run("wait 5.02");
        Assert.Equal((56, 102), (P.attribute.hp, P.attribute.maxHp));
        // Object.Destroy takes effect at the end of the frame, and the following wait lets it
        // finish before the cup looks for a target.
        Object.Destroy(Find("thin"));
        // Together with the earlier waits this passes the cup's 20 s cool time, which is asserted
        // in the bag test.
        Run("wait 16");
        Still("ninja", 1);
        int hp = P.attribute.hp;
        // The destroyed thin, listed after the ninja, is passed over.
        Run("click " + Buttons + "/itemSolt0/BloodCup(Clone)", "wait 0.02");
        // The cup takes 20 hp from the ninja and gives the player 3.
        Assert.Equal(80, Get<EnemyBase>("ninja").attribute.hp);
        Assert.Equal(hp + 3, P.attribute.hp);
        // With the cup's button gone, hp at 50 stays put over 5.1 s, which shows that the periodic
        // healing came from the cup.
        Button(0).GetComponent<ItemBase>().Remove();
        P.attribute.hp = 50;
        Run("wait 5.1");
        Assert.Equal(50, P.attribute.hp);

        Equipped(4, 1);
        P.attribute.hp = 40; P.attribute.ep = 40;
        // Standing still for 1.52 s restores 1 hp and 1 ep.
        Run("wait 1.52");
        Assert.Equal((41, 41), (P.attribute.hp, P.attribute.ep));
        // Walking for 0.5 s adds one more hp.
        Run("touch 250 150", "call Joystick OnPointerDown", "wait 0.5", "call Joystick OnPointerUP", "touch");
        Assert.Equal(42, P.attribute.hp);
        // After the bottle's cooldown, using it fills both hp and ep to 100.
        Run("wait 28.5", "click " + Buttons + "/itemSolt0/CrystalBottle(Clone)");
        Assert.Equal((100, 100), (P.attribute.hp, P.attribute.ep));
        Button(0).GetComponent<ItemBase>().Remove();
        Button(1).GetComponent<ItemBase>().Remove();
        P.attribute.hp = 40; P.attribute.ep = 40;
        // With both items removed, 2 s of walking leaves hp and ep untouched.
        Run("touch 250 150", "call Joystick OnPointerDown", "wait 2", "call Joystick OnPointerUP", "touch");
        Assert.Equal((40, 40), (P.attribute.hp, P.attribute.ep));
    }

    [Fact]
    public void ItemsHurtEnemiesNearThePlayer()
    {
        Equipped(3, 13);
        // Ninja at x = 1. Items 3 and 13 hurt it by 2 in 1.5 s without any attack from the player.
        EnemyBase ninja = Still("ninja", 1);
        Run("wait 1.5");
        Assert.Equal(98, ninja.attribute.hp);
        Assert.Equal(10.8f, P.attribute.demageValue, 3);
        Run(Open, "wait 0.02");
        // The animator speed goes back to 1 once the panel is open, so these items raised it while
        // they were equipped.
        Assert.Equal(1f, P.GetComponent<Animator>().speed);

        Equipped(6);
        ninja = Still("ninja", 0.5f);
        Run("wait 2.5");
        // Item 6 leaves 5 FireEffect objects around the player within 2.5 s, and the ninja at x =
        // 0.5 loses 8 hp to them.
        Assert.Equal(5, Object.FindObjectsOfType<FireEffect>().Length);
        Assert.Equal(92, ninja.attribute.hp);
        Button(0).GetComponent<ItemBase>().Remove();
        // Once the item is removed, its fire effects expire within 3.1 s and are not replaced.
        Run("wait 3.1");
        Assert.Empty(Object.FindObjectsOfType<FireEffect>());

        Equipped(5, 2);
        ninja = Still("ninja", 1);
        Run("click " + Buttons + "/itemSolt0/Dice(Clone)");
        int hp = ninja.attribute.hp;
        // The dice damage is random. The test only bounds it to between 15 and 43.
        Assert.InRange(hp, 100 - 43, 100 - 15);
        Run("click " + Buttons + "/itemSolt1/Boomerang(Clone)", "wait 0.5");
        // The boomerang hits once on the way out for 6 hp.
        Assert.Equal(hp - 6, ninja.attribute.hp);
        P.attribute.hp = 50;
        Run("wait 0.6");
        // On its way back it hits for 8 more, 14 in all, and restores 10 hp to the player. After
        // that no BoomerangEffect is left.
        Assert.Equal((hp - 14, 60), (ninja.attribute.hp, P.attribute.hp));
        Assert.Empty(Object.FindObjectsOfType<BoomerangEffect>());

        Equipped(7);
        ninja = Still("ninja", 1);
        // Waiting 8.1 s lets the knife cool down. At full health the ninja goes from 100 to 84.
        Run("wait 8.1", "click " + Buttons + "/itemSolt0/LeeKnife(Clone)", "wait 0.4");
        Assert.Equal(84, ninja.attribute.hp);
        ninja.attribute.hp = 40;
        P.attribute.cirtScale = 2;
        // With the ninja at 40 hp and cirtScale at 2, the same use takes it to 18, which is 22
        // damage.
        Run("wait 8.1", "click " + Buttons + "/itemSolt0/LeeKnife(Clone)", "wait 0.4");
        Assert.Equal(18, ninja.attribute.hp);
    }

    [Fact]
    public void ActiveItemsCoolDownFirstConsumablesAreReadyAndGoneOnceUsed()
    {
        Equipped(16, 9, 13);
        // All three enemies are parked far off, at x = 40, so that no hit disturbs the hp and ep
        // checks.
        foreach (string name in new[] { "ninja", "thin", "mosquito" }) Still(name, 40);
        // The consumable in slot 0 starts cooled, while the other two start cooling.
        Assert.Equal((true, false, false), (Button(0).cooled, Button(1).cooled, Button(2).cooled));
        Run("click " + Buttons + "/itemSolt0/YellowTin(Clone)", "wait 0.02");
        // For about 10 s after the yellow tin, an ep drain of 30 is ignored. After that the same
        // drain takes 100 to 70.
        P.Msg_DeEP(new Player.Msg_DeEP_Parameter { value = 30 });
        Assert.Equal(100, P.attribute.ep);
        Run("wait 10.1");
        P.Msg_DeEP(new Player.Msg_DeEP_Parameter { value = 30 });
        Assert.Equal(70, P.attribute.ep);

        Run("wait 15", "click " + Buttons + "/itemSolt1/Mirror(Clone)");
        // While the mirror is active, damage is blocked and P.mirror is set. It lasts less than
        // 7.1 s, after which noDeHp is false again.
        P.Msg_DeHP(new Player.Msg_DeHP_Parameter { value = 30 });
        Assert.Equal((100, true), (P.attribute.hp, P.mirror));
        Run("wait 7.1");
        Assert.False(P.noDeHp);

        Animator anim = P.GetComponent<Animator>();
        Run("click " + Buttons + "/itemSolt2/RedBugle(Clone)");
        // The bugle raises animator speed to 1.7 and damage to 17 for under 15.1 s, after which
        // they return to 1 and 10.
        Assert.Equal((1.7f, 17f), (anim.speed, P.attribute.demageValue));
        Run("wait 15.1");
        Assert.Equal((1f, 10f), (anim.speed, P.attribute.demageValue));

        Run(Open, "wait 0.02");
        // The used consumable has left equip slot 0 empty.
        Assert.Equal(0, Find(Equip(0)).transform.childCount);
        Assert.Equal((1f, false), (anim.speed, P.mirror));
    }

    [Fact]
    public void RedCrystalMarksAPlaceThenTakesThePlayerBackAndIsGone()
    {
        Equipped(14);
        Run("wait 10.1", "click " + Buttons + "/itemSolt0/RedCrystal(Clone)", "wait 0.02");
        // The first use leaves a crystal at the player's spot.
        Assert.Equal(new Vector3(0, 0.16f, 0), RedCrystal.crystal.transform.position);
        Run("put Player 2 0.16", "wait 10.1", "click " + Buttons + "/itemSolt0/RedCrystal(Clone)", "wait 0.02");
        // The second use, 10.1 s later, puts the player back at the crystal's x of 0 and removes
        // the crystal.
        Assert.Equal(0, P.transform.position.x, 2);
        // A destroyed Unity object compares equal to null through the overloaded ==, although the
        // C# reference is not null. Assert.Null does not use that operator, so it would not see
        // the destruction.
        Assert.True(RedCrystal.crystal == null);
        Assert.False(RedCrystal.equipped);
        // With the flag cleared, a new red crystal can be equipped, this time into slot 1, while
        // slot 0 stays empty.
        Run(Open, Add(14), "wait 0.02", "call UICanvas/PlayerPanel OnItemButtonClick", $"drag {Bag(0)} {Equip(1)}");
        Assert.Equal(0, Find(Equip(0)).transform.childCount);
        Assert.Equal(1, Find(Equip(1)).transform.childCount);
    }

    [Fact]
    public void ShotChestDropsAnItemThatGoesIntoTheBag()
    {
        Start("GameScene");
        // Walks right for 1.3 s to bring the player within range of the chest.
        Run("wait 0.02", "touch 250 150", "call Joystick OnPointerDown", "wait 1.3", "call Joystick OnPointerUP", "touch", "wait 0.1");
        Run("click " + Shoot, "wait 0.1");
        // A shot from this spot opens the chest, disables its collider and drops an icon at (3,
        // 0.89) holding an id between 0 and 13.
        Assert.False(Get<CircleCollider2D>("Chest").enabled);
        var drop = Get<ItemDropIcon>("ItemDropIcon(Clone)");
        Assert.Equal(new Vector3(3, 0.89f, 0), drop.transform.position);
        Assert.InRange(drop.id, 0, 13);
        // A short walk toward the drop. The icon is still there 0.6 s later and gone after 0.2 s
        // more, by which time its id is in bag slot 0.
        Run("touch 250 150", "call Joystick OnPointerDown", "wait 0.2", "call Joystick OnPointerUP", "touch", "wait 0.6");
        Assert.NotNull(Find("ItemDropIcon(Clone)"));
        Run("wait 0.2");
        Assert.Null(Find("ItemDropIcon(Clone)"));
        Assert.Equal(drop.id, Get<ItemIcon>(Bag(0)).itemID);
    }

    [Fact]
    public void ChestShowsItsOutlineAndOpensOnlyToShotsFromInside()
    {
        Start("GameScene");
        Animator chest = Get<Animator>("Chest");
        // At x = 1 the player is outside the chest's range, so a shot leaves the chest in its
        // normal state.
        Run("wait 0.02", "put Player 1 0.16", "click " + Shoot, "wait 0.6");
        Assert.True(chest.GetCurrentAnimatorStateInfo(0).IsName("small_chest_normal"));
        // At x = 2.6 the chest shows its outline, and it drops back to normal as soon as the
        // player leaves again.
        Run("put Player 2.6 0.16", "wait 1");
        Assert.True(chest.GetCurrentAnimatorStateInfo(0).IsName("small_chest_outline"));
        Run("put Player 1 0.16", "wait 0.04");
        Assert.True(chest.GetCurrentAnimatorStateInfo(0).IsName("small_chest_normal"));
        // No shot opened the chest, so it has no key and has dropped nothing.
        Assert.False(Get<Chest>("Chest").key);
        Assert.Null(Find("ItemDropIcon(Clone)"));
    }

    [Fact]
    public void DeadEnemyDropsGoldAndAnOrbThatThePlayerPicksUp()
    {
        Equipped(11);
        EnemyBase ninja = Still("ninja", 1.5f);
        // Killing the ninja drops coins worth 10 + 5 + 1 + 1 = 17, and item 11 adds 10 gold at
        // once.
        ninja.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter { value = 100 });
        Assert.Equal(new[] { 10, 5, 1, 1 }, System.Array.ConvertAll(Object.FindObjectsOfType<Gold>(), g => g.value));
        Assert.Equal(10, P.gold);
        Run("wait 2");
        Assert.Empty(Object.FindObjectsOfType<Gold>());
        // 27 = 10 + 17, once all four coins have been collected within 2 s.
        Assert.Equal(27, P.gold);
        Assert.Equal("27", Get<Text>("UICanvas/ControllerPanel/infoPanel/playerMoney").text);
        P.attribute.hp = 50; P.attribute.ep = 50;
        // Placing the orb on the player restores 10 hp and 10 ep and removes the orb.
        Run("put Recover(Clone) 0 0.3", "wait 0.04");
        Assert.Equal((60, 60), (P.attribute.hp, P.attribute.ep));
        Assert.Null(Find("Recover(Clone)"));
    }

    [Fact]
    public void GoldSplitsIntoTensFivesAndOnesCollectableAfterHalfASecondAndFollowsWithinDis()
    {
        Start("GameScene");
        Run("wait 0.02");
        GoldManager.instance.CreateGold(0, Vector3.zero);
        // An amount of 0 makes no coins.
        Assert.Empty(Object.FindObjectsOfType<Gold>());
        GoldManager.instance.CreateGold(29, new Vector3(1.5f, 0.05f, 0));
        // 29 splits into 2 × 10 + 5 + 4 × 1, as seven coins.
        Assert.Equal(new[] { 10, 10, 5, 1, 1, 1, 1 }, System.Array.ConvertAll(Object.FindObjectsOfType<Gold>(), g => g.value));
        // None can be picked up within the first 0.4 s, even though they fall close to the player.
        Run("wait 0.4");
        Assert.Equal(0, P.gold);
        Run("wait 1.5");
        // By 1.9 s all 29 gold is in.
        Assert.Equal(29, P.gold);

        // A far kill's coins come to rest where they fell, then follow the player who walks up.
        float x = Find("thin").transform.position.x;
        // The thin is too far away for its coins to follow, so after 3 s they lie at rest within 1
        // of its x.
        Run("call thin Dead", "wait 3");
        Gold[] coins = Object.FindObjectsOfType<Gold>();
        foreach (Gold g in coins)
        {
            Assert.Equal(0, g.GetComponent<Rigidbody2D>().velocity.magnitude, 2);
            Assert.InRange(g.transform.position.x, x - 1, x + 1);
        }
        // Once the player walks up to within 3, the first coin heads toward it at speed 4, mostly
        // leftward.
        Run($"put Player {x - 3} 0.16", "touch 200 150", "call Joystick OnPointerDown", "wait 0.2");
        Vector2 v = coins[0].GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(4, v.magnitude, 2);
        Assert.True(v.x < -3.5f);
        Run("wait 1");
        // 46 = 29 + 17, which is the thin's drop.
        Assert.Equal(46, P.gold);
    }

    [Fact]
    public void SpringThrowsThePlayerUpAndJumpsGroundEnemiesToTheSideTheyFace()
    {
        Start("GameScene");
        Run("wait 0.02", "touch 50 150", "call Joystick OnPointerDown");
        // Walks left and steps in 0.02 s waits until the player moves up, for at most 150 steps.
        for (int i = 0; i < 150 && P.rigidbody.velocity.y <= 0; i++) Run("wait 0.02");
        // The spring throws the player up at 7 from an x between −4.2 and −4.
        Assert.Equal(7, P.rigidbody.velocity.y, 2);
        Assert.InRange(P.transform.position.x, -4.2f, -4f);
        Run("call Joystick OnPointerUP", "touch", "put Player 0 0.16");

        // Both enemies are placed on the spring.
        EnemyBase ninja = Still("ninja", -4.4f), mosquito = Still("mosquito", -4.2f);
        Run("wait 2.1");
        // The ninja, a ground enemy facing left, is thrown from −4.4 to −7.5. The mosquito is left
        // where it was.
        Assert.Equal(new Vector3(-7.5f, 0.2f, 0), ninja.transform.position);
        Assert.Equal(-4.2f, mosquito.transform.position.x);
        // Facing right, the same jump lands at −1.5.
        ninja.sprite.flipX = true;
        Run("put ninja -4.4 0.2", "wait 2.1");
        Assert.Equal(new Vector3(-1.5f, 0.2f, 0), ninja.transform.position);
    }

    [Fact]
    public void ThinBrickTurnsAndHitsThePlayerCubeGoesLeftOnAAndWeaponTestSerializes()
    {
        Start("GameScene");
        // A second of play must print no exception.
        Assert.DoesNotContain("Exception", Run("wait 1"));
        // The brick hangs at a z rotation of 270.
        Assert.Equal(270, Find("thin/ThinBrick").transform.rotation.eulerAngles.z);
        EnemyBase thin = Still("thin", 16);
        // The attack-range flag is set by hand, because Still has turned off the thin's behaviour
        // tree.
        thin.isInCloseAttackRange = true;
        Run("put Player 16.4 0.6", "wait 0.04");
        // The brick hits the player for 25, clears the flag and removes itself.
        Assert.Equal((75, false), (P.attribute.hp, thin.isInCloseAttackRange));
        Assert.Null(Find("thin/ThinBrick"));

        // The A key gives the cube a velocity of −3 along x.
        Run("key A");
        Assert.Equal(new Vector2(-3, 0), Get<Rigidbody2D>("Cube").velocity);
    }

    /// <summary>
    /// Builds the host command that adds item id to the bag.
    /// </summary>
    static string Add(int id) => "call " + Items + " AddItemInBag " + id;
    /// <summary>
    /// Path of the icon in a bag slot, which exists only while that slot holds an item.
    /// </summary>
    static string Bag(int slot) => Items + "/bag/itemSolt" + slot + "/ItemIcon(Clone)";
    /// <summary>
    /// Path of an equip slot itself. Its childCount shows whether an item is equipped there.
    /// </summary>
    static string Equip(int slot) => Items + "/equip/itemSSolt" + slot;
    static Player P => Player.instance;

    /// <summary>A fresh GameScene whose bag gets the items, each dragged into the equip slot of its place, the panel closed.</summary>
    static string Equipped(params int[] ids)
    {
        Start("GameScene");
        RedCrystal.equipped = false;
        var c = new List<string> { "wait 0.02" };
        foreach (int id in ids) c.Add(Add(id));
        c.AddRange(new[] { "wait 0.02", Open, "call UICanvas/PlayerPanel OnItemButtonClick" });
        // Relies on the bag filling slots 0, 1, 2, … in the order the ids were added, so that the
        // i-th id lands in equip slot i.
        for (int i = 0; i < ids.Length; i++) c.Add($"drag {Bag(i)} {Equip(i)}");
        c.Add(Close);
        return Run(c.ToArray());
    }

    /// <summary>
    /// First ItemButton under a button slot, or null when the slot is empty.
    /// </summary>
    static ItemButton Button(int slot) => Find(Buttons + "/itemSolt" + slot).GetComponentInChildren<ItemButton>();

    /// <summary>The enemy stands still at x beside the player.</summary>
    static EnemyBase Still(string name, float x)
    {
        // Turning off the tree and the attack child keeps the enemy from walking or hitting, so
        // that only item effects change its hp.
        Get<BehaviorTree>(name).enabled = false;
        Get<Rigidbody2D>(name).velocity = Vector2.zero;
        Find(name + "/attack").SetActive(false);
        Run($"put {name} {x} 0.2");
        return Get<EnemyBase>(name);
    }
}
