using UnityEngine;
using TMPro;

/// <summary>
/// Loads the saved stone count into the shared static at start, then writes it back and shows it
/// every frame.
/// </summary>
public class SaveAndLoadData : MonoBehaviour
{
    private int savedStones;

    [SerializeField]
    private TextMeshProUGUI textBlock;
   
    // Start is called before the first frame update
    void Start()
    {
        // A missing "stones" key reads as 0, so a first run starts from zero stones.
        DestroyStone.stones = PlayerPrefs.GetInt("stones");
        savedStones = PlayerPrefs.GetInt("stones");
    }

    

    // Update is called once per frame
    void Update()
    {
        PlayerPrefs.SetInt("stones", DestroyStone.stones);
        textBlock.text = PlayerPrefs.GetInt("stones").ToString();
    }
 }
