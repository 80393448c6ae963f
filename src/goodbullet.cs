/*
 * Player projectile removed after five seconds or on hitting a "wall"; on hitting a "badguy" it
 * hands its SetDamage value to that object's enemy component, then removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class goodbullet : MonoBehaviour
{

    int damagee;

    public void SetDamage(int damage)
    {
        damagee = damage;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(5);
        Destroy(transform.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("badguy"))
        {
            other.GetComponent<enemy>().TakeDamage(damagee);
            Destroy(transform.gameObject);
        }

        if (other.CompareTag("wall"))
        {
            Destroy(transform.gameObject);
        }
    }


}
