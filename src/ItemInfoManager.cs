/*
 * Loads item descriptions from the ItemDes_CN text resource into ItemDatas in Start and serves
 * them by array index. Awake publishes the static instance. LoadItemData reads datas, which is set
 * only in Start.
 */
using System;
using UnityEngine;

public class ItemInfoManager : MonoBehaviour
{

    public static ItemInfoManager instance;
    /// <summary>
    /// 数据集合
    /// </summary>
    ItemDatas datas;
    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        // 使用 JsonUtility 加载数据
        TextAsset assets = Resources.Load("ItemDes_CN") as TextAsset;
        datas = JsonUtility.FromJson(assets.text, typeof(ItemDatas)) as ItemDatas;
        for (int i = 0; i < datas.items.Length; i++)
        {
            if (datas.items[i].name == "")
            {
                continue;
            }
            // Turns the escaped angle brackets back into literal < and >, so markup tags in the
            // description take effect. Entries with an empty name are skipped.
            string s = datas.items[i].des.Replace("&lt;", "<").Replace("&gt;", ">");
            datas.items[i].des = s;
        }
    }


    public ItemDesInfo LoadItemData(int index)
    {
        return datas.items[index];
    }


}

/// <summary>
/// 物品描述Info
/// </summary>
[Serializable]
public class ItemDesInfo
{
    public int id;

    public string name;

    public string des;
}

[Serializable]
public class ItemDatas
{
    public ItemDesInfo[] items;

    public ItemDatas()
    {
        items = new ItemDesInfo[100];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new ItemDesInfo();
        }
    }


}
