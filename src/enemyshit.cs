/*
 * Fires at the object tagged "gamer" with no input: when the countdown reaches zero it spawns a
 * bullet at posSpawn, sets its damage and velocity toward the target, plays a sound and restarts
 * at lifeT.
 */
using UnityEngine;

public class enemyshit : MonoBehaviour
{
    public GameObject badbullet;
    public int damage;
    public float bulletforce;
    public float lifeT;
    float timeFirerate;
    public GameObject posSpawn;
    private GameObject gamer;

    public AudioSource evilpew;


    private void Awake()
    {
        gamer = GameObject.FindWithTag("gamer");
    }


    void Update()
    {
        Enemyshoot();   
    }

    void Enemyshoot()
    {
        // timeFirerate starts at 0, so the first shot leaves on the first frame.
        if (timeFirerate<=0)
        {

                var bullet = Instantiate(badbullet, posSpawn.transform.position, Quaternion.identity);
                bullet.GetComponent<badbullet>().SetDamage(damage);
                bullet.GetComponent<Rigidbody2D>().velocity = (gamer.transform.position - transform.position).normalized * bulletforce;
                timeFirerate = lifeT;
                evilpew.Play();


        }
        else
        {
            timeFirerate -= Time.deltaTime;
        }


    }
}
