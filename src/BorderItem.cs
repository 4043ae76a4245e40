/*
 * Highlighting moves the marker with index selectorId under the sibling Selectors object to this
 * item's position; unhighlighting does nothing.
 */
using UnityEngine;

public class BorderItem : MultiMenuItem 
{
    GameObject m_selectors, m_border;

    void Awake()
    {
        m_selectors = transform.parent.FindChild("Selectors").gameObject;
    }

    public override void highlight(int selectorId)
    {
        m_selectors.transform.GetChild(selectorId).transform.position = transform.position;
    }

    public override void unhighlight()
    {
        
    }
}
