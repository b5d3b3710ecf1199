/*
 * Holds the skill and attack effects that other code triggers by method name. Do uses reflection
 * to find a public method of this class taking two GameObjects and runs it on the object created
 * in Awake. Enemy attack handlers deal fixed damage to the target and, through MirrorEffect, may
 * send part of it back to the attacker. Player suit skills use float tweens that drive no visible
 * value as timers: OnStart raises the Player busy flags and Animator bools, and OnComplete lowers
 * them. Skills that store their tween in Player.instance.tw first kill the previous one with
 * completion, so only one of those runs at a time.
 */
using System.Reflection;
using DG.Tweening;
using UnityEngine;

public class SkillManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. If several SkillManagers wake, the last one becomes the shared instance.
    /// </summary>
    public static SkillManager instance;

    void Awake()
    {
        instance = this;
        types = typeof(SkillManager);
        // Reflected handlers run on this separately created object, not on the scene component, so
        // any field of this class they read belongs to that object.
        reflectTest = System.Activator.CreateInstance(types);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Rolls an enemy's hit inside demage plus or minus the floatDemage fraction, truncating both
    /// bounds. For example, demage 10 and floatDemage 0.15 give max (int)11.5 = 11 and min (int)8.5
    /// = 8, so the roll is 8..11.
    /// </summary>
    public int GetAValue(GameObject eObj)
    {


        var eb = eObj.GetComponent<EnemyBase>();
        int max = (int)(eb.attribute.demage * (eb.attribute.floatDemage + 1));
        int min = (int)(eb.attribute.demage * (1 - eb.attribute.floatDemage));

        // The integer overload excludes its upper bound, so max + 1 is needed for max itself to be
        // rollable.
        return UnityEngine.Random.Range(min, max + 1);
    }

    public bool mirror = false;
    System.Type types;
    private object reflectTest;

    public void Do(string funcName, GameObject objA, GameObject objB)
    {
        // GetMethod with a type array matches only public methods whose parameters are exactly
        // (GameObject, GameObject). If funcName has no such method, mA is null and the Invoke line
        // throws.
        MethodInfo mA = types.GetMethod(funcName, new System.Type[] { typeof(GameObject), typeof(GameObject) });
        mA.Invoke(reflectTest, new object[] { objA, objB });
    }

    public void Func1(GameObject objA, GameObject[] objs)
    {

    }


    /// <summary>
    /// Sends damage back to the attacker eObj only while the player has mirror set. With noDeHp the
    /// whole value is returned; otherwise 30% is returned, truncated to an int. For example, 13
    /// gives 3.9 and so 3, and a value of 3 gives 0.
    /// </summary>
    public void MirrorEffect(GameObject eObj, float value)
    {
        if (!Player.instance.mirror)
            return;

        if (Player.instance.noDeHp)
        {
            eObj.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter
            {
                value = (int)value,
                type = FloatCanvas.NumberType.Purple
            });
        }
        else
        {
            float n = value * 0.3F;

            eObj.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter
            {
                value = (int)n,
                type = FloatCanvas.NumberType.Purple
            });
        }






    }

    /// <summary>
    /// Each enemy attack handler from here through Anim_Ninja_Attack follows one shape. It first
    /// mirrors its fixed amount onto the attacker objA, then sends the same amount to the target
    /// objB with a display type for the floating number. Here the amount is 7.
    /// </summary>
    public void Anim_Fat_LunZhan1(GameObject objA, GameObject objB)
    {
        MirrorEffect(objA, 7);
        objB.SendMessage("Msg_DeHP", new Player.Msg_DeHP_Parameter
        {
            value = 7,
            type = FloatCanvas.NumberTypeX.SWhite,
        });
    }
    public void Anim_Fat_LunZhan2(GameObject objA, GameObject objB)
    {
        MirrorEffect(objA, 10);
        objB.SendMessage("Msg_DeHP", new Player.Msg_DeHP_Parameter
        {
            value = 10,
            type = FloatCanvas.NumberTypeX.MYellow,
        });
        // Knockback is sent after the damage message, carrying the attacker's transform so the
        // target can be pushed relative to it, with a distance of 0.5.
        objB.SendMessage("Msg_Repel", new Player.Msg_Repel_Parameter()
        {
            trans = objA.transform,
            dis = 0.5f,
        });
    }

    /// <summary>
    /// The heaviest of these fixed hits: 50 to the target, and 15 mirrored back when the player's
    /// mirror applies without noDeHp.
    /// </summary>
    public void Anim_Bick_Attack(GameObject objA, GameObject objB)
    {
        MirrorEffect(objA, 50);
        objB.SendMessage("Msg_DeHP", new Player.Msg_DeHP_Parameter
        {
            value = 50,
            type = FloatCanvas.NumberTypeX.LRed,
        });
    }

    public void Anim_Thin_Apz(GameObject objA, GameObject objB)
    {
        MirrorEffect(objA, 13);
        objB.SendMessage("Msg_DeHP", new Player.Msg_DeHP_Parameter
        {
            value = 13,
            type = FloatCanvas.NumberTypeX.SYellow,
        });
    }

    public void Anim_Thin_SkillAttack(GameObject objA, GameObject objB)
    {
        MirrorEffect(objA, 9);
        objB.SendMessage("Msg_DeHP", new Player.Msg_DeHP_Parameter
        {
            value = 9,
            type = FloatCanvas.NumberTypeX.SWhite,
        });
    }
    public void Anim_Eye_Rotation(GameObject objA, GameObject objB)
    {
        MirrorEffect(objA, 5);
        objB.SendMessage("Msg_DeHP", new Player.Msg_DeHP_Parameter
        {
            value = 5,
            type = FloatCanvas.NumberTypeX.MYellow,
        });
    }
    public void Anim_Ninja_Attack(GameObject objA, GameObject objB)
    {
        MirrorEffect(objA, 25);
        objB.SendMessage("Msg_DeHP", new Player.Msg_DeHP_Parameter
        {
            value = 25,
            type = FloatCanvas.NumberTypeX.MWhite,
        });
    }

    /// <summary>
    /// Picks the shot animation from Animator bools. Moving on the ground gives the run shot,
    /// jumping gives a timed jump shot, and anything else gives the standing shot. Because the
    /// first test excludes jumping, a jump wins over moving. objB is not used.
    /// </summary>
    public void Anim_Suit_ZuoLun_Attack(GameObject objA, GameObject objB)
    {
        if (objA.GetComponent<Animator>().GetBool("moving") &&
           !objA.GetComponent<Animator>().GetBool("jumping"))
            objA.GetComponent<Animator>().Play("suit_run_shot");
        else
        if (objA.GetComponent<Animator>().GetBool("jumping"))
        {
            // A 0.25 s timer: OnStart plays the jump shot and sets attack, and OnComplete returns
            // to suit_jump and clears attack.
            float n = 0;
            DOTween.To(delegate ()
            {

                return n;
            }, delegate (float x)
            {
                n = x;
            }, 0.25f, 0.25f).OnStart(() =>
            {
                objA.GetComponent<Animator>().Play("suit_jump_shot");
                objA.GetComponent<Animator>().SetBool("attack", true);
            }).OnComplete(() =>
            {
                objA.GetComponent<Animator>().Play("suit_jump");
                objA.GetComponent<Animator>().SetBool("attack", false);
            });

        }

        else
            objA.GetComponent<Animator>().Play("suit_stand_shot");


    }



    /// <summary>
    /// Timed standing skill lasting 1.6 s. Its tween is not stored in Player.instance.tw, so a
    /// later tracked skill does not cancel it, and its OnComplete still clears the busy flags when
    /// the 1.6 s end.
    /// </summary>
    public void Anim_Suit_M1911_SXSJ(GameObject objA, GameObject objB)
    {
        float n = 0;
        DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 1.6f, 1.6f).OnStart(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", true);

            Player.instance.SkillIStatusBusy(true);

            Player.instance.skillBusy = true;
        }).OnComplete(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", false);

            Player.instance.SkillIStatusBusy(false);
            Player.instance.skillBusy = false;
        });

        // These two lines run immediately in the call, whereas the tween's OnStart fires only when
        // DOTween first updates it.
        objA.GetComponent<Player>().rigidbody.velocity = Vector2.zero;
        objA.GetComponent<Animator>().Play("suit_m1911_sxsj");
    }

    public void Anim_Suit_M1911_AP(GameObject objA, GameObject objB)
    {

        // Kill(true) completes the previous tracked tween, so its OnComplete clears busy and the
        // Animator bools before this skill's OnStart sets them again.
        if (Player.instance.tw != null)
        {
            Player.instance.tw.Kill(true);
        }

        float n = 0;
        // The new tween replaces the old reference, which is how the next tracked skill finds it.
        Player.instance.tw = DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 0.9f, 0.9f).OnStart(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", true);

            Player.instance.SkillIStatusBusy(true);

            Player.instance.skillBusy = true;
        }).OnComplete(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", false);

            Player.instance.SkillIStatusBusy(false);
            Player.instance.skillBusy = false;
        });

        objA.GetComponent<Player>().rigidbody.velocity = Vector2.zero;
        objA.GetComponent<Animator>().Play("suit_m1911_ap");

    }

    /// <summary>
    /// A 1.5 s skill that is not tracked in Player.instance.tw.
    /// </summary>
    public void Anim_Suit_M1911_Boom(GameObject objA, GameObject objB)
    {
        float n = 0;
        DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 1.5f, 1.5f).OnStart(() =>
        {
            // Unlike the other timed skills, the animation is started inside OnStart rather than
            // at call time.
            objA.GetComponent<Animator>().Play("suit_m1911_boom");
            objA.GetComponent<Animator>().SetBool("stand", true);

            Player.instance.SkillIStatusBusy(true);

            Player.instance.skillBusy = true;
        }).OnComplete(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", false);

            Player.instance.SkillIStatusBusy(false);
            Player.instance.skillBusy = false;
        });
        objA.GetComponent<Player>().rigidbody.velocity = Vector2.zero;
    }

    public void Anim_Suit_Gold_Attack(GameObject objA, GameObject objB)
    {

    }

    /// <summary>
    /// A 0.58 s standing skill that leaves the player's velocity unchanged, unlike the other
    /// standing skills.
    /// </summary>
    public void Anim_Suit_Gold_SX(GameObject objA, GameObject objB)
    {

        float n = 0;
        DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 0.58f, 0.58f).OnStart(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", true);

            Player.instance.SkillIStatusBusy(true);

            Player.instance.skillBusy = true;
        }).OnComplete(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", false);
            Player.instance.SkillIStatusBusy(false);
            Player.instance.skillBusy = false;
        });

        objA.GetComponent<Animator>().Play("suit_gold_sx");

    }

    /// <summary>
    /// Trades half of the player's HP for the same amount of gold, with a 0.58 s effect shown at
    /// the player. objA and objB are not used.
    /// </summary>
    public void Anim_Suit_Gold_JJ(GameObject objA, GameObject objB)
    {
        GameObject obj = Resources.Load("Gold_JJ_Effect") as GameObject;
        GameObject pObj = GameObject.Instantiate(obj);

        float n = 0;
        DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 0.58f, 0.58f).OnComplete(() =>
        {
            // Runs when the 0.58 s timer ends. The effect is never parented, so it stays where the
            // player stood when the skill began.
            GameObject.Destroy(pObj);

        });
        pObj.transform.position = Player.instance.transform.position;



        // The effect is spawned before this check, so at 0 HP it still plays but nothing is
        // traded.
        if (Player.instance.attribute.hp == 0)
            return;

        // Integer division rounds down: 7 HP gives 3, and 1 HP gives 0, so both messages then
        // carry 0.
        int a = Player.instance.attribute.hp / 2;

        Debug.Log(a);

        // Damage is applied before gold is granted, and both use the same amount a.
        Player.instance.Msg_DeHP(new Player.Msg_DeHP_Parameter
        {
            value = a,
            type = FloatCanvas.NumberTypeX.None
        });
        Player.instance.Msg_GetGold(new Player.Msg_GetGold_Parameter
        {
            value = a
        });
    }

    /// <summary>
    /// A 1.5 s standing skill that also spawns a Gold360 at the player's position.
    /// </summary>
    public void Anim_Suit_Gold_RX(GameObject objA, GameObject objB)
    {
        float n = 0;
        DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 1.5f, 1.5f).OnStart(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", true);

            Player.instance.SkillIStatusBusy(true);

            Player.instance.skillBusy = true;
        }).OnComplete(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", false);

            Player.instance.SkillIStatusBusy(false);
            Player.instance.skillBusy = false;
        });

        objA.GetComponent<Player>().rigidbody.velocity = Vector2.zero;
        GameObject obj = Resources.Load("Gold360") as GameObject;
        var pObj = GameObject.Instantiate(obj);

        pObj.transform.position = Player.instance.transform.position;

        // The direction follows the sprite flip: a flipped sprite gives Right, and otherwise Left.
        if (Player.instance.sprite.flipX == true)
        {
            pObj.GetComponent<Gold360>().Init(Gold360.RotationType.Right);
        }
        else
        {
            pObj.GetComponent<Gold360>().Init(Gold360.RotationType.Left);
        }
        objA.GetComponent<Animator>().Play("suit_gold_rx");
    }


    /// <summary>
    /// A dash lasting 0.7 s at twice the player's moveSpeed, toward -x when the sprite is flipped.
    /// Whether the tween ends or is killed with completion by the next tracked skill, OnComplete
    /// stops the player, clears fg and lowers busy.
    /// </summary>
    public void Anim_Suit_Normal_FG(GameObject objA, GameObject objB)
    {

        if (Player.instance.tw != null)
        {
            Player.instance.tw.Kill(true);
        }



        float n = 0;
        Player.instance.tw = DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 0.7f, 0.7f).OnStart(() =>
        {
            objA.GetComponent<Animator>().SetBool("fg", true);
            objA.GetComponent<Animator>().SetBool("repel", false);
            objA.GetComponent<Animator>().Play("suit_normal_fg");
            // The velocity is reset first, then one of the branches below overwrites it with the
            // dash speed.
            Player.instance.rigidbody.velocity = new Vector2(0.0f, 0.0f);
            if (Player.instance.sprite.flipX == true)
            {
                Player.instance.rigidbody.velocity = new Vector2(-Player.instance.attribute.moveSpeed * 2f, 0.0f);
            }
            else
            {
                Player.instance.rigidbody.velocity = new Vector2(Player.instance.attribute.moveSpeed * 2f, 0.0f);
            }
            Player.instance.SkillIStatusBusy(true);

            Player.instance.skillBusy = true;
        }).OnComplete(() =>
        {



            Player.instance.rigidbody.velocity = new Vector2(0.0f, 0.0f);

            objA.GetComponent<Animator>().SetBool("fg", false);

            Player.instance.SkillIStatusBusy(false);

            Player.instance.skillBusy = false;
        });
    }

    /// <summary>
    /// A blink of 4 units along x during a 0.5 s tracked skill, leaving a SuitFlashShadow at the
    /// start point. A wall stored in Player.instance.wall is passed through once the distance still
    /// to travel exceeds its width. The move is a separate DOMoveX tween, so killing
    /// Player.instance.tw does not stop it.
    /// </summary>
    public void Anim_Suit_Normal_Flash(GameObject objA, GameObject objB)
    {
        if (Player.instance.tw != null)
        {
            Player.instance.tw.Kill(true);
        }
        float n = 0;
        Player.instance.tw = DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 0.5f, 0.5f).OnStart(() =>
        {
            Player.instance.SkillIStatusBusy(true);
            Player.instance.skillBusy = true;
            objA.GetComponent<Animator>().Play("suit_flash");


            // The shadow is spawned at the start position and is not destroyed here.
            GameObject obj = Resources.Load("SuitFlashShadow") as GameObject;
            var pObj = GameObject.Instantiate(obj);

            pObj.transform.position = objA.transform.position;





            if (objA.GetComponent<Player>().sprite.flipX == true)
            {
                // The start x is captured before the move so that each update can measure how far
                // the player has travelled.
                float pX = objA.transform.position.x;

                objA.GetComponent<Player>().rigidbody.
                    DOMoveX(objA.transform.position.x - 4.0f, 0.49f)
                    .OnUpdate(delegate ()
                    {
                        if (Player.instance.wall)
                        {
                            // dis is the distance still to cover. For example, after 1.2 of the 4
                            // units dis is 2.8; that exceeds a wall width of 2, so collisions are
                            // switched off. For a width of 3 the switch has to happen before the
                            // first unit is covered.
                            float dis = 4.0f - Mathf.Abs(pX - objA.transform.position.x);

                            if (dis > Player.instance.wall.width)
                            {
                                // The leftward branch turns off the player's own collisions by
                                // making its body a trigger and its rigidbody kinematic.
                                Player.instance.body.isTrigger = true;
                                Player.instance.rigidbody.isKinematic = true;
                            }
                        }

                    })
                    .OnComplete(delegate ()
                {
                    // Collisions are restored only if a wall is still set. Clearing the wall
                    // afterwards means the next flash starts with none.
                    if (Player.instance.wall)
                    {
                        Player.instance.body.isTrigger = false;
                        Player.instance.rigidbody.isKinematic = false;
                        Player.instance.wall = null;
                    }
                });
            }
            else
            {

                float pX = objA.transform.position.x;

                objA.GetComponent<Player>().rigidbody.
                    DOMoveX(objA.transform.position.x + 4.0f, 0.82f)
                    .OnUpdate(delegate ()
                    {
                        if (Player.instance.wall)
                        {
                            // This uses the same remaining-distance test as the leftward branch.
                            float dis = 4.0f - Mathf.Abs(pX - objA.transform.position.x);

                            if (dis > Player.instance.wall.width)
                            {
                                // The rightward branch makes the wall's own collider a trigger
                                // instead of changing the player's body.
                                Player.instance.wall.gameObject.GetComponent<BoxCollider2D>().isTrigger
                            = true;
                            }
                        }

                    })
                    .OnComplete(delegate ()
                    {
                        if (Player.instance.wall)
                        {
                            Player.instance.wall.gameObject.GetComponent<BoxCollider2D>
                           ().isTrigger
                            = false;

                            // Restoring the wall's collider before clearing the reference leaves
                            // the wall solid again for later contacts.
                            Player.instance.wall = null;
                        }
                    });

            }
        }).OnComplete(() =>
        {
            objA.GetComponent<Animator>().Play("suit_idle");

            Player.instance.SkillIStatusBusy(false);
            Player.instance.skillBusy = false;
        });
    }

    /// <summary>
    /// No HP or EP is changed here. This runs the 0.67 s tracked timer, stops the player and plays
    /// suit_normal_reHpEP.
    /// </summary>
    public void Anim_Suit_Normal_ReHpEp(GameObject objA, GameObject objB)
    {
        float n = 0;

        if (Player.instance.tw != null)
        {
            Player.instance.tw.Kill(true);
        }

        Player.instance.tw = DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 0.67f, 0.67f).OnStart(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", true);

            Player.instance.SkillIStatusBusy(true);

            Player.instance.skillBusy = true;
        }).OnComplete(() =>
        {
            objA.GetComponent<Animator>().SetBool("stand", false);

            Player.instance.SkillIStatusBusy(false);
            Player.instance.skillBusy = false;
        });
        objA.GetComponent<Player>().rigidbody.velocity = Vector2.zero;
        objA.GetComponent<Animator>().Play("suit_normal_reHpEP");
    }

    /// <summary>
    /// Doubles objA's Animator speed for 10 s and attaches a SuitSpeed effect to objA. Each
    /// completion halves only its own doubling, so overlapping casts stack. For example, two casts
    /// take the speed 1 → 2 → 4, and it then returns 4 → 2 → 1 as each ends.
    /// </summary>
    public void Anim_Suit_Normal_Speed(GameObject objA, GameObject objB)
    {
        float n = 0;
        GameObject obj = Resources.Load("SuitSpeed") as GameObject;
        GameObject pObj = GameObject.Instantiate(obj);

        // Parenting the effect to objA makes it follow objA for the whole 10 s.
        pObj.transform.SetParent(objA.transform);
        pObj.transform.position = objA.transform.localPosition + new Vector3(0, 0.32f, 0);
        DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 10.0f, 10.0f).OnStart(() =>
        {
            objA.GetComponent<Animator>().speed *= 2;
        }).OnComplete(() =>
        {
            objA.GetComponent<Animator>().speed /= 2;
            // The effect is destroyed together with the speed undo, so each cast removes only its
            // own effect.
            GameObject.Destroy(pObj);
        });

    }

    /// <summary>
    /// Damage plus drain: a target named Player takes 5. objA is healed by 3 every time, whether or
    /// not the target was the player.
    /// </summary>
    public void XRay(GameObject objA, GameObject objB)
    {
        if (objB.name == "Player")
        {
            objB.SendMessage("Msg_DeHP", new Player.Msg_DeHP_Parameter
            {
                value = 5,
                type = FloatCanvas.NumberTypeX.SWhite,
            });
        }

        objA.SendMessage("Msg_ReHP", new EnemyBase.Msg_ReHP_Parameter
        {
            value = 3,
            type = FloatCanvas.NumberType.Green
        });
    }

}
