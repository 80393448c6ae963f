/*
 * Forwards 2D trigger enter and exit to Inspector-assigned UnityEvents, skipping colliders whose
 * tag differs from tagFilter unless the filter is empty. When dest is set, the object is destroyed
 * right after the enter event has run.
 */
using UnityEngine;
using UnityEngine.Events;
using Fungus;
public class triggermanage : MonoBehaviour
{
    [SerializeField] private bool dest;
    [SerializeField] private string tagFilter;
    [SerializeField] private UnityEvent onTriggerEnter2D;
    public Flowchart flowchart;
    [SerializeField] private UnityEvent onTriggerExit2D;
   
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!string.IsNullOrEmpty(tagFilter) && !other.gameObject.CompareTag(tagFilter))
            return;
        onTriggerEnter2D.Invoke();
        if (dest)
        {
            Destroy(gameObject);

        }
    }


    private void OnTriggerExit2D(Collider2D other)
    {
        if (!string.IsNullOrEmpty(tagFilter) && !other.gameObject.CompareTag(tagFilter))
            return;
        onTriggerExit2D.Invoke();
    }

}
