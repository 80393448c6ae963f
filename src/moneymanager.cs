/*
 * Keeps a coin total that Update writes into a Text each frame. Trigger contact with pickups
 * tagged "bablo", "bablo5" or "bablo10" adds 1, 5 or 10; "babloRD" adds a Random.Range value; each
 * collected pickup is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class moneymanager : MonoBehaviour
{

    public int value;
    public int bablo;
    public Text babloinfo;

    // Update is called once per frame
    void Update()
    {

        babloinfo.text = " " + bablo.ToString();

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("bablo"))
        {
            bablo += 1;
            Destroy(other.gameObject);
        }

        if (other.CompareTag("bablo5"))
        {
            bablo += 5;
            Destroy(other.gameObject);
        }

        if (other.CompareTag("bablo10"))
        {
            bablo += 10;
            Destroy(other.gameObject);
        }

        if (other.CompareTag("babloRD"))
        {
            bablo += Random.Range(55, 0);
            Destroy(other.gameObject);
        }



    }


}
