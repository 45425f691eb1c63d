using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows which skins are unlocked and saves the chosen skin index; slot 0 cycles through default
/// looks.
/// </summary>
public class WardrobeScript : MonoBehaviour
{
    [SerializeField]
    private Button wardrobeButton;

    [SerializeField]
    private StonesSpritesAndValues stoneData;

    [SerializeField]
    private List <Button> skinButtons;

    [SerializeField]
    private Sprite lockedStoneSprite;

    [SerializeField]
    private GameObject defaultStone;

    [SerializeField]
    private List<Sprite> defaultStoneSprite;


    /// <summary>
    /// Seconds left until slot 0 gets a new random default sprite; it is reset to 2 after each
    /// change.
    /// </summary>
    private float secondBeforeChangeDefaultSkinButtonSprite = 2;
    
    public int index {private get; set; }
    // Start is called before the first frame update
    void Start()
    {
        SetPurchasedThings();
    }

    // Update is called once per frame
    void Update()
    {
        TimerForAnimation();
    }
    //get the purchased things from the shop scene, so my skin buttons knows what is unlocked and what to spawn
    private void SetPurchasedThings()
    {
        SetDefaultSkin();
        // Starts at 1 because slot 0 is the default skin, which is never locked; skinButtons needs
        // at least as many entries as stonesToSpawn.
        for (int i=1; i<stoneData.stonesToSpawn.Count;i++)
        {
            if(PlayerPrefs.GetInt("shopList"+i)==1)
            {
                skinButtons[i].GetComponentInChildren<Image>().sprite = stoneData.GetSprite(i);
                skinButtons[i].interactable = true;
            }
            else if(PlayerPrefs.GetInt("shopList"+i)==0)
            {
                skinButtons[i].GetComponentInChildren<Image>().sprite = lockedStoneSprite;
                skinButtons[i].interactable=false;
            }
            
        }

    }
    public void ReturnToMainGame()
    {
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// The index is saved and read again by SpawnStones on its next Start.
    /// </summary>
    public void OnSkinButtonSelected(int index)
    {
        //zuweisen
        SpawnStones.tempObj = stoneData.GetStoneToSpawn(index);
        PlayerPrefs.SetInt("savedSkinStone", index);
    }

    //gets the default skin set up and sprite showing
    public void SetDefaultSkin()
    {
        Image image = skinButtons[0].GetComponentInChildren<Image>();
        // With the integer overload the upper bound is excluded, so every entry in the list can be
        // picked.
        int randomNumber = Random.Range(0,defaultStoneSprite.Count);
        image.sprite=defaultStoneSprite[randomNumber];

    }
    
    //timer for the default skin appearance change
    public void TimerForAnimation()
    {
        secondBeforeChangeDefaultSkinButtonSprite -= Time.deltaTime;
        if(secondBeforeChangeDefaultSkinButtonSprite<=0)
        {
            SetDefaultSkin();
        secondBeforeChangeDefaultSkinButtonSprite = 2;
        }
    }
}
