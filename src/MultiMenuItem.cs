/*
 * Base for selectable menu entries. confirmAction starts as an empty lambda, so calling it is
 * harmless until something assigns a real action.
 */
using UnityEngine;

public delegate void ConfirmAction();

/// <summary>
/// Parent class of items that work with the MultiMenu
/// </summary>
public abstract class MultiMenuItem : MonoBehaviour
{
	public ConfirmAction confirmAction = ()=>{};
	
	/// <summary>
	/// Highlight this instance.
	/// </summary>
	public abstract void highlight(int selectorId);
	public abstract void unhighlight();
}
