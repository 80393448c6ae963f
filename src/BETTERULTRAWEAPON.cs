/*
 * Fires a projectile toward the object tagged "cursor" when Fire1 is pressed, then ignores presses
 * until a countdown of lifeT seconds runs out. Each projectile spawns at the first child, moves at
 * bulletforce along the normalized aim direction and is given damage.
 */
using UnityEngine;

public class BETTERULTRAWEAPON : MonoBehaviour
{
    public GameObject goodbullet;
    public int damage;
    public float bulletforce;
    public float lifeT;
    float timeFirerate;
    GameObject posSpawn;
    GameObject cursor;
    public AudioSource pew; 

    private void Awake()
    {
        posSpawn = transform.GetChild(0).gameObject;
        cursor = GameObject.FindWithTag("cursor");
    }


    void Update()
    {
        Shoot();
    }

    void Shoot()
    {
        // The countdown only falls while above zero, so with lifeT 0.5 a press is accepted again
        // about half a second after a shot; earlier presses are dropped, not queued.
        if (timeFirerate <= 0)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                var bullet = Instantiate(goodbullet, posSpawn.transform.position, Quaternion.identity);
                bullet.GetComponent<Rigidbody2D>().velocity = (cursor.transform.position - transform.position).normalized * bulletforce;
                bullet.GetComponent<goodbullet>().SetDamage(damage);
                timeFirerate = lifeT;
                pew.Play();
            }
        }
        else
        {
            timeFirerate -= Time.deltaTime;
        }


    }
}
