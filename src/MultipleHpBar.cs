/*
 * Segmented HP bar implementing HpBar. InitBar splits the maximum into up to eight sprite segments
 * sized by valueRange and hides unused ones. DeValue drains damage from the highest filled segment
 * down and then redraws each sprite from spriteValues over spriteMaxValues.
 */
using UnityEngine;

public class MultipleHpBar :HpBar
{
    public SpriteRenderer[] sprites;
    public int curHP;
    public int maxHP;
    
    public int[] spriteMaxValues = new int[8];
    public int[] spriteValues = new int[8];
    int maxIndex = 7;

    /// <summary>
    /// Segment capacities are each row's difference and total 9999.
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
    
    }

    /// <summary>
    /// 初始化MultipleBar
    /// </summary>
    /// <param name="maxValue"></param>
    public override void InitBar(int maxValue)
    {

        curHP = maxValue;
        maxHP = maxValue;
        SetMultipleBar(maxValue);

        // Segments left at capacity 0 are hidden with a transparent color.
        for (int i = 0; i <= maxIndex; i++)
        {

            if (spriteMaxValues[maxIndex - i] == 0)
            {
                sprites[maxIndex - i].color = new Color32(0, 0, 0, 0);
            }
        }

    }
   

    /// <summary>
    /// 修改MultipleBar上的值
    /// </summary>
    /// <param name="value"></param>
    public override void DeValue(int value)
    {
        int left = value;
        // It drops by one for each empty segment above, and ends as the index just past the
        // highest filled segment.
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
                // Since spriteValues[i] was just zeroed, t equals the leftover damage, which moves
                // into segment i - 1.
                int t = Mathf.Abs(left - spriteValues[i]);
                left = 0;
                if (i >= 1)
                {
                    spriteValues[i - 1] -= t;
                }
            }
            else if (spriteValues[i] > left)
            {
                // Damage smaller than a segment is taken only by the topmost filled segment.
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
                // For 250 left of 300, the x scale is about 0.833.
                sprites[i].transform.localScale = new Vector3((float)spriteValues[i] / spriteMaxValues[i], 1f, 1f);
            }


        }
        curHP -= value;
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
        // Trims the overshoot. For value 700 the loop reaches i = 1000 after three segments, so
        // segment 2 becomes 400 - 300 = 100.
        spriteMaxValues[j - 1] -= (i - value);
        spriteValues[j - 1] = spriteMaxValues[j - 1];


    }
}
