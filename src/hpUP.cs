/*
 * A pickup that, when the "gamer" touches it, plays its sound, raises the Player's heart count by
 * HpUpV through HpUP and removes itself.
 */
using UnityEngine;

public class hpUP : MonoBehaviour
{
    public AudioSource HPup;
    public int HpUpV;

    public void SetDamage(int heal)
    {
        HpUpV = heal;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("gamer"))
        {
            HPup.Play();
            other.GetComponent<Player>().HpUP(HpUpV);
            Destroy(gameObject);
        }
    }
}
