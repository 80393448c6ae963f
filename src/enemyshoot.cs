/*
 * Chases the object tagged "gamer" with MoveTowards, loses HP through TakeDamage and destroys
 * itself once HP is zero or less.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyshoot : MonoBehaviour
{
    public int HP;
    public float speed;
    public int damage;

    private BoxCollider2D boxcol2d;
    private GameObject gamer;

    private bool IsDead;

    private void Awake()
    {
        gamer = GameObject.FindWithTag("gamer");
        boxcol2d = gameObject.GetComponent<BoxCollider2D>();
    }
    private void Update()
    {
        
        // The death check runs before Move, and IsDead stops a second Dead coroutine from being
        // started.
        if (HP <= 0 && !IsDead) { StartCoroutine(Dead()); }

        Move();
    }

    private void Move()
    {
        // MoveTowards never overshoots: with speed 2 and a 0.02 s frame the step is at most 0.04
        // units, ending exactly on the target.
        transform.position = Vector2.MoveTowards(transform.position, gamer.transform.position, Time.deltaTime * speed);
    }


    IEnumerator Dead()
    {
        IsDead = true;
        boxcol2d.enabled = false;
        Destroy(transform.gameObject);
        yield return new WaitForSeconds(2);
    }

    public void TakeDamage(int damageVal)
    {
        HP -= damageVal;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("gamer"))
        {
            // Contact always costs the player one point, as with enemy.
            other.GetComponent<Player>().TakeDamage(1);
        }

    }


}
