/*
 * Keeps a shared static count of stones that touch this trigger, removing each stone, playing a
 * particle effect where it was, and showing the count as a number below 1000 or in a "K" format
 * above it. The K text is built from three digit fields that Start fills from any count already
 * set, and that the trigger code then moves on step by step. The static count is also read and
 * lowered by other scripts.
 */
using UnityEngine;
using TMPro;

public class DestroyStone : MonoBehaviour
{
    public TextMeshProUGUI TextPro;
    public static int stones;
    int beforeComma=1;
    int afterCommaHundreds = 0;
    int afterCommaDecimals = 0;
    
    public ParticleSystem particle;
    // Start is called before the first frame update
    void Start()
    {
        // A count of 1000 or more, loaded or kept from another scene, sets the digits to go on from.
        if (stones >= 1000)
        {
            // For example, 1234 gives 1, 2 and 3, so the next update reads "1,24K" at 1240.
            beforeComma = stones / 1000;
            afterCommaHundreds = stones / 100 % 10;
            afterCommaDecimals = stones / 10 % 10;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Stone")
        {
            // The count goes up before any branch below, so each branch sees the new value.
            stones++;
            particle.transform.position = collision.gameObject.transform.position;
            particle.Play();
            Destroy(collision.gameObject);
            if (stones < 1000)
            {  
                    TextPro.text = stones.ToString();
            }
            // Reaching exactly 1000 shows "1,00K" from the starting digits.
            if (stones == 1000)
            {
                TextPro.text = beforeComma +","+ afterCommaHundreds + afterCommaDecimals + "K";
            }
            if (stones > 1000)
            {
                // At 2000 the whole part goes to 2 and both decimals reset, giving "2,00K".
                if (stones % 1000 == 0)
                {
                    
                        beforeComma++;
                        afterCommaHundreds = 0;
                        afterCommaDecimals = 0;
                        TextPro.text = beforeComma + "," + afterCommaHundreds + afterCommaDecimals + "K";
                    }
                
                // Only multiples of ten change the text, for example 1010 gives "1,01K".
                if (stones%10==0&&stones%100!=0) {
                    afterCommaDecimals++;
                    TextPro.text = beforeComma + "," + afterCommaHundreds + afterCommaDecimals + "K";
                }
                // At 1100 the tens reset and the hundreds go up, giving "1,10K".
                if (stones % 10 == 0 && stones % 100 == 0 && stones % 1000 != 0)
                {
                    afterCommaDecimals = 0;
                    afterCommaHundreds++;
                    TextPro.text = beforeComma + "," + afterCommaHundreds + afterCommaDecimals + "K";
                }
            }
        }
        

    }
}
