using UnityEngine;

public class HOLDGUN : MonoBehaviour
{

    GameObject cursor;
    GameObject gamer;
    public float distance;

    // Start is called before the first frame update
    void Awake()
    {
        cursor = GameObject.FindWithTag("cursor");
        gamer = GameObject.FindWithTag("gamer");
    }

    // Update is called once per frame
    void Update()
    {
        // The weapon pivots on the player and turns toward the cursor. Atan2 gives the angle from
        // +x, converted to degrees.
        transform.position = gamer.transform.position;
        Vector3 diff = cursor.transform.position-gamer.transform.position;
        float rotz = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, rotz);
        // The first child sits distance units along the local x axis, so it circles the player at
        // that radius.
        transform.GetChild(0).localPosition = new Vector3(distance,0,0);
    }
}
