/*
 * Fills each shop button with a sprite and price from the stone data asset, then marks as
 * purchased any button whose saved "shopList" flag is 1. A purchase lowers the shared static stone
 * count, sets the object SpawnStones will use, and saves both the count and the chosen skin index.
 * It then disables the button and rewrites every saved flag from the button labels. Button i must
 * match index i in the data asset.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopFunctionality : MonoBehaviour
{
    [SerializeField]
    private StonesSpritesAndValues stoneData;

    [SerializeField]
    private List <Button> shopButtons;

    [SerializeField]
    private TextMeshProUGUI TextPro;
    
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < shopButtons.Count; i++)
        {
            shopButtons[i].GetComponentInChildren<Image>().sprite = stoneData.GetSprite(i);
            shopButtons[i].GetComponentInChildren<TextMeshProUGUI>().text = stoneData.GetValue(i).ToString();
            // This runs on each pass, so saved purchase labels replace the prices just written.
            ShowPurchasedThings();
            
        }
        
        
    }

    public void BuyButtonPressed(int i)
    {
        int stoneValue = stoneData.GetValue(i);
        // A count equal to the price is enough, for example 50 stones buys a 50 item and leaves 0.
        if (DestroyStone.stones >= stoneValue)
        {
            //zuweisen
            SpawnStones.tempObj = stoneData.GetStoneToSpawn(i);
            //abziehen
            DestroyStone.stones -= stoneValue;
            //speichern
            PlayerPrefs.SetInt("stones", DestroyStone.stones);
            //button aktuaslisieren
            ChangeButtonAfterPurchase(i);
            PlayerPrefs.SetInt("savedSkinStone", i); // save the index so it won't reset at loadScene Functionality
        }
        

    }

    public void LoadMainGameScene()
    {
        SceneManager.LoadScene(0);
    }

    private void ChangeButtonAfterPurchase(int i)
    {
       shopButtons[i].GetComponentInChildren<TextMeshProUGUI>().text ="PURCHASED";
       shopButtons[i].interactable = false;
       SavePurchasedThings();
    }

    private void SavePurchasedThings()
    {
        for(int i=0; i<shopButtons.Count; i++)
        {
            // The purchase state is read back from the label text, so it must match the
            // "PURCHASED" string written elsewhere.
            if (shopButtons[i].GetComponentInChildren<TextMeshProUGUI>().text == "PURCHASED")
            {
                PlayerPrefs.SetInt("shopList" + i, 1);
            }
            else
            {
                PlayerPrefs.SetInt("shopList" + i, 0);
            }
        }
    }
    private void ShowPurchasedThings() {
        for(int i=0; i<shopButtons.Count; i++)
        {
            TextMeshProUGUI btnText = shopButtons[i].GetComponentInChildren<TextMeshProUGUI>();

            // A key that was never saved reads as 0, so that item shows its price.
            if (PlayerPrefs.GetInt("shopList" + i) == 1)
            {
                btnText.text = ("PURCHASED");
                 shopButtons[i].interactable = false;
            }
            else
            {
                btnText.text = (stoneData.GetValue(i)).ToString();
            }
        }
    }
}
