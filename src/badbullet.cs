/*
 * Enemy projectile that removes itself after five seconds, on hitting a "wall", or on hitting the
 * "gamer", whose Player then takes the damage stored through SetDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class badbullet : MonoBehaviour
{
    int damagee;

    public void SetDamage(int damage)
    {
        damagee = damage;
    }

    /// <summary>
    /// Running Start as a coroutine gives the timed removal without any per-frame check.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(5);
        Destroy(transform.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("gamer"))
        {
            other.GetComponent<Player>().TakeDamage(damagee);
            Destroy(transform.gameObject);
        }

        if (other.CompareTag("wall"))
        {
            Destroy(transform.gameObject);
        }
    }



}
