using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public static EffectManager instance;
    int count;
    // Use this for initialization
    void Awake ()
    {
        instance = this;
	}

    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public EnemyEffect Get()
    {
        return new EnemyEffect { effectTag = "effect" + count++, active = true };
    }

}
