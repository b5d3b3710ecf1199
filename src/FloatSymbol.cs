/*
 * Destroys the parent object of this object when Anim_Destory is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatSymbol : MonoBehaviour
{
    public enum SymbolType { Also  = 0, What }
    SymbolType type;

    public void SetType(SymbolType str)
    {
    }
    public void Anim_Destory()
    {
        Destroy(transform.parent.gameObject);
    }
}
