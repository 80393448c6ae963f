/*
 * Each frame, turns the object about z to face the mouse's world point, using Atan2 in degrees; a
 * left click plays a sound and spawns bullet at GUN's position and rotation.
 */
using UnityEngine;

public class ULTRAWEAPON : MonoBehaviour
{
    [SerializeField] private GameObject bullet;
    [SerializeField] private Transform GUN;
    public AudioSource pew; 
    void Update()
    {
       
        
        Vector3 diff=Camera.main.ScreenToWorldPoint(Input.mousePosition)-transform.position;
        float rotz = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        
        transform.rotation = Quaternion.Euler(0f, 0f, rotz);
        if (Input.GetMouseButtonDown(0)){
            pew.Play();
            Instantiate(bullet,GUN.position,GUN.rotation);
        }
    }
}
