/*
 * Base type whose empty virtual InitBar and DeValue are overridden by the concrete HP bars.
 */
using UnityEngine;

public class HpBar : MonoBehaviour
{

    public virtual void InitBar(int maxValue)
    {
    }

    public virtual void DeValue(int value)
    {
    }
}
