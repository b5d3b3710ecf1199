using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class StartScene : MonoBehaviour
{
    public AudioClip btnClick;//点击按钮音效

    void Start()
    {

    }

    void Update()
    {

    }

    //点击按钮
    public void StartLabelClick()
    {
        // Only serves as the tween's target value; nothing reads it afterward.
        float time = 0f;
        //动画DoTween
        //加载场景对象
#region  
        DOTween.To(
          () => time,
          (x) => time = x,
          0.12f,
          0.12f
          ).OnStart(() =>
          {
              //播放音效
          GetComponent<AudioSource>().Play();
          }
               ).OnComplete(() =>
               {
                //需要加载的资源路径文件名称 
                SceneManager.LoadScene("LoadScene");

            });

        #endregion
    }
    //UI事件
    //点击版权信息
    public void CopyrightButtonClick()
    {
        float time = 0f;
        // Same 0.12-second delay pattern as the start button, differing only in the scene loaded.
        DOTween.To(
       () => time,
       (x) => time = x,
       0.12f,
       0.12f
       ).OnStart(() =>
       {
           GetComponent<AudioSource>().Play();
       }
            ).OnComplete(() =>
            {
                // LoadScene by name requires this scene to be in the build settings.
                SceneManager.LoadScene("CopyrightScene");

            });

    }



}
