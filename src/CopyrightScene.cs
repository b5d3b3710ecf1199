/*
 * Each button uses a 0.08-second dummy DOTween counter as a short delay: it plays the click sound
 * when the tween starts, then loads StartScene or opens an external page when it completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;

public class CopyrightScene : MonoBehaviour
{
    public void StartSceneButtonClick()
    {
        float a = 0;
        DOTween.To(() => { return a; }, x => a = x, 0.08f, 0.08f).OnStart(() =>{GetComponent<AudioSource>().Play();
        }).OnComplete(() =>
        {
            SceneManager.LoadScene("StartScene");
        });
    }

    public void GoToURL()
    {
        float a = 0;
        DOTween.To(() => { return a; }, x => a = x, 0.08f, 0.08f).OnStart(() =>{GetComponent<AudioSource>().Play();
        }).OnComplete(() =>
        {
            Application.OpenURL("http://blog.example/index.php/archives/4/");
        });
    }

}
