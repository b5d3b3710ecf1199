/*
 * A pickup that Blast flings in a random direction after storing HP and EP amounts. When it
 * touches a collider whose parent is tagged Player, it grants both amounts and removes itself.
 */
using UnityEngine;

public class Recover : MonoBehaviour
{
    int reHp;
    int reMp;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Blast(int reHp, int reMp)
    {
        this.reHp = reHp;
        this.reMp = reMp;
        // The integer Range excludes its upper bound, so each component falls in -5..4. A roll of
        // (0, 0) adds no push.
        int x = Random.Range(-5, 5);
        int y = Random.Range(-5, 5);
        GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y), ForceMode2D.Impulse);

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other)
        {
            if (other.transform.parent)
            {
                if (other.transform.parent.tag == "Player")
                {
                    // HP is granted before EP, and both calls go straight to Player.instance
                    // rather than to the touching object.
                    Player.instance.Msg_ReHP(new Player.Msg_ReHP_Parameter()
                    {
                        value = this.reHp
                    });

                    Player.instance.Msg_ReEP(new Player.Msg_ReEP_Parameter()
                    {
                        value = this.reMp
                    });
                    // Removes the pickup once both amounts are granted.
                    Destroy(gameObject);
                }
            }
        }

    }
}
