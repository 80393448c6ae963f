/*
 * An enemy that walks straight toward the object tagged "gamer" at speed units per second, loses
 * HP through TakeDamage, and is destroyed on the first Update after its HP is zero or less.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemy : MonoBehaviour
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

    void Update()
    {
        // IsDead keeps Dead from being started again on later frames while HP stays at or below
        // zero.
        if (HP <= 0 && !IsDead) { StartCoroutine(Dead()); }

        Move();
    }

    private void Move()
    {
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
        if(other.CompareTag("gamer"))
        {
            other.GetComponent<Player>().TakeDamage(1);
        }

    }




}
