/*
 * A pickup that calls Heal with restore on the Player of the object tagged "gamer" and removes
 * itself; touching a "wall" only removes it.
 */
using UnityEngine;

public class HPPLUS : MonoBehaviour
{

    public int restore;

    public void SetDamage(int heal)
    {
        restore = heal;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.CompareTag("gamer"))
        {
            other.GetComponent<Player>().Heal(restore);
            Destroy(transform.gameObject);
        }

        if (other.CompareTag("wall"))
        {
            Destroy(transform.gameObject);
        }
    }
}
