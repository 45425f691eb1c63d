/*
 * Spawns a stone at the world point of each new first touch, choosing the object by the skin index
 * saved in PlayerPrefs and read once in Start. Index 0 gives the serialized stone with one of
 * three random sprites. Index -1 gives the data asset's default stone, also with a random sprite.
 * Any other index spawns that index's prefab from the data asset unchanged. The static tempObj is
 * also written by the shop and wardrobe scripts.
 */
using UnityEngine;
using System;

public class SpawnStones : MonoBehaviour
{
    [SerializeField]
    private GameObject stone;

    [SerializeField]
    // Spawn different colored stones
    private Sprite greenRock;
    [SerializeField]
    private Sprite magentaRock;
    [SerializeField]
    private Sprite whiteRock;
    public Sprite stoneSprite;
    

    private SpriteRenderer stoneSpriteRenderer;
    public static GameObject tempObj;
    [SerializeField]
    private StonesSpritesAndValues stoneData;
    private int indexOfStone;

    // Start is called before the first frame update
    void Start()
    {
        //get saved index so the skin won't reset
        indexOfStone =  PlayerPrefs.GetInt("savedSkinStone");
}

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            // Only the first touch is used, and the screen point is turned into world space each
            // frame.
            Vector2 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);

            // Spawning only on the Began phase keeps one stone per tap while a finger is held
            // down.
            if (touch.phase == TouchPhase.Began)
            {
                

                //overriding the skin property, if its the first time(you start the game).
                if (indexOfStone == 0)
                {
                    stoneSprite = GetStoneSprite();
                    // The sprite is set on the source object before Instantiate, so the new copy
                    // takes that sprite.
                    stoneSpriteRenderer = stone.GetComponent<SpriteRenderer>();
                    stoneSpriteRenderer.sprite = stoneSprite;
                    Instantiate(stone, touchPosition, Quaternion.identity);
                }
                else if(indexOfStone == -1)
                {
                    // In this branch indexOfStone is -1, so the data asset returns its default
                    // stone.
                    tempObj = stoneData.GetStoneToSpawn(indexOfStone);
                    stoneSprite = GetStoneSprite();
                    stoneSpriteRenderer = tempObj.GetComponent<SpriteRenderer>();
                    stoneSpriteRenderer.sprite = stoneSprite;
                    Instantiate(tempObj, touchPosition, Quaternion.identity);
                }
                else
                {
                    tempObj = stoneData.GetStoneToSpawn(indexOfStone);
                    // The chosen prefab replaces the serialized stone field for later spawns.
                    stone = tempObj;
                    Instantiate(stone, touchPosition, Quaternion.identity);
                }
                
            }

        }

    }
        private Sprite GetStoneSprite()
        {
            int randomStone;
           // The integer overload leaves out the upper bound, so this picks 1, 2 or 3.
           randomStone= UnityEngine.Random.Range(1, 4);
            switch (randomStone)
            {
                case 1:
                return greenRock;

                case 2:
                return magentaRock;

                case 3:
                return whiteRock;

                default:
                return null;
            }
            
        }
        
}
