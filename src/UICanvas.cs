/*
 * Keeps the last-awakened canvas in a static field, exposing its control and player panels.
 */
using UnityEngine;
public class UICanvas : MonoBehaviour
{
    public static UICanvas instance = null;
    public ControllerPanel controllerPanel;//右侧的控制面板
    public PlayerPanel playerPanel;//左侧的玩家信息面板
    void Awake()
    {
        instance = this;
    }
    void Start()
    {

    }
    void Update()
    {

    }
}
