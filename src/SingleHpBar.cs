using UnityEngine;

/// <summary>
/// 单条HP条
/// </summary>
public class SingleHpBar : HpBar
{
    public int curHP;
    public int maxHP;


    public SpriteRenderer sprite;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void InitBar(int maxValue)
    {
        curHP = maxValue;
        maxHP = maxValue;
    }

    public override void DeValue(int value)
    {
        curHP -= value;
        sprite.transform.localScale = new Vector3((float)curHP / maxHP, 1f, 1f);
    }
}
