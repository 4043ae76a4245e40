/*
 * Base for dialogs that holds an enabled flag; setFreeze stores the opposite of its argument.
 */
using UnityEngine;

public class Dialog : MonoBehaviour 
{
	protected bool m_enabled = true;

    public void setFreeze(bool enabled)
    {
        // NOT
        m_enabled = !enabled;
    }
}
