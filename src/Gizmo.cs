/*
 * Draws a 0.2-radius wire sphere at this object's position in the editor.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour {
	void OnDrawGizmos(){
        Gizmos.DrawWireSphere(transform.position,0.2f);
    }
}
