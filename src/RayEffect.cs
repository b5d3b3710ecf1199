/*
 * Tweens the object in obj from one transform's position to another's over time seconds, keeping
 * complete false meanwhile; on arrival it calls SkillManager's Do with XRay, this object's parent
 * and the target, then destroys obj.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 蚊子的射线
/// </summary>
public class RayEffect : MonoBehaviour
{
    public bool complete;
    public GameObject obj;//射线
    public float time;//射线到达目标的时间

    public void Do(Transform from, Transform to)
    {
        complete = false;
        obj.transform.position = from.position;
        obj.transform.DOMove(to.position, time).OnComplete(() =>
        {
            SkillManager.instance.Do("XRay", transform.parent.gameObject, to.gameObject);
            Destroy(obj);
            complete = true;
        });
    }

    public void Destory()
    {
        Destroy(gameObject);
    }
}
