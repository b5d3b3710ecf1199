/*
 * A singleton that turns a gold amount into coin objects worth 10, 5 and 1, spawns them at one
 * point and makes each one burst out with Blast. The instance is set in Awake and the working list
 * in Start, so CreateGold needs Start to have run. Both overloads do the same work; the Transform
 * one reads its position for each coin at call time.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldManager : MonoBehaviour
{
    public Gold p10;
    public Gold p5;
    public Gold p1;

    public static GoldManager instance;

    List<GameObject> golds;
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        golds = new List<GameObject>();
    }

    public void CreateGold(int value, Vector3 pos)
    {
        if (value == 0)
            return;
        // The list holds only the current batch, so coins from earlier calls are not tracked.
        golds.Clear();

        // A greedy split: 27 gives two 10s, one 5 and two 1s, and a value of 0 returns before
        // spawning anything.
        int num10 = value / 10;
        int num5 = (value - num10 * 10) / 5;
        int num1 = ((value - num10 * 10) - num5*5) % 5;

        for (int i = 0; i < num10; i++)
        {
            GameObject go = Instantiate(p10).gameObject;
            go.transform.position = pos;
            golds.Add(go);
        }

        for (int i = 0; i < num5; i++)
        {
            GameObject go = Instantiate(p5).gameObject;
            go.transform.position = pos;
            golds.Add(go);
        }

        for (int i = 0; i < num1; i++)
        {
            GameObject go = Instantiate(p1).gameObject;
            go.transform.position = pos;
            golds.Add(go);
        }

        // Blast runs only after every coin of the batch exists.
        foreach (var item in golds)
        {
            item.GetComponent<Gold>().Blast();
        }

    }

    public void CreateGold(int value, Transform trs)
    {
        if (value == 0)
            return;
        golds.Clear();

        int num10 = value / 10;
        int num5 = (value - num10 * 10) / 5;
        int num1 = ((value - num10 * 10) - num5 * 5) % 5;

        for (int i = 0; i < num10; i++)
        {
            GameObject go = Instantiate(p10).gameObject;
            go.transform.position = trs.transform.position;
            golds.Add(go);
        }

        for (int i = 0; i < num5; i++)
        {
            GameObject go = Instantiate(p5).gameObject;
            go.transform.position = trs.transform.position;
            golds.Add(go);
        }

        for (int i = 0; i < num1; i++)
        {
            GameObject go = Instantiate(p1).gameObject;
            go.transform.position = trs.transform.position;
            golds.Add(go);
        }

        foreach (var item in golds)
        {
            item.GetComponent<Gold>().Blast();
        }
    }
}
