using System;
using UnityEngine;

/// <summary>
/// 物品管理器
/// </summary>
public class ItemManager : MonoBehaviour
{
    //单例
    public static ItemManager instance;

    /// <summary>
    /// 数据集合
    /// </summary>
    public ItemIconDatas datas;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        LoadItemIconData();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// 根据索引获取道具图标信息
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public ItemIconInfo GetItemIconInfo(int i)
    {
        return datas.items[i];
    }

    /// <summary>
    /// 初始化读取数据 pc端用
    /// </summary>
	private void LoadItemIconData()
	{
		TextAsset assets = Resources.Load ("ItemIcon_Info") as TextAsset;
		datas = JsonUtility.FromJson (assets.text, typeof(ItemIconDatas)) as ItemIconDatas;
		for (int i = 0; i < datas.items.Length; i++)
		{
			if(datas.items [i].itemName ==  "")
			{
				continue;
			}
		}
	
	}

}

/// <summary>
///物品需要的数据解析类
/// </summary>
[Serializable]
public class ItemIconDatas
{
    public ItemIconInfo[] items;

    public ItemIconDatas()
    {
        items = new ItemIconInfo[100];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new ItemIconInfo();
        }
    }
}
