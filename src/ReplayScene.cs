/*
 * Two button handlers share one pattern: each plays this object's AudioSource, waits 0.12 s and
 * then loads a scene. Exit goes to StartScene and replay goes to LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ReplayScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ExitButtonClick()
    {
        float n = 0;
        // The tween only moves a local float from its start value to 0.12 over 0.12 s and serves
        // as a timer. It lets the click sound begin before the scene change unloads this object.
        DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 0.12f, 0.12f).OnStart(() =>
        {
            GetComponent<AudioSource>().Play();
        }).OnComplete(() =>
        {
            SceneManager.LoadScene("StartScene");
        });
    }

    public void ReplayButtonClick()
    {
        float n = 0;
        DOTween.To(delegate ()
        {

            return n;
        }, delegate (float x)
        {
            n = x;
        }, 0.12f, 0.12f).OnStart(() =>
        {
            GetComponent<AudioSource>().Play();
        }).OnComplete(() =>
        {
            SceneManager.LoadScene("LoadScene");
        });
    }
}
