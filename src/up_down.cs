/*
 * Bobs the object along its local up axis at one unit per second, moving down before Time.time
 * reaches addHPSeed and up after it.
 */
using UnityEngine;

public class up_down : MonoBehaviour
{
    [SerializeField]
    float addHPSeed;

    void Update()
    {
        if (Time.time >= addHPSeed)
        {
            transform.position += transform.up * Time.deltaTime;
            // Once Time.time is twice the threshold it moves three seconds ahead: with addHPSeed 2
            // the object goes down to 2 s, up to 4 s, down to 7 s, then up to 14 s.
            if (Time.time >= addHPSeed * 2)
            {
                addHPSeed = Time.time + 3f; 
            }
        }
        else
        {
            transform.position += -transform.up * Time.deltaTime;
        }
        
    }
}
