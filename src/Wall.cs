/*
 * Public fields only, editable in the Unity Inspector; Start and Update do nothing.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    public float width;
    public bool can;
    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
}
