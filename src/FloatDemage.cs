/*
 * Puts a string on the Text of its own object and destroys its parent object on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatDemage : MonoBehaviour
{
    Text text;
    public void SetText(string str)
    {
        text = GetComponent<Text>();
        text.text = str;
    }
    public void Anim_Destory()
    {
        Destroy(transform.parent.gameObject);
    }
}
