/*
 * Takes joystick control away from a player collider that stays inside this trigger.
 */
using UnityEngine;

public class OutLine : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D other)
    {
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.transform.parent && other.transform.parent.name == "Player")
        {
            Player.instance.joystick.jActive = false;
            // This is set again on every physics step the collider stays inside, so neither input
            // nor gravity can change it.
            Player.instance.rigidbody.velocity = new Vector2(0, -2);
        }
    }

}
