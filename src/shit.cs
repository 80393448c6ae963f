/*
 * A pickup that activates the assigned shield object and removes itself when the "gamer" enters
 * its trigger.
 */
using UnityEngine;

public class shit : MonoBehaviour
{
    public GameObject shield;

    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.CompareTag("gamer"))
        {
            shield.SetActive(true);
            Destroy(transform.gameObject);
            
        }

    }
}
