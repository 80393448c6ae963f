/*
 * Counts lifetime down by one per whole second of gameTime, shows it on a Text, colors it yellow
 * at 5 and red at 3, and sends "END" to the flowchart at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Fungus;

public class labirunth1 : MonoBehaviour
{

    public float lifetime = 300;
    public Text timer;
    float gameTime = 0;
    public Flowchart flowchart;



    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        // The text is written before this frame's tick, so it shows the value from before any
        // decrement made below.
        timer.text = lifetime.ToString() + " секунд";

        gameTime += Time.deltaTime;


        if (gameTime >= 1)
        {
            lifetime -= 1;
            gameTime = 0;
        }




        if (lifetime <= 5)
        {
            timer.color = Color.yellow;
        }

        if (lifetime <= 3)
        {
            timer.color = Color.red;
        }

        if (lifetime <= 0)
        {
            flowchart.SendFungusMessage("END");
        }

    }

}
