using UnityEngine;

/// <summary>
/// Component with empty Start and Update; it adds no behaviour to its object.
/// </summary>
public class volumesettings : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
