/*
 * Holds one shared list of the scene's enemies. On Start it finds every EnemyBase, initializes it
 * and its hp bar at max hp, and lists it. DelectEnemy removes one enemy and then raises
 * OnEnemyDead for any subscribers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物管理器
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public static EnemyManager instance;

    public List<EnemyBase> enemyBaseList;

    // 怪物死亡
    public delegate void D_EnemyDead();
    public event D_EnemyDead OnEnemyDead;

    void Awake()
    {
        instance = this;
    }

    // 初始化场景中的怪物
    void Start()
    {
        foreach (EnemyBase enemy in FindObjectsOfType<EnemyBase>())
        {
            enemy.InitEnemy();
            enemy.hpBar.InitBar(enemy.attribute.maxHp);
            enemyBaseList.Add(enemy);
        }
    }

    public void DelectEnemy(EnemyBase enemy)
    {
        enemyBaseList.Remove(enemy);
        if (OnEnemyDead != null)
        {
            OnEnemyDead();
        }
    }
}
