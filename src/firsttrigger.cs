/*
 * Sends the Fungus message "start" to the assigned flowchart whenever the object tagged "gamer"
 * enters this trigger.
 */
using Fungus;
using UnityEngine;

public class firsttrigger : MonoBehaviour
{

    public Flowchart flowchart;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("gamer"))
        {
            flowchart.SendFungusMessage("start");
        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
