/*
 * Each frame, shifts this object 0.0025 opposite to the player's horizontal motion, but only while
 * its x stays within 7.5 to 9.45. The step is per frame, not scaled by time.
 */
using UnityEngine;

public class MidScene : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
        if (Player.instance.rigidbody.velocity.x > 0)
        {
            if (transform.position.x >= 7.5f)
            {
                transform.Translate(new Vector3(-0.0025f, 0, 0));
            }
        }
        if (Player.instance.rigidbody.velocity.x < 0)
        {
            if (transform.position.x <= 9.45f)
            {
                transform.Translate(new Vector3(0.0025f, 0, 0));
            }
        }
    }
}
