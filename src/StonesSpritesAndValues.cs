/*
 * Keeps parallel lists of sprites, prices and prefabs, looked up by the same index, plus one
 * default prefab.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "StoneData", fileName = "MenuData")]
public class StonesSpritesAndValues : ScriptableObject
{
    [SerializeField]
    private List<Sprite> spriteOfStones;

    [SerializeField]
    private int[] valueOfSprite;

    [SerializeField]
    public List<GameObject>stonesToSpawn; //mit public List ermögliche ich einen anderen scripten zugriff auf die liste zu geben

    [SerializeField]
    private GameObject defaultStone;

    
    public Sprite GetSprite(int index)
    {
        return spriteOfStones[index];
    }

    public int GetValue(int index)
    {
        return valueOfSprite[index];
    }
    public GameObject GetStoneToSpawn(int index)
    {
        // -1 means the default prefab, and any other index reads the list directly, so an index
        // out of range throws.
        if(index==-1)
        {
            return defaultStone;
        }
        return stonesToSpawn[index];
    }
   
}
