/*
 * Initialization only moves this object under the given parent when one is passed.
 */
using UnityEngine;

public class IOSTapjoyProvider : MonoBehaviour {

    public void Initialize(Transform parent, string[] ids)
    {
        
        if (parent != null)
        {
            transform.parent = parent;
        }		
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }
}
