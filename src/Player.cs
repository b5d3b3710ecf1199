/*
 * Controls a 2D player character. FixedUpdate ground-checks with an overlap circle and turns
 * mobile joystick input into Rigidbody2D velocity. Update mirrors ground, motion and death state
 * into Animator bools. Health, stamina and gold change only through the Msg_* methods: restores
 * are clamped to the maximums, floating numbers go through FloatCanvas, and events let UI panels
 * refresh. Animation-event methods spawn bullet prefabs from Resources at the left or right attack
 * point, chosen by sprite.flipX. Awake publishes a static instance, which bullets and KeepEp10
 * read attributes through. Start resolves the component references that the per-frame methods rely
 * on.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {

    // 属性初始化值
    [System.Serializable]
    public struct PlayerAttribute
    {
        /// <summary>
        /// Current health. Msg_DeHP subtracts from it with no floor, and Update reacts once it
        /// reaches zero or below.
        /// </summary>
        public int hp;
        public int maxHp;
        public int ep;
        public int maxEp;
        /// <summary>
        /// Amount added per call of ReHpIntervalSecond; sEp does the same for ReEpIntervalSecond.
        /// </summary>
        public int sHp;
        public int sEp;
        /// <summary>
        /// Base damage for bullets. PlayerBullet rolls uniformly within demageValue × (1 ±
        /// floatDemage), so 10 with 0.2 gives 8 to 12.
        /// </summary>
        public float demageValue;
        public float floatDemage;
        public int defenceValue;
        /// <summary>
        /// Chance from 0 to 1, compared with Random.Range(0, 1f). cirtScale multiplies the rolled
        /// damage on a crit.
        /// </summary>
        public float critRate;
        public float cirtScale;
        public float moveSpeed;
        /// <summary>
        /// Used directly as the upward jump velocity, and also scales the JumpTime period.
        /// </summary>
        public float jumpHeight;
    }

    /// <summary>
    /// Assigned in Awake, so the last Player to wake is the one other scripts reach.
    /// </summary>
    public static Player instance;

    public new string name;
    public PlayerAttribute attribute;
    /// <summary>
    /// Recomputed every FixedUpdate. IsJumping returns its negation.
    /// </summary>
    public bool isGround;
    /// <summary>
    /// Layers counted as ground by the overlap check.
    /// </summary>
    public LayerMask layerMask;
    public LayerMask layerAttackMask;
    public enum PlayerStatus
    {
        Stand,
        Move,
        Jump,
        Repel,
        Normal,
    }
    public PlayerStatus playerStatus;
    public SpriteRenderer sprite;
    public new Rigidbody2D rigidbody;
    Animator animator;
    public CircleCollider2D body;
    // bulletPoint
    public Transform bloodPoint;
    // Ground Is-
    Transform checkPoint;
    /// <summary>
    /// Copied from the body collider radius in Start. The ground check widens it by 0.1.
    /// </summary>
    float checkRadius;
    // Jump
    float heightDifference;
    /// <summary>
    /// Holds at most two recent y positions for GetHeightDifference.
    /// </summary>
    List<float> heightList;
    // 移动端控制
    public Joystick joystick;
    /// <summary>
    /// While true, Msg_DeHP ignores incoming damage entirely.
    /// </summary>
    public bool noDeHp;
    public bool mirror;
    public Tweener tw;
    /// <summary>
    /// Set to "Pistol_M1911" in Start. M1911_Attack picks its bullet prefab by this string.
    /// </summary>
    public string weaponName;
    public int gold;

    // wall
    public Wall wall;

    /// <summary>
    /// Copied from attribute.moveSpeed in Start. The movement and repel code read
    /// attribute.moveSpeed, not this copy.
    /// </summary>
    public float moveSpeed;

    // M1911 Attack 向右 左 攻击点
    public Transform rightAp;
    public Transform leftAp;

    // 武器
    public WeaponInfo weaponInfo;

    // Player技能忙碌状态
    public bool skillBusy;

    // M1911 音效
    public AudioClip pistol_normal;
    public AudioClip pistol_boom;

    // 跳
    public bool jump;
    /// <summary>
    /// JumpTime flips jump every jumpD seconds. UseMobileController only applies a joystick jump
    /// while jump is false.
    /// </summary>
    public float jumpD;

    // Player状态面板数据更新
    public delegate void D_PlayerInfo();
    public event D_PlayerInfo E_PlayerInfo;

    // 更新控制界面信息数据Event
    public delegate void OnControllerPlayerInfoPanelDataUpdate();
    /// <summary>
    /// Raised once in Start and after each gold change.
    /// </summary>
    public event OnControllerPlayerInfoPanelDataUpdate EventControllerPlayerInfoPanelDataUpdate;

    // 更新顶层控制界面状态数据Event
    public delegate void OnControllerPlayerStatusPanelDataUpdate();
    /// <summary>
    /// Raised after every hp or ep change. KeepEp10 temporarily adds OnEpChanged to it.
    /// </summary>
    public event OnControllerPlayerStatusPanelDataUpdate EventControllerPlayerStatusPanelDataUpdate;

    // Player状态改变
    public delegate void OnPlayerStatusChanged(bool x);
    /// <summary>
    /// Raised with false on entering, and true on leaving, a collision with anything not tagged
    /// Wall or SceneC.
    /// </summary>
    public event OnPlayerStatusChanged EventPlayerStatusChanged;

    // Player 体力改变
    public delegate void OnPlayerEPValueChanged(int value);
    /// <summary>
    /// Carries the current ep after Msg_DeEP or a regeneration step below the cap.
    /// </summary>
    public event OnPlayerEPValueChanged EventPlayerEPValueChaned;

    // Player的技能Busy状态
    public delegate void OnPlayerSkillBusy(bool b);
    public event OnPlayerSkillBusy EventPlayerSkillBusy;
    static TweenCallback bq;

    /// <summary>
    /// Forwards b to the subscribers. It does not set the skillBusy field.
    /// </summary>
    public void SkillIStatusBusy(bool b)
    {
    
        if(EventPlayerSkillBusy != null)
        {
            EventPlayerSkillBusy(b);
        }
    }
    /// <summary>
    /// Awake runs before any Start in the loaded scene, so other scripts' Start can already use
    /// instance.
    /// </summary>
    void Awake()
    {
        // 获得实例
        instance = this;   
    }

    
    // Use this for initialization
    void Start () {
        // 高度列表初始化
        heightList = new List<float>();
        // 获得组件引用
        sprite = GetComponent<SpriteRenderer>();
        rigidbody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        body = GetComponentInChildren<CircleCollider2D>();
        // The object must have children named bloodPoint and checkPoint, or these lookups fail.
        bloodPoint = transform.FindChild("bloodPoint").transform;
        checkPoint = transform.FindChild("checkPoint").transform;
        // The ground-check radius follows the child CircleCollider2D, so resizing that collider
        // changes the check.
        checkRadius = body.radius;

        moveSpeed = attribute.moveSpeed;

        // Enter GameScene Update Player's Info
        ControllerPlayerInfoPanelDataUpdate();
        ControllerPlayerStatusPanelDataUpdate();

        // JumpTime inverts its argument on entry, so the first cycle sets jump to false, which
        // opens the jump window.
        jump = true;


        weaponName = "Pistol_M1911";

        StartCoroutine(JumpTime(jump));
    }
	
	// Update is called once per frame
	void Update () {
        SetAnimatorStatus();
        // Once hp is at or below zero, clearing joystick makes UseMobileController return at once.
        // The dead animation is then forced every frame.
        if (attribute.hp <= 0)
        {
            joystick = null;
            animator.SetBool("dead", true);
            animator.Play("suit_dead");
        }
        // Any nonzero velocity, including falling, sets the "action" bool on the animator of the
        // info panel's first child. UICanvas.instance must exist.
        if(rigidbody.velocity != new Vector2(0,0))
        {
            UICanvas.instance.controllerPanel.infoPanel.transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("action", true);
        }else
        {
            UICanvas.instance.controllerPanel.infoPanel.transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("action", false);
        }
    }

    /// <summary>
    /// Ground test first, so the movement step below sees this step's isGround.
    /// </summary>
    void FixedUpdate()
    {
        // API
        isGround = Physics2D.OverlapCircle(checkPoint.position, checkRadius + 0.1f, layerMask);

        UseMobileController();
        UseMobileController();

        // 确认人物是否在边界（EasyAR内存在的Bug）
        if (transform.position.x < -9.28f)
        {
            // Past the left limit, x comes out negative. At position -10, x is 9.28 - 10 = -0.72,
            // and the first child is shifted to local x 0.72.
            float x = 9.28f - Mathf.Abs(transform.position.x);
            transform.GetChild(0).transform.localPosition = new Vector3(-x, 0, 0);
        }
        if(transform.position.x > 26.94f)
        {
            // Past the right limit, at position 28, x is 26.94 - 28 = -1.06, and the first child
            // is shifted to local x -1.06.
            float x = 26.94f - Mathf.Abs(transform.position.x);
            transform.GetChild(0).transform.localPosition = new Vector3(x, 0, 0);
        }
    }

    // Some Draw
    void OnDrawGizmos()
    {
        
    }

    // Collision
    void OnCollisionEnter2D(Collision2D other)
    {
        // Tags are compared on the other collider. SceneC contacts change nothing here.
        if(other.collider.tag == "Wall")
        {
            wall = other.collider.gameObject.GetComponent<Wall>();
        }else if(other.collider.tag != "SceneC")
        {
            // Say Player is not on RealBase
            EventPlayerStatusChanged(false);
        }
    }
    void OnCollisionStay2D(Collision2D other)
    {
        if (other.collider.tag == "Wall")
        {
            // Refills wall if a contact is still held after wall was cleared, for example after
            // leaving one wall while touching another.
            if(wall == null)
            {
                wall = other.collider.gameObject.GetComponent<Wall>();
            }
        }
    }
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.collider.tag == "Wall")
        {
            // Clears wall whichever wall was left, so the Stay callback may set it again on the
            // next physics step.
            wall = null;
        }else if(other.collider.tag != "SceneC")
        {
            // Say to others Player is not on RealBase/SceneA
            EventPlayerStatusChanged(true);
        }  
    }

    // Trigger
    void OnTriggerEnter2D(Collider2D other)
    {
        
    }
    void OnTriggerStay2D(Collider2D other)
    {
        
    }
    void OnTriggerExit2D(Collider2D other)
    {
        
    }

    // Player 信息更新
    void ControllerPlayerInfoPanelDataUpdate()
    {
        if(EventControllerPlayerInfoPanelDataUpdate != null)
        {
            EventControllerPlayerInfoPanelDataUpdate();
        }
    }
    // Player UI状态更新
    void ControllerPlayerStatusPanelDataUpdate()
    {
        if (EventControllerPlayerStatusPanelDataUpdate != null)
        {
            EventControllerPlayerStatusPanelDataUpdate();
        }
    }
    void ReHpIntervalSecond()
    {
        // Exactly full returns without an update. A step that would pass maxHp clamps to it: hp
        // 95, sHp 10, maxHp 100 gives 100.
        if(attribute.hp == attribute.maxHp)
        {
            return;
        }else if(attribute.hp + attribute.sHp >= attribute.maxHp)
        {
            attribute.hp = attribute.maxHp;
            ControllerPlayerStatusPanelDataUpdate();
            return;
        }else
        {
            attribute.hp += attribute.sHp;
            ControllerPlayerStatusPanelDataUpdate();
            return;
        }
    }
    void ReEpIntervalSecond()
    {
        // Same clamp as health. The EP event is raised after any change but not when ep was
        // already full.
        if (attribute.ep == attribute.maxEp)
        {
            return;
        }
        else if (attribute.ep + attribute.sEp >= attribute.maxEp)
        {
            attribute.ep = attribute.maxEp;
            ControllerPlayerStatusPanelDataUpdate();
        }
        else
        {
            attribute.ep += attribute.sEp;
            ControllerPlayerStatusPanelDataUpdate();
        }
        EventPlayerEPValueChaned(attribute.ep);
    }
    public struct Msg_DeHP_Parameter
    {
        public int value;
        public FloatCanvas.NumberTypeX type;
    }
    // ChangeMaxHP
    public void Msg_CMaxHP(int value)
    {
        // Only the cap moves. hp is not reduced, so lowering the cap can leave hp above it.
        attribute.maxHp += value;
        ControllerPlayerStatusPanelDataUpdate();
    }
    /// <summary>
    /// Shows "-value" above bloodPoint, plays the head hurt animation, then subtracts and refreshes
    /// the panel.
    /// </summary>
    public void Msg_DeHP(Msg_DeHP_Parameter par)
    {
        if (noDeHp)
            return;

        string value = "-" + par.value.ToString();
        FloatCanvas.instance.CreateFloatNumber(value, bloodPoint.transform.position, par.type);
        UICanvas.instance.controllerPanel.infoPanel.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("head_hurt");
        attribute.hp -= par.value;
        ControllerPlayerStatusPanelDataUpdate();
    }
    // Dead
    public void Dead()
    {
        // The scene name must be in the build's scene list for LoadScene to find it.
        SceneManager.LoadScene("ReplayeScene");
    }
    public struct Msg_ReHP_Parameter
    {
        public int value;
        public FloatCanvas.NumberTypeX type;
    }
    // ReHP
    public void Msg_ReHP(Msg_ReHP_Parameter par)
    {
        // Full health shows no floating number at all.
        if (attribute.maxHp == attribute.hp)
            return;
        int temp = 0;
        int temp1 = par.value;

        // Clamps the shown and applied amount to the room left. hp 90, maxHp 100 and value 25 give
        // temp 115, so temp1 becomes 10 and "+10" is shown.
        temp = attribute.hp + par.value;
        if(temp > attribute.maxHp)
        {
            temp1 = attribute.maxHp - attribute.hp;
        }

        string value = "+" + temp1.ToString();
        FloatCanvas.instance.CreateFloatNumber(value, bloodPoint.transform.position, par.type);
        attribute.hp += temp1;
        ControllerPlayerStatusPanelDataUpdate();
    }
    public struct Msg_DeEP_Parameter
    {
        public int value;
        public FloatCanvas.NumberType type;
    }
    // DeEP
    public void Msg_DeEP(Msg_DeEP_Parameter par)
    {
        // No lower bound. Listeners get the new ep before the panel refresh.
        attribute.ep -= par.value;
        EventPlayerEPValueChaned(attribute.ep);
        ControllerPlayerStatusPanelDataUpdate();
    }
    public struct Msg_ReEP_Parameter
    {
        public int value;
        public FloatCanvas.NumberTypeX type;
    }
    // ReEP
    public void Msg_ReEP(Msg_ReEP_Parameter par)
    {
        // Same clamp as Msg_ReHP. ep 70, maxEp 100 and value 50 apply +30. Unlike Msg_DeEP, it
        // raises no EP event.
        if (attribute.maxEp == attribute.ep)
            return;

        int temp = 0;
        int temp1 = par.value;

        temp = attribute.ep + par.value;
        if (temp > attribute.maxEp)
        {
            temp1 = attribute.maxEp - attribute.ep;
        }

        string value = "+" + temp1.ToString();
        FloatCanvas.instance.CreateFloatNumber(value, bloodPoint.transform.position, par.type);
        attribute.ep += temp1;
        ControllerPlayerStatusPanelDataUpdate();
    }

    public struct Msg_GetGold_Parameter
    {
        public int value;
    }
    // GetGoldOrKeyAndUpdatePanelInfo
    public void Msg_GetGold(Msg_GetGold_Parameter par)
    {
        // Invokes the info-panel event directly after adding the amount.
        gold += par.value;

        EventControllerPlayerInfoPanelDataUpdate();
    }

    public struct Msg_Repel_Parameter
    {
        /// <summary>
        /// dis serves as both the tween's end value and its duration in seconds.
        /// </summary>
        public float dis;
        public Transform trans;
    }
    // repel
    public void Msg_Repel(Msg_Repel_Parameter par)
    {
        float t = 0;

        // The tween of t is only a timer. With dis 0.5, the "repel" bool stays true for 0.5 s.
        // During that time both controller methods return early, so the velocity set in OnStart is
        // not overwritten by input.
        DOTween.To(() => t, x => t = x, par.dis, par.dis).
            OnStart(() =>
        {
            animator.SetBool("repel",true);
            // The player is pushed away from trans horizontally at half the attribute speed. A
            // player left of the source moves left.
            if(transform.position.x < par.trans.position.x)
            {
                rigidbody.velocity = new Vector2(-attribute.moveSpeed / 2f, 0);
            }
            else
            {
                rigidbody.velocity = new Vector2(attribute.moveSpeed / 2f, 0);
            }

        }).
        OnComplete(() =>
        {
            animator.SetBool("repel", false);
        }).
        OnUpdate(()=> {
            
        });

        // Both branches reset the scale to (1, 1, 1). Facing is carried by sprite.flipX, not by
        // scale.
        if(transform.position.x < par.trans.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }else
        {
            Vector3 v3 = new Vector3(transform.position.x + par.dis, transform.position.y, 0);
            transform.localScale = new Vector3(1, 1, 1);
        }
    }

    // Animator
    public void Shot()
    {
    }

    // EntertainAnimatorStatus
    void SetAnimatorStatus()
    {
        // "jumping" is simply the inverse of the ground check.
        if (isGround)
        {
            animator.SetBool("jumping", false);
        }
        else
        {
            animator.SetBool("jumping", true);
        }

        // "moving" is true for any horizontal velocity other than exactly zero, including a repel
        // push.
        if (rigidbody.velocity.x == 0)
        {
            animator.SetBool("moving", false);
        }
        else
        {
            animator.SetBool("moving", true);
        }
    }

    // Use PC
    void UsePCController()
    {
        // Knockback blocks all keyboard input until the repel tween completes.
        if(animator.GetBool("repel"))
        {
            return;
        }
        // Jump
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (isGround)
            {
                // Jump only starts from the ground, by overwriting the vertical velocity.
                rigidbody.velocity = new Vector2(rigidbody.velocity.x, attribute.jumpHeight);
            }
        }
        // Move
        if (Input.GetAxis("Horizontal") > 0.3f)
        {
            sprite.flipX = false;
            // Speed scales with the axis value. Inside the ±0.3 dead zone, horizontal velocity is
            // left as it was, not zeroed.
            rigidbody.velocity = new Vector2(attribute.moveSpeed * Input.GetAxis("Horizontal"), rigidbody.velocity.y);
        }
        else if (Input.GetAxis("Horizontal") < -0.3f)
        {
            sprite.flipX = true;
            rigidbody.velocity = new Vector2(attribute.moveSpeed * Input.GetAxis("Horizontal"), rigidbody.velocity.y);
        }
        // Use Key Down Shot / Slash
        if (Input.GetKey(KeyCode.Space))
        {
            // "shotting" follows Space being held. Shot runs once on release.
            animator.SetBool("shotting",true);
        }
        else
        {
            animator.SetBool("shotting",false);
        }

        if(Input.GetKeyUp(KeyCode.Space))
        {
            Shot();

        }
    }
    /// <summary>
    /// Each run waits jumpD seconds, then starts a fresh copy with the flipped flag, so jump
    /// alternates forever. jumpHeight 10 gives 1.375 s per phase. jumpD is recomputed each cycle,
    /// so jumpHeight changes apply on the next phase.
    /// </summary>
    public IEnumerator JumpTime(bool x)
    {
        jump = !x;
        jumpD = 0.1375f * attribute.jumpHeight;
        yield return new WaitForSeconds(jumpD);
        StartCoroutine(JumpTime(jump));
    }

    // Use Mobile
    void UseMobileController()
    {
        if (joystick == null)
            return;
        
        // Knockback or a "stand" animator state suppresses joystick control entirely.
        if(animator.GetBool("repel") || animator.GetBool("stand"))
        {
            return;
        }

        if (joystick.jActive)
        {
            // On the ground, a jump is allowed only in the open phase of the jump window. Steering
            // works in both phases and in the air.
            if (IsJumping() == false)
            {
                if(jump == false)
                {
                    if (joystick.dir.y > 0.3f)
                    {
                        rigidbody.velocity = new Vector2(rigidbody.velocity.x, attribute.jumpHeight);
                    }
                    if (joystick.dir.x > 0.3f)
                    {
                        sprite.flipX = false;
                        // This reads velocity.y after the jump assignment above, so jumping and
                        // steering in the same step combine.
                        rigidbody.velocity = new Vector2(attribute.moveSpeed * joystick.dir.x, rigidbody.velocity.y);
                    }
                    else if (joystick.dir.x < -0.3f)
                    {
                        sprite.flipX = true;
                        rigidbody.velocity = new Vector2(attribute.moveSpeed * joystick.dir.x, rigidbody.velocity.y);
                    }
                }
                else
                {
                    if (joystick.dir.x > 0.3f)
                    {
                        sprite.flipX = false;
                        rigidbody.velocity = new Vector2(attribute.moveSpeed * joystick.dir.x, rigidbody.velocity.y);
                    }
                    else if (joystick.dir.x < -0.3f)
                    {
                        sprite.flipX = true;
                        rigidbody.velocity = new Vector2(attribute.moveSpeed * joystick.dir.x, rigidbody.velocity.y);
                    }
                }
                
            }
            else
            {
                if (joystick.dir.x > 0.3f)
                {
                    sprite.flipX = false;

                    rigidbody.velocity = new Vector2(attribute.moveSpeed * joystick.dir.x, rigidbody.velocity.y);
                }
                else if (joystick.dir.x < -0.3f)
                {
                    sprite.flipX = true;

                    rigidbody.velocity = new Vector2(attribute.moveSpeed * joystick.dir.x, rigidbody.velocity.y);
                }
            }
        }
        else
        {
            // With the stick released, horizontal motion stops unless the "fg" animator bool is
            // set.
            if (animator.GetBool("fg"))
            {
                return;
            }
            else
            {
                rigidbody.velocity = new Vector2(0, rigidbody.velocity.y);
            }  
        }
         
    }

    public enum JumpStatus { None, Up, Down }
    public JumpStatus GetJumpStatus()
    {
        JumpStatus x;

        // Only an exact zero counts as None. Any tiny vertical drift reads as Up or Down.
        if (rigidbody.velocity.y == 0)
        {
            x = JumpStatus.None;
        }else if(rigidbody.velocity.y > 0)
        {
            x = JumpStatus.Up;
        }
        else
        {
            x = JumpStatus.Down;
        }

        return x;
    }
    public float GetHeightDifference()
    {
        float x;

        // The first two calls only record a sample and return 0. From the third call on, it
        // returns the change since the previous call. Heights 1.0, 1.5 and 2.2 return 0, 0, 0.7.
        if(heightList.Count == 2)
        {
            heightList.RemoveAt(0);
            heightList.Add(transform.position.y);
            x = Mathf.Abs(heightList[1] - heightList[0]);
        }
        else
        {
            heightList.Add(transform.position.y);
            x = 0f;
        }
        return x;
    }

    // Animator
    public void Anim_Stand()
    {
        animator.Play("suit_idle");
    }
    public void Anim_Run()
    {
        animator.Play("suit_move");
    }
    public void Anim_Jump()
    {
        animator.Play("suit_jump");
    }
    public bool IsJumping()
    {
        return (isGround == true) ? false : true;
    }
    // Animator JumpAttckEnd
    public void S()
    {

    }
    // Animator SlashJump Attack End
    public void EndJumpAttack()
    {
        animator.SetBool("attack",false);
    }
    // 恢复生命与体力各10%
    public void Anim_ReMaxHpEp10P()
    {
        // Integer division truncates, so maxHp 95 restores 9. Both amounts are then clamped by the
        // restore methods.
        int i = attribute.maxHp / 10;
        int j = attribute.maxEp / 10;
        Msg_ReHP(new Msg_ReHP_Parameter { value = i, type = FloatCanvas.NumberTypeX.None });
        Msg_ReEP(new Msg_ReEP_Parameter { value = j, type = FloatCanvas.NumberTypeX.None });
    }
    // Attack Achived & Animator.
    public void M1911_Attack()
    {
        // The clip is set on this object's AudioSource but played through the instance's
        // AudioSource. Unmatched weaponName values play the sound and spawn nothing.
        GetComponent<AudioSource>().clip = pistol_normal;
        Player.instance.GetComponent<AudioSource>().Play();
        if (weaponName == "Pistol_M1911")
        {
            // The prefab is loaded by name from a Resources folder. A missing asset makes b null.
            GameObject b = Resources.Load("BulletM1911") as GameObject;
            // flipX true means facing left. The bullet spawns at the left point and Do(true) sends
            // it toward negative x.
            if (sprite.flipX)
            {
                GameObject bm = GameObject.Instantiate(b);
                bm.transform.position = Vector3.zero;
                bm.transform.position = transform.position + leftAp.transform.localPosition;
                bm.GetComponent<PlayerBullet>().Do(true);
            }
            else
            {
                GameObject bm = GameObject.Instantiate(b);
                bm.transform.position = Vector3.zero;
                bm.transform.position = transform.position + rightAp.transform.localPosition;
                bm.GetComponent<PlayerBullet>().Do(false);
            }
        }else if(weaponName == "Pistol_Gold")
        {
            GameObject b = Resources.Load("BulletGold") as GameObject;
            if (sprite.flipX)
            {
                GameObject bm = GameObject.Instantiate(b);
                bm.transform.position = Vector3.zero;
                bm.transform.position = transform.position + leftAp.transform.localPosition;
                bm.GetComponent<PlayerBullet>().Do(true);
            }
            else
            {
                GameObject bm = GameObject.Instantiate(b);
                bm.transform.position = Vector3.zero;
                bm.transform.position = transform.position + rightAp.transform.localPosition;
                bm.GetComponent<PlayerBullet>().Do(false);
            }
        }    
    }

    public void M1911_AP()
    {
        // Same spawn rule as M1911_Attack, with the AP prefab and no weapon check.
        GameObject b = Resources.Load("BulletM1911AP") as GameObject;
        GetComponent<AudioSource>().clip = pistol_normal;
        Player.instance.GetComponent<AudioSource>().Play();
        if (sprite.flipX)
        {
            GameObject bm = GameObject.Instantiate(b);
            bm.transform.position = Vector3.zero;
            bm.transform.position = transform.position + leftAp.transform.localPosition;
            bm.GetComponent<PlayerBullet>().Do(true);
        }
        else
        {
            GameObject bm = GameObject.Instantiate(b);
            bm.transform.position = Vector3.zero;
            bm.transform.position = transform.position + rightAp.transform.localPosition;
            bm.GetComponent<PlayerBullet>().Do(false);
        }
    }

    /// <summary>
    /// 三线射击硬核射击时朝右射击分支
    /// </summary>
    public void M1911_SXSJ_AttackRight()
    {
        // Always fires right, regardless of the sprite's facing.
        GetComponent<AudioSource>().clip = pistol_normal;
        Player.instance.GetComponent<AudioSource>().Play();
        GameObject b = Resources.Load("BulletM1911") as GameObject;
        GameObject bm = GameObject.Instantiate(b);
        bm.transform.position = Vector3.zero;
        bm.transform.position = transform.position + rightAp.transform.localPosition;
        bm.GetComponent<PlayerBullet>().Do(false);
    }
    /// <summary>
    /// 三线射击硬核射击时朝左射击分支
    /// </summary>
    public void M1911_SXSJ_AttackLeft()
    {
        // Always fires left, regardless of the sprite's facing.
        GetComponent<AudioSource>().clip = pistol_normal;
        Player.instance.GetComponent<AudioSource>().Play();
        GameObject b = Resources.Load("BulletM1911") as GameObject;
        GameObject bm = GameObject.Instantiate(b);
        bm.transform.position = Vector3.zero;
        bm.transform.position = transform.position + leftAp.transform.localPosition;
        bm.GetComponent<PlayerBullet>().Do(true);
    }
   
    public void M1911_Boom()
    {
        // Uses the boom clip on this object's own AudioSource.
        GameObject b = Resources.Load("BulletM1911Boom") as GameObject;
        GetComponent<AudioSource>().clip = pistol_boom;
        GetComponent<AudioSource>().Play();
        if (sprite.flipX)
        {
            GameObject bm = GameObject.Instantiate(b);
            bm.transform.position = Vector3.zero;
            bm.transform.position = transform.position + leftAp.transform.localPosition;
            bm.GetComponent<PlayerBullet>().Do(true);
        }
        else
        {
            GameObject bm = GameObject.Instantiate(b);
            bm.transform.position = Vector3.zero;
            bm.transform.position = transform.position + rightAp.transform.localPosition;
            bm.GetComponent<PlayerBullet>().Do(false);
        }
    }

    public void Gold_RX()
    {
        
    }
    public void Gold_SX()
    {
        // Plays whatever clip is currently assigned. The object is placed 3 units to the facing
        // side and 0.69 up. No Do call is made here, so no PlayerBullet tween is started.
        Player.instance.GetComponent<AudioSource>().Play();
        GameObject b = Resources.Load("Gold_SX_Bullet") as GameObject;
        if (sprite.flipX)
        {
            GameObject bm = GameObject.Instantiate(b);
            bm.transform.position = Vector3.zero;
            bm.transform.position = transform.position + new Vector3(-3,0.69f,0);
        }
        else
        {
            GameObject bm = GameObject.Instantiate(b);
            bm.transform.position = Vector3.zero;
            bm.transform.position = transform.position + new Vector3(3, 0.69f, 0);
        }
    }

    // 额外技能，10秒内保持体力
    public IEnumerator KeepEp10()
    {
        // Must run through StartCoroutine. For 10 seconds, every status refresh calls
        // Msg_ReEP(100). For example, Msg_DeEP of 20 leaves ep at 80, the refresh restores it to
        // 100, and the next refresh stops because Msg_ReEP returns when ep is full.
        Player.instance.Msg_ReEP(new Msg_ReEP_Parameter { value = 100, type = FloatCanvas.NumberTypeX.None });
        Player.instance.EventControllerPlayerStatusPanelDataUpdate += Player.instance.OnEpChanged;
        yield return new WaitForSeconds(10);
        Player.instance.EventControllerPlayerStatusPanelDataUpdate -= Player.instance.OnEpChanged;
    }
    public void OnEpChanged()
    {
        Player.instance.Msg_ReEP(new Msg_ReEP_Parameter { value = 100, type = FloatCanvas.NumberTypeX.None });
    }
}
