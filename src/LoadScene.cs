/*
 * Scene component whose Start, Update and OnCreateClick handlers all have empty bodies.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
public class LoadScene : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }


    public void OnCreateClick()
    {

    }
}
