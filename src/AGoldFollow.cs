/*
 * Behavior Designer action that pulls a coin toward a point 0.32 units above the player once it is
 * within the coin's dis range.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
public class AGoldFollow:Action
{
     private Player player;
    private  Gold self;

    private Vector2 newPos;
    public override void OnAwake()
    {
        player= Player.instance;
        self = GetComponent<Gold>();
    }
    public override TaskStatus OnUpdate()
    {

        if (Vector2.Distance(player.transform.position + new Vector3(0, 0.32f, 0), transform.position) < self.dis)
        {
            // Velocity is set, not added, so speed stays at moveSpeed whatever the distance.
            Vector2 direction = (player.transform.position + new Vector3(0, 0.32f, 0) - transform.position).normalized;
            GetComponent<Rigidbody2D>().velocity = direction * self.moveSpeed;

        }
        // Always returns Running, so the task never finishes.
        return TaskStatus.Running;
    }
}
