/*
 * Hides the system pointer and each frame puts this object at the mouse's world point, with z set
 * to 0.
 */
using UnityEngine;

public class cursor : MonoBehaviour
{
    private void Start()
    {
        Cursor.visible = false;
    }

    void Update()
    {
        transform.position=(Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
