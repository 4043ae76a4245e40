/*
 * Swaps this renderer's texture to highlightTexture when any selector highlights it, and back to
 * itemTexture when it is unhighlighted.
 */
using UnityEngine;

public class HighlightTextureItem : MultiMenuItem {

    public Texture2D itemTexture;
    public Texture2D highlightTexture;
    
    public override void highlight(int selectorId)
    {
        GetComponent<Renderer>().material.mainTexture = highlightTexture;
    }

    public override void unhighlight()
    {
        GetComponent<Renderer>().material.mainTexture = itemTexture;
    }
}
