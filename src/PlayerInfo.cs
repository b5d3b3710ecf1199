/*
 * Plain data record: player name, money, and item and genius ID arrays.
 */
using UnityEngine;
using LitJson;

public class PlayerInfo 
{
    public  string name;
    public  int money;
    public  int[] itemID;
    public int[] geniusID;
}
