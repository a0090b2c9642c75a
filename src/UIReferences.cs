/*
 * Holds one inspector-assigned panelManager object for other scripts.
 */
using UnityEngine;

public class UIReferences : MonoBehaviour {

    public GameObject panelManager;
    
}
