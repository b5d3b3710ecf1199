/*
 * Tests the player's movement, status, shooting and skills in GameScene. Game restarts the scene
 * with the enemies' behaviour trees off. Equip drags skill icons into skill slots through the
 * player panel and closes it, which turns the slots into SkillButton(Clone) objects reached
 * through Btn. Joystick input is faked with the host's touch commands plus direct calls to the
 * Joystick handlers, and state is read from Player.instance, animators, UI components and the
 * FloatCanvas children.
 */
using System.Linq;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    const string Info = "UICanvas/ControllerPanel/infoPanel", Icons = "UICanvas/PlayerPanel/skillsPanel/icons/iconSolt",
        Slots = "UICanvas/PlayerPanel/skillsPanel/selectedSkills/skillSolt", AButton = "UICanvas/ControllerPanel/attackPanel/solt8/aButton";

    /// <summary>
    /// Skill slots 0 to 3 are under the A panel and slots 4 and up under the B panel.
    /// </summary>
    static string Btn(int i) => $"UICanvas/ControllerPanel/attackPanel/skillButtons{(i < 4 ? "A" : "B")}Panel/solt{i}/SkillButton(Clone)";

    /// <summary>GameScene with the enemies' trees off, so that none of them moves in on the player.</summary>
    static Player Game()
    {
        Start("GameScene");
        // One frame lets the scene create its enemies before their trees are turned off.
        Run("wait 0.02");
        foreach (var tree in Object.FindObjectsOfType<BehaviorTree>()) tree.enabled = false;
        return Player.instance;
    }

    /// <summary>Opens the player panel, drags each icon slot's icon into a skill slot and closes the panel.</summary>
    static void Equip(params (int icon, int slot)[] pairs)
    {
        Run($"call {Info} OnPlayerImageClick", "wait 0.02");
        // Each pair is moved by one drag command, in order, so a later pair can displace an
        // earlier one.
        foreach (var (icon, slot) in pairs) Run($"drag {Icons}{icon}/SkillIcon(Clone) {Slots}{slot}");
        Run("call UICanvas/PlayerPanel OnControlPanelButtonClick", "wait 0.04");
    }

    /// <summary>
    /// Sets a touch at (x, y) and calls the handler. The stick is released by "touch" with no
    /// position followed by OnPointerUP.
    /// </summary>
    static void Stick(float x, float y, string handler = "OnPointerDown") => Run($"touch {x} {y}", "call Joystick " + handler);

    /// <summary>
    /// Matches clones by name, so each bullet type is counted on its own.
    /// </summary>
    static PlayerBullet[] Bullets(string name) => Object.FindObjectsOfType<PlayerBullet>().Where(b => b.name == name + "(Clone)").ToArray();

    [Fact]
    public void JoystickMovesTurnsJumpsInItsWindowAndOutLineStopsIt()
    {
        var p = Game();
        Stick(200, 150);
        Run("wait 0.4");
        // Moving right at speed 2 for 0.4 s puts x near 0.8.
        Assert.Equal(2, p.rigidbody.velocity.x, 3);
        Assert.InRange(p.transform.position.x, 0.7f, 0.9f);
        Assert.False(p.sprite.flipX);
        Assert.True(Get<Animator>(Info + "/playerImage").GetBool("action"));
        Assert.True(Find("MidScene").transform.position.x < 8);

        Run("wait 0.4");
        // After 0.8 s of holding, the jump window is open. Pushing the stick up leaves the player
        // grounded for 0.1 s and in the air after 0.7 s.
        Assert.True(p.jump);
        Stick(150, 200, "OnPointerMove");
        Run("wait 0.1");
        Assert.True(p.isGround);
        Run("wait 0.6");
        Assert.False(p.isGround);
        Stick(100, 150, "OnPointerMove");
        Run("wait 0.1", "touch", "call Joystick OnPointerUP", "wait 0.04");
        // Moving left turns the sprite, and releasing the stick stops horizontal movement.
        Assert.True(p.sprite.flipX);
        Assert.Equal(0, p.rigidbody.velocity.x);

        // The finger on the joystick is found by its id, not taken as the touch's index.
        Input.touches.Add(new Touch { fingerId = 1, position = new Vector2(200, 150) });
        Run("call Joystick OnPointerDown", "wait 0.1");
        Assert.Equal(2, p.rigidbody.velocity.x, 3);
        // Moving the touch with fingerId 1 to the left reverses the velocity.
        Input.touches[0] = new Touch { fingerId = 1, position = new Vector2(100, 150) };
        Run("call Joystick OnPointerMove", "wait 0.1", "touch", "call Joystick OnPointerUP");
        Assert.Equal(-2, p.rigidbody.velocity.x, 3);

        // The wait lets the previous movement settle before the player is placed at −5.5.
        Run("wait 1", "put Player -5.5 0.16");
        Stick(100, 150);
        Run("wait 0.5");
        // There the stick is turned off and only a fall at −2 remains.
        Assert.False(p.joystick.jActive);
        Assert.Equal(new Vector2(0, -2), p.rigidbody.velocity);
    }

    [Fact]
    public void StatusChangesShowInThePanelAndAsFloatingNumbers()
    {
        var p = Game();
        const string hp = "UICanvas/ControllerPanel/statusPanel/hpBar";
        Assert.Equal("100/100", Get<Text>(hp + "/Text").text);
        Assert.Equal("赵C", Get<Text>(Info + "/playerName").text);
        Run("call SkillManager Do Anim_Ninja_Attack ninja Player");
        // The ninja's attack takes 25 hp, which shows in the text, the slider and a floating "-25"
        // that is gone 0.04 s later.
        Assert.Equal("75/100", Get<Text>(hp + "/Text").text);
        Assert.Equal(0.75f, Get<Slider>(hp).value);
        Assert.Equal("-25", Find("FloatCanvas/Canvas/MWhiteNumber(Clone)/value").GetComponent<Text>().text);
        Run("wait 0.04");
        Assert.Null(Find("FloatCanvas/Canvas/MWhiteNumber(Clone)"));

        Run("call SkillManager Do Anim_Fat_LunZhan2 Monster Player", "wait 0.1");
        // This attack takes 10 more and knocks the player left at −1.
        Assert.Equal(65, p.attribute.hp);
        Assert.Equal(-1, p.rigidbody.velocity.x);
        Run("call Player Anim_ReMaxHpEp10P", "call Player Msg_CMaxHP 10");
        // The recovery adds 10 hp, then the max rises by 10: 65 + 10 = 75 of 110.
        Assert.Equal("75/110", Get<Text>(hp + "/Text").text);
        p.Msg_GetGold(new Player.Msg_GetGold_Parameter { value = 7 });
        Assert.Equal("7", Get<Text>(Info + "/playerMoney").text);
    }

    [Fact]
    public void ReHpAndReEpStopAtTheMaximumAndNoDeHpShields()
    {
        var p = Game();
        var canvas = Find("FloatCanvas/Canvas").transform;
        p.Msg_ReHP(new Player.Msg_ReHP_Parameter { value = 10, type = FloatCanvas.NumberTypeX.SGreen });
        p.Msg_ReEP(new Player.Msg_ReEP_Parameter { value = 10, type = FloatCanvas.NumberTypeX.SGreen });
        // Healing at full health makes no floating numbers.
        Assert.Equal(0, canvas.childCount);

        p.attribute.hp = 95; p.attribute.ep = 98;
        p.Msg_ReHP(new Player.Msg_ReHP_Parameter { value = 10, type = FloatCanvas.NumberTypeX.SGreen });
        p.Msg_ReEP(new Player.Msg_ReEP_Parameter { value = 10, type = FloatCanvas.NumberTypeX.LGreen });
        Assert.Equal((100, 100), (p.attribute.hp, p.attribute.ep));
        // The numbers show the amount actually gained, 100 − 95 and 100 − 98, not the 10
        // requested.
        Assert.Equal(new[] { "+5", "+2" }, Enumerable.Range(0, 2).Select(i => canvas.GetChild(i).GetChild(0).GetComponent<Text>().text));

        p.noDeHp = true;
        p.Msg_DeHP(new Player.Msg_DeHP_Parameter { value = 30, type = FloatCanvas.NumberTypeX.MRed });
        Assert.Equal(100, p.attribute.hp);
    }

    [Fact]
    public void DeathPlaysSuitDeadWhoseEventLoadsTheReplayScene()
    {
        Game();
        // Two of these attacks kill the player.
        Run("call SkillManager Do Anim_Bick_Attack ninja Player", "call SkillManager Do Anim_Bick_Attack ninja Player", "wait 0.02");
        Assert.True(Get<Animator>("Player").GetCurrentAnimatorStateInfo(0).IsName("suit_dead"));
        // The death animation's event loads the replay scene on the next frame.
        Assert.Contains("scene ReplayeScene loaded", Run("wait 0.02"));
    }

    [Fact]
    public void AttackButtonShootsAfterItsCooldownAndTheBulletHurtsAnEnemy()
    {
        Game();
        var ninja = Get<EnemyBase>("ninja");
        // Of two clicks in a row, only one fires, because the second lands within the attack
        // cooldown.
        Run("put ninja 2 0.2", "click " + AButton, "click " + AButton, "wait 0.04");
        Assert.Single(Bullets("BulletM1911"));
        Run("wait 0.3");
        // One bullet takes 9 to 16 hp from the ninja at x = 2, then disappears.
        Assert.InRange(ninja.attribute.hp, 84, 91);
        Assert.Empty(Bullets("BulletM1911"));
        Run("click " + AButton, "wait 0.04");
        Assert.Single(Bullets("BulletM1911"));
    }

    [Fact]
    public void BulletDamageFloatsWithinItsRangeAndCritsInYellow()
    {
        Game();
        var monster = Get<EnemyBase>("Monster");
        var canvas = Find("FloatCanvas/Canvas").transform;
        Run("call Player M1911_AP");
        int crits = 0;
        for (int i = 0; i < 30; i++)
        {
            int hp = monster.attribute.hp;
            // Each call hits the Monster with the same AP bullet, which survives every hit.
            Run("call BulletM1911AP(Clone) OnTriggerEnter2D Monster/body");
            int damage = hp - monster.attribute.hp;
            // A crit shows as a yellow number. Its damage of 20 to 24 is about 1.5 × the normal 13
            // to 16.
            bool crit = canvas.GetChild(canvas.childCount - 1).name == "MYellowNumber(Clone)";
            crits += crit ? 1 : 0;
            if (crit) Assert.InRange(damage, 20, 24); else Assert.InRange(damage, 13, 16);
        }
        // Over 30 hits, crits must appear, but rarely.
        Assert.InRange(crits, 1, 9);
        Assert.Single(Bullets("BulletM1911AP"));
    }

    [Fact]
    public void SkillButtonsGreyOutBelowTheirEpAndABusySkillBlocksAndMasksTheOthers()
    {
        var p = Game();
        // Puts icon 2 in slot 1, icon 0 in slot 2 and icon 8 in slot 3.
        Equip((2, 1), (0, 2), (8, 3));
        p.attribute.ep = 25;
        Run("wait 0.02");
        // At 25 ep the skill in slot 1 costs more than the player has, so it is refused and
        // greyed.
        Assert.Equal("blocked", Run("click " + Btn(1)).Trim());
        Assert.Equal("gray", Get<Image>(Btn(1)).material.name);
        Assert.Equal("normal", Get<Image>(Btn(2)).material.name);

        Run("click " + Btn(2), "wait 0.04");
        // The slot 2 skill costs 20 ep (25 → 5) and keeps the player busy. While it runs, the
        // third button shows its mask and a click on it spends nothing.
        Assert.Equal(5, p.attribute.ep);
        Assert.True(p.skillBusy);
        Assert.NotEqual(0, Find(Btn(3)).transform.GetChild(1).GetComponent<Image>().color.a);
        p.attribute.ep = 100;
        Run("click " + Btn(3), "wait 0.04");
        Assert.Equal(100, p.attribute.ep);

        // After the skill ends, the mask clears and slot 2's button is on cooldown, so a new click
        // does nothing and its fill shows partial progress.
        Run("wait 1.6");
        Assert.False(p.skillBusy);
        Assert.Equal(0, Find(Btn(3)).transform.GetChild(1).GetComponent<Image>().color.a);
        Run("click " + Btn(2), "wait 0.04");
        Assert.Equal(100, p.attribute.ep);
        Assert.InRange(Find(Btn(2)).transform.GetChild(2).GetComponent<Image>().fillAmount, 0.01f, 0.5f);
    }

    [Fact]
    public void PanelSwapAndJumpingBlockSkillsThatDoNotAllowIt()
    {
        var p = Game();
        Equip((1, 0), (8, 1), (9, 4));
        // Slot 4 is on the hidden B panel and cannot be used until OnCButtonClick shows that
        // panel. Then slot 0 on the A panel is blocked and the B panel is fully visible.
        Assert.Equal("blocked", Run("click " + Btn(4)).Trim());
        Run("call UICanvas/ControllerPanel/attackPanel OnCButtonClick");
        Assert.Equal(("blocked", 1f), (Run("click " + Btn(0)).Trim(), Get<CanvasGroup>("UICanvas/ControllerPanel/attackPanel/skillButtonsBPanel").alpha));
        Run("call UICanvas/ControllerPanel/attackPanel OnCButtonClick");
        Stick(150, 200);
        Run("wait 0.1");
        // While jumping, the slot 0 skill is masked and refused, but the slot 1 skill runs and
        // costs 10 ep.
        Assert.True(Get<AttackButtonX>(Btn(0)).isJumping);
        Assert.NotEqual(0, Find(Btn(0)).transform.GetChild(1).GetComponent<Image>().color.a);
        Assert.Equal(0, Find(Btn(1)).transform.GetChild(1).GetComponent<Image>().color.a);
        Run("click " + Btn(0), "click " + Btn(1), "wait 0.04");
        Assert.Equal(90, p.attribute.ep);
        Assert.Empty(Bullets("BulletM1911AP"));
        Run("touch", "call Joystick OnPointerUP", "wait 1.5");
        Assert.False(Get<AttackButtonX>(Btn(0)).isJumping);
    }

    [Fact]
    public void M1911SkillsShootThroughTheirAnimationEvents()
    {
        var p = Game();
        Equip((0, 0), (1, 1), (2, 2));
        Run("click " + Btn(0), "wait 0.06");
        // The first M1911 skill fires one bullet each way and stops the player.
        Assert.Equal(new[] { false, true }, Bullets("BulletM1911").Select(b => b.GetComponent<SpriteRenderer>().flipX).OrderBy(f => f));
        Assert.Equal(0, p.rigidbody.velocity.x);
        Run("wait 1.5");
        // The skill still holds the player after 1.5 s.
        Assert.True(p.skillBusy);
        Run("wait 0.1", "click " + Btn(1), "wait 0.06");
        Assert.Single(Bullets("BulletM1911AP"));
        Run("wait 0.9");
        Assert.False(p.skillBusy);
        Run("click " + Btn(2), "wait 0.06");
        Assert.Single(Bullets("BulletM1911Boom"));
        Run("wait 1.5");
        Assert.False(p.skillBusy);
        // The three skills together spend 65 of 100 ep.
        Assert.Equal(35, p.attribute.ep);
    }

    [Fact]
    public void GoldPistolSwapsTheWeaponAndItsSkillsHitPayAndSpin()
    {
        var p = Game();
        Equip((0, 0));
        // At x = 5.8 the player stands by the weapon pickup.
        Run("put Player 5.8 0.16", "wait 0.5");
        Assert.NotNull(Find("WeaponIcon"));
        GoldManager.instance.CreateGold(1, Vector3.zero);
        // Moving a coin onto the pickup must not throw.
        Assert.DoesNotContain("Exception", Run("put Gold1(Clone) 6 0.3", "wait 0.1"));
        Object.Destroy(Find("Gold1(Clone)"));
        Assert.Null(Find("WeaponIcon"));
        // Taking the gold pistol changes the weapon name in the player and the info panel, removes
        // the skill buttons and puts gold skills into the icon slots.
        Assert.Equal("Pistol_Gold", p.weaponName);
        Assert.Equal("Pistol_Gold", Get<ControllerPlayerInfoPanel>(Info).weaponName);
        Assert.Null(Find(Btn(0)));
        Assert.Equal("Anim_Suit_Gold_RX", Get<SkillIcon>(Icons + "2/SkillIcon(Clone)").info.skillName);
        Run("click " + AButton, "wait 0.06");
        Assert.Single(Bullets("BulletGold"));

        Equip((0, 0), (1, 1), (2, 2));
        var ninja = Get<EnemyBase>("ninja");
        Run("put ninja 8.8 0.2", "click " + Btn(0), "wait 0.1");
        // Its two colliders take a hit each of demageValue 10 ± 10%, ×1.5 on a crit.
        Assert.InRange(100 - ninja.attribute.hp, 18, 32);
        Assert.Equal(0, ninja.attribute.moveSpeed);
        Assert.True(p.skillBusy);
        Run("wait 3");
        // The blackout of the first gold skill sets the ninja's speed to 0 for about 3 s and
        // restores it to 1 afterward.
        Assert.Equal(1, ninja.attribute.moveSpeed);

        Run("click " + Btn(1), "wait 0.04");
        // The second gold skill leaves the player with 50 hp and 50 gold.
        Assert.Equal((50, 50), (p.attribute.hp, p.gold));
        Run("put ninja 30 0.2", "put Player 0 0.16", "click " + Btn(2), "wait 1.5");
        // With no enemy near, the spin spawns 36 bullets and its Gold360 object is gone within 1.5
        // s.
        Assert.Equal(36, Object.FindObjectsOfType<Gold360Bullet>().Length);
        Assert.Null(Find("Gold360(Clone)"));

        // Getting hit 0.2 s into a new spin ends it early, with only 3 to 8 bullets out.
        Run("wait 8", "click " + Btn(2), "wait 0.2", "call SkillManager Do Anim_Fat_LunZhan2 Monster Player", "wait 0.06");
        Assert.Null(Find("Gold360(Clone)"));
        Assert.InRange(Object.FindObjectsOfType<Gold360Bullet>().Length, 3, 8);

        // A second blackout while one holds starts over from the speed before both.
        ninja.SendMessage("Msg_Blackout", new EnemyBase.Msg_Blackout_Parameter { time = 3 });
        Run("wait 1");
        ninja.SendMessage("Msg_Blackout", new EnemyBase.Msg_Blackout_Parameter { time = 3 });
        Run("wait 2");
        // Held from the second call: 3 s after the first it still reads 0, and by 4.1 s it is back
        // to the original 1.
        Assert.Equal(0, ninja.attribute.moveSpeed);
        Run("wait 1.1");
        Assert.Equal(1, ninja.attribute.moveSpeed);
    }

    [Fact]
    public void BaseSkillsDashFlashThroughTheWallRecoverAndSpeedUp()
    {
        var p = Game();
        Equip((8, 0), (9, 1), (10, 2), (11, 3));
        Run("click " + Btn(0), "wait 0.8");
        // The dash carries the player about 2.8 to the right.
        Assert.InRange(p.transform.position.x, 2.7f, 2.9f);

        Run("call SkillManager Do Anim_Ninja_Attack ninja Player", "click " + Btn(2), "wait 0.7");
        // Recovery adds 10 hp (75 → 85) and costs 10 ep.
        Assert.Equal((85, 90), (p.attribute.hp, p.attribute.ep));
        Run("click " + Btn(3), "wait 0.04");
        // The speed skill doubles animator speed and adds a SuitSpeed effect under the player, and
        // both are gone after 10 s.
        Assert.Equal(2, Get<Animator>("Player").speed);
        Assert.NotNull(Find("Player/SuitSpeed(Clone)"));
        Run("wait 10");
        Assert.Equal(1, Get<Animator>("Player").speed);
        Assert.Null(Find("Player/SuitSpeed(Clone)"));

        Run("put Player -5.5 0.16");
        Stick(100, 150);
        // From x = −5.5, facing left, the flash skill passes through the wall to about −9.6.
        Run("wait 0.04", "touch", "call Joystick OnPointerUP", "click " + Btn(1), "wait 0.6");
        Assert.InRange(p.transform.position.x, -9.7f, -9.5f);
    }

    [Fact]
    public void PlayerPanelPausesAndTurnsButtonsIntoIconsThatKeepTheirCooldown()
    {
        Game();
        // The icon slots start filled only at 0, 1, 2 and 8 to 11.
        Assert.Equal(new[] { 0, 1, 2, 8, 9, 10, 11 }, Enumerable.Range(0, 16).Where(i => Find(Icons + i).transform.childCount > 0));
        Equip((1, 0));
        Run("click " + Btn(0), "wait 1");
        Run($"call {Info} OnPlayerImageClick", "wait 0.02");
        // Opening the panel pauses the game and turns the used skill's button into an icon, which
        // keeps its remaining cooldown. That cooldown goes on counting during the pause.
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Find(Btn(0)));
        var icon = Get<SkillIcon>(Slots + "0/SkillIcon(Clone)");
        float timer = icon.timer;
        Assert.InRange(timer, 1, 2.9f);
        Run("wait 0.5");
        Assert.True(icon.timer > timer);

        Run("call UICanvas/PlayerPanel OnItemButtonClick");
        // On the items tab the skill icon cannot be dragged.
        Assert.Equal("blocked", Run($"drag {Slots}0/SkillIcon(Clone) -").Trim());
        Run("call UICanvas/PlayerPanel OnSkillButtonClick", "call UICanvas/PlayerPanel OnControlPanelButtonClick", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        var button = Get<AttackButtonX>(Btn(0));
        // Closing the panel restores the button with its cooldown not finished. The 1.5 s that
        // follow are enough to finish it.
        Assert.False(button.cooled);
        Run("wait 1.5");
        Assert.True(button.cooled);
    }

    [Fact]
    public void DraggedIconsFillEmptySlotsSwapOrGoBack()
    {
        Game();
        Run($"call {Info} OnPlayerImageClick", "wait 0.02");
        SkillIcon a = Get<SkillIcon>(Icons + "0/SkillIcon(Clone)"), b = Get<SkillIcon>(Icons + "1/SkillIcon(Clone)");
        // The second drag onto the occupied slot sends b back to icon slot 1.
        Run($"drag {Icons}0/SkillIcon(Clone) {Slots}0", $"drag {Icons}1/SkillIcon(Clone) {Slots}0");
        Assert.Equal((Slots + "0", Icons + "1"), (Path(a), Path(b)));
        // Dropping onto the slot's icon swaps the two: b takes the slot and a returns to icon slot
        // 0.
        Run($"drag {Icons}1/SkillIcon(Clone) {Slots}0/SkillIcon(Clone)");
        Assert.Equal((Icons + "0", Slots + "0"), (Path(a), Path(b)));
        // Dropping an icon on another icon slot, or on nothing, returns it to where it was, and
        // raycasts are blocked again afterward.
        Run($"drag {Icons}0/SkillIcon(Clone) {Icons}5", $"drag {Slots}0/SkillIcon(Clone) -");
        Assert.Equal((Icons + "0", Icons + "1"), (Path(a), Path(b)));
        Assert.True(a.GetComponent<CanvasGroup>().blocksRaycasts);
    }

    /// <summary>
    /// Builds the slash path of the component's parent up to the root, leaving out the component's
    /// own object, so it names the slot the icon sits in.
    /// </summary>
    static string Path(Component c)
    {
        string s = c.transform.parent.name;
        for (Transform t = c.transform.parent.parent; t != null; t = t.parent) s = t.name + "/" + s;
        return s;
    }
}
