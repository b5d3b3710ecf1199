using UnityEngine;

public class PlayerFlashShadow : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Destory()
    {
        Destroy(this.gameObject);
    }
}
