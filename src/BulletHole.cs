/*
 * Removes its own game object 0.3 seconds after Start, through a coroutine that waits and then
 * calls De, so each bullet hole is a short-lived effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Priority_Queue;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class BulletHole : MonoBehaviour {


	
	// Use this for initialization
	void Start () {
        StartCoroutine(Destory());

    }

    IEnumerator Destory()
    {
        yield return new WaitForSeconds(0.3f);
        De();
    }

    void De()
    {
        Destroy(gameObject);
    }



    // Update is called once per frame
    void Update () {


    }
}
