/*
 * Each press of A sets this object's 2D rigidbody velocity to 3 units per second leftward.
 */
using UnityEngine;

public class CubeGo : MonoBehaviour 
{

	private  Rigidbody2D rigidbody;//小球的刚体

	// Use this for initialization
	void Start ()
	{
		
		rigidbody = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.A))
		{
			rigidbody.velocity = new Vector2(-3.0f,0.0f);
		}
	}
}
