/*
 * Fires a ring of bullets around a fixed point in two sweeps. Init precomputes 18 spawn offsets on
 * a radius-2 circle and matching world-space targets on a radius-7.5 circle, 20 degrees apart,
 * then starts Do. Do spawns one bullet per step through GetAndDo every 0.029 seconds, cycling
 * through the slots twice, and ends early if the player's animator is in the suit_repel state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gold360 : MonoBehaviour
{
    Vector2 center;

    private float r = 0;
    private float rs = 0;

    public GameObject pObj;

    public List<Vector2> poss = new List<Vector2>();
    public List<Vector2> possGo = new List<Vector2>();

    /// <summary>
    /// Left steps counterclockwise from 20 degrees; Right starts opposite, at -200 degrees, and
    /// steps by -20.
    /// </summary>
    public enum RotationType
    {
        Left = 0,
        Right
    }

    private RotationType rType;

    int angle = 0;

    private void Start()
    {

    }

    public void Init(RotationType type)
    {
        rType = type;
        if (type == RotationType.Right)
        {
            angle = -20;
        }
        else
        {
            angle = 20;

        }

        center = transform.position;
        r = 2;
        rs = 7.5f;
        float gx = angle;
        if (type == RotationType.Left)
        {
            for (int i = 0; i < 18; i++)
            {
                Vector2 pos;
                // Slot i sits at 20*(i+1) degrees, covering 20 through 360; multiplying by
                // 3.14/180 converts degrees to radians.
                pos.x = r * Mathf.Cos(gx * (i + 1) * 3.14f / 180.0f);
                pos.y = r * Mathf.Sin(gx * (i + 1) * 3.14f / 180.0f);

                Vector2 posGo;
                posGo.x = rs * Mathf.Cos(gx * (i + 1) * 3.14f / 180.0f);
                posGo.y = rs * Mathf.Sin(gx * (i + 1) * 3.14f / 180.0f);

                // Targets are stored in world space, while the offsets in poss stay relative.
                posGo = posGo + (Vector2)transform.position;
                possGo.Add(posGo);

                poss.Add(pos);
            }
        }
        else
        {
            for (int i = 0; i < 18; i++)
            {
                Vector2 pos;
                pos.x = r * Mathf.Cos((-180 + gx  * (i + 1)) * 3.14f / 180f);
                pos.y = r * Mathf.Sin((-180 + gx  * (i + 1)) * 3.14f / 180f);

                Vector2 posGo;
                posGo.x = rs * Mathf.Cos((-180 + gx * (i + 1)) * 3.14f / 180f);
                posGo.y = rs * Mathf.Sin((-180 + gx * (i + 1)) * 3.14f / 180f);

                posGo = posGo + (Vector2)transform.position;
                possGo.Add(posGo);

                poss.Add(pos);
            }
        }


        StartCoroutine(Do(0));
    }

    public IEnumerator Do(int index)
    {
        // Indices 0 to 35 cover the 18 slots twice before the object is destroyed.
        if (index == 36)
        {
            Destroy(this.gameObject);
            yield return 0;
        }

        GetAndDo(index);

        yield return new WaitForSeconds(0.029f);

        AnimatorStateInfo info = Player.instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (info.IsName("suit_repel"))
        {
            Destroy(this.gameObject);
            yield return 0;
            yield break;
        }

        // Each step runs the next one as a nested coroutine, so the chain continues until the last
        // index.
        yield return Do(index + 1);
    }

    public void GetAndDo(int index)
    {
        int slot = index % 18;

        Vector2 offset = poss[slot];
        GameObject obj = Instantiate(pObj);
        obj.transform.localPosition = offset + (Vector2)transform.position;

        if (rType == RotationType.Left)
        {
            obj.transform.rotation = Quaternion.Euler(0, 0, angle * (slot + 1));
        }
        else
        {
            // Right-side bullets get the same z angle plus 180 degrees so they face the opposite
            // way.
            obj.transform.rotation = Quaternion.Euler(0, 0, angle * (slot + 1));
            var s = obj.transform.rotation.eulerAngles;
            Vector3 a = new Vector3(0, 0, -180);
            s = s - a;
            obj.transform.rotation = Quaternion.Euler(s);
        }
        // The bullet's target must be set before Do starts its tween.
        obj.GetComponent<Gold360Bullet>().vPos = possGo[slot];
        obj.GetComponent<Gold360Bullet>().Do(true);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
