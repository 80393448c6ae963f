/*
 * Serializable Inspector data for one item: its name, description and sprite.
 */
using UnityEngine;

[System.Serializable]
public class Item
{
    public string name;
    public string description;
    public Sprite itemSpr;
    
}
