/*
 * Shows its Item's sprite on Start; when the "gamer" touches it, it adds one to the shared
 * Player.collectedAmount and destroys itself.
 */
using UnityEngine;

public class items : MonoBehaviour
{
    public Item item;
    public int HPChange;
    public float speedchange;
    public float speedattack;

    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = item.itemSpr;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
          
        if (other.CompareTag("gamer"))
        {
            Player.collectedAmount++;
            Destroy(gameObject);
        }

    }

}
