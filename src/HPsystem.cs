/*
 * Shows health as a row of heart images worth two points each and sends "death" to a Fungus
 * flowchart. Update redraws every heart each frame from HP and NumberOfHB, which TakeDamage, Heal
 * and HpUP only change, so their effect appears on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Fungus;

public class HPsystem : MonoBehaviour
{
    public int HP;
    public int NumberOfHB;
    public Image[] lives;
    public Sprite fullLive;
    public Sprite emptyLive;
    public Sprite halfLive;
    bool IsDead;
    public Flowchart flowchart;

    // Update is called once per frame
    void Update()
    {
        for (int x = 0; x < lives.Length; x++)
        {
            if (HP > NumberOfHB*2)
            {
                HP = NumberOfHB * 2;
            }

            // With HP 3, heart 0 has 0 < 2 and is full, heart 1 has 2 == 2 and is half, and hearts
            // from index 2 on are empty.
            if (x*2 < HP-1)
            {
                lives[x].sprite = fullLive;
            }
            else if (x*2 == HP-1)
            {
                lives[x].sprite = halfLive;
            }
            else { lives[x].sprite = emptyLive; }
            

            if (x<NumberOfHB)
            {
                lives[x].enabled = true;
            }

            else { lives[x].enabled = false; }
            
        }

        if (HP <= 0)

        {           
            {
                IsDead = true;
                flowchart.SendFungusMessage("death");
            }
        }
    }

    public void TakeDamage(int damageVal)
    {
        HP -= damageVal;
    }

    public void Heal(int HealVal)
    {
        HP += HealVal;
    }

    public void HpUP(int HpUpVal)
    {
        NumberOfHB += HpUpVal;
    }
}
