/*
 * Empty panel component whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel : MonoBehaviour {

    void Start () {}
	
	void Update () {}

}
