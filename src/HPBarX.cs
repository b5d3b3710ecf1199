/*
 * Drives an HP bar that is either one sprite scaled to the remaining fraction or up to eight
 * stacked sprite segments. InitSingleBar or InitMultipleBar picks the mode and sets curHP and
 * maxHP, and DeValue then sends damage to SDeValue or MDeValue. In multiple mode, SetMultipleBar
 * splits the maximum into segments sized from valueRange, and spriteMaxValues and spriteValues
 * hold each segment's capacity and fill. Damage drains segments from the highest index down,
 * hiding emptied sprites and shrinking the rest on x.
 */
using UnityEngine;

public class HPBarX : MonoBehaviour
{
    public SpriteRenderer[] sprites;
    public int curHP;
    public int maxHP;
    public enum HPBarType
    {
        SingleBar,
        MultipleBar
    }

    public HPBarType barType;

    public int[] spriteMaxValues = new int[8];
    public int[] spriteValues = new int[8];
    int maxIndex = 7;

    /// <summary>
    /// Row j sets segment j's capacity as its second column minus its first: 300, 300, 400, 500,
    /// 700, 800, 1000 and 5999, which add up to 9999.
    /// </summary>
    public int[,] valueRange = new int[,]
    {
        { 0 ,300},
        {300,600 },
        {600,1000 },
        {1000,1500 },
        {1500,2200 },
        {2200,3000 },
        {3000,4000 },
        {4000,9999 },
    };

    void Start()
    {
        // Derives the top segment index from the array length; the field initializer already gives
        // 7 for the eight-entry arrays.
        maxIndex = spriteMaxValues.Length - 1;
    }

    /// <summary>
    /// 初始化MultipleBar
    /// </summary>
    /// <param name="maxValue"></param>
    public void InitMultipleBar(int maxValue)
    {
        barType = HPBarType.MultipleBar;

        curHP = maxValue;
        maxHP = maxValue;
        SetMultipleBar(maxValue);

        // Segments that SetMultipleBar never filled keep a capacity of 0, and their sprites are
        // made fully transparent.
        for (int i = 0; i <= 7; i++)
        {

            if (spriteMaxValues[maxIndex - i] == 0)
            {
                sprites[maxIndex - i].color = new Color32(0, 0, 0, 0);
            }
        }

    }

    public void InitSingleBar(int maxValue)
    {
        barType = HPBarType.SingleBar;
        curHP = maxValue;
        maxHP = maxValue;
        SetSingleBar(maxValue);
    }

    /// <summary>
    /// 修改MultipleBar上的值
    /// </summary>
    /// <param name="value"></param>
    public void MDeValue(int value)
    {
        int left = value;
        // Every empty segment met from the top lowers noZeroIndex, so once they are skipped it is
        // one more than the index of the highest non-empty segment.
        int noZeroIndex = spriteMaxValues.Length;
        for (int i = maxIndex; i >= 0; i--)
        {
            if (spriteValues[i] == 0)
            {
                noZeroIndex--;
                continue;
            }
            if (spriteValues[i] <= left)
            {
                left -= spriteValues[i];
                spriteValues[i] = 0;
                spriteMaxValues[i] = 0;
                // Once spriteValues[i] is zeroed, t is just the leftover damage, and it is carried
                // into the segment below. With segments 300, 300 and 100, 150 damage leaves
                // segment 2 at 0 and segment 1 at 250.
                int t = Mathf.Abs(left - spriteValues[i]);
                left = 0;
                if (i >= 1)
                {
                    spriteValues[i - 1] -= t;
                }
            }
            else if (spriteValues[i] > left)
            {
                // A segment holding more than the remaining damage absorbs it only if it is the
                // topmost non-empty segment.
                if (i + 1 == noZeroIndex)
                {
                    spriteValues[i] -= left;
                    left = 0;
                }

            }
        }

        for (int i = maxIndex; i >= 0; i--)
        {
            if (spriteValues[i] == 0)
            {
                sprites[i].color = new Color32(0, 0, 0, 0);
            }
            else
            {
                // Width is fill over capacity, so 250 of 300 gives about 0.833.
                sprites[i].transform.localScale = new Vector3((float)spriteValues[i] / spriteMaxValues[i], 1f, 1f);
            }


        }
        curHP -= value;
    }

    public void SDeValue(int value)
    {
        curHP -= value;
        // Width is the remaining fraction of maxHP, so 30 of 120 gives 0.25.
        sprites[0].transform.localScale = new Vector3((float)curHP / maxHP, 1f, 1f);
    }

    public void DeValue(int value)
    {
        if (barType == HPBarType.SingleBar)
        {
            SDeValue(value);
        }
        else
        {
            MDeValue(value);
        }
    }

    private void SetMultipleBar(int value)
    {
        int i = 0;
        int j = 0;
        while (i < value)
        {
            spriteMaxValues[j] = valueRange[j, 1] - valueRange[j, 0];
            spriteValues[j] = spriteMaxValues[j];
            i += spriteMaxValues[j];

            j++;
        }
        // The last segment overshoots by i - value and is trimmed. For maxValue 700, the segments
        // fill to 300, 300 and 400 (i = 1000), and then segment 2 drops to 100.
        spriteMaxValues[j - 1] -= (i - value);
        spriteValues[j - 1] = spriteMaxValues[j - 1];


    }

    private void SetSingleBar(int value)
    {
        // Hides sprites 1 through maxIndex, so sprites[0] alone shows the bar.
        for (int i = maxIndex; i >= 1; i--)
        {
            sprites[i].color = new Color32(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// Returns how many segments currently hold zero.
    /// </summary>
    private int GetNoZeroIndex()
    {
        int index = 0;
        for (int i = 0; i <= maxIndex; i++)
        {
            if (spriteValues[i] == 0)
            {
                index++;
            }
        }
        return index;
    }
}
