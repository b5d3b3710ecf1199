/*
 * Creates an effect system for this monster, round-trips a pooled effect through JSON on start,
 * and adds pooled effects on A and switches the system to Idle on W.
 */
using UnityEngine;

public class Monster : EnemyBase {
	public EnemyEffectSystem  enemyEffectSystem;

    public EnemyEffect effect;
	void Start ()
    {
        enemyEffectSystem = EnemyEffectSystem.Create(this);
        EnemyEffect effect = EffectManager.instance.Get();
        // The pooled effect is serialized and read back into a fresh EnemyEffect.
        string json=TestJson.ObjToJson(effect);
        EnemyEffect effectA= new EnemyEffect();
        EnemyEffect effectB = (EnemyEffect)TestJson.JsonToObject(json, effectA);
	}
	
	// Update is called once per frame
	void Update ()
    {

        if (Input.GetKeyUp(KeyCode.A))
        {
            // Each key release adds one more effect.
            enemyEffectSystem.AddEffcet(EffectManager.instance.Get());
            Debug.Log("已经添加了。");

        }
        if(Input.GetKeyUp(KeyCode.W))
        {
            Debug.Log("准备执行。");
            enemyEffectSystem.DoChange(EnemyEffectSystem.EffectStatus.Idle);
        }
	}
}
