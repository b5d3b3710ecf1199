/*
 * Runs GameScene for a frame and checks two setups. The enemy manager lists the scene's four
 * enemies, wires each one's rigidbody and hp bar, and raises OnEnemyDead once when an enemy is
 * removed. The mosquito's ray reaches the player, is marked complete, and is gone or emptied
 * shortly afterwards.
 */
using UnityEngine;
using Xunit;

public class BuildTests : GameTest
{
    [Fact]
    public void EnemyManagerSetsUpAndListsTheScenesEnemies()
    {
        Start("GameScene");
        Run("wait 0.02");
        var list = EnemyManager.instance.enemyBaseList;
        Assert.Equal(4, list.Count);
        var ninja = Get<EnemyBase>("ninja");
        Assert.Contains(ninja, list);
        Assert.NotNull(ninja.rigidbody);
        Assert.Equal(100, ((SingleHpBar)ninja.hpBar).maxHP);

        int dead = 0;
        EnemyManager.instance.OnEnemyDead += () => dead++;
        EnemyManager.instance.DelectEnemy(ninja);
        Assert.Equal(1, dead);
        Assert.DoesNotContain(ninja, list);
    }

    [Fact]
    public void MosquitoRayReachesThePlayerThenEndsInXRay()
    {
        Start("GameScene");
        Run("wait 0.02");
        var mosquito = Get<EnemyBase>("mosquito");
        mosquito.attribute.hp = 50;
        Run("put Player 19 0.16");
        // Steps up to 250 times and stops as soon as the player's hp leaves 100, so the asserts
        // see the first hit only.
        for (int i = 0; i < 250 && Player.instance.attribute.hp == 100; i++) Engine.Step();
        Assert.Equal(95, Player.instance.attribute.hp);
        Assert.Equal(53, mosquito.attribute.hp);
        var ray = Object.FindObjectsOfType<RayEffect>()[0];
        Assert.True(ray.complete);
        Run("wait 0.04");
        Assert.True(ray == null || ray.obj == null);
    }
}
