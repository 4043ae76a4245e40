/*
 * Keeps one cursor per selector over the child MultiMenuItems, unhighlighting the old item and
 * highlighting the new one on every move. Selector ids are clamped into range. The helper fields
 * record the last move for SelectDialog.
 */
using UnityEngine;

/// <summary>
/// A class that takes control of selecting and highlighting
/// between multiple items
/// </summary>
public class MultiMenu : MonoBehaviour
{
	public int selectors = 2;
	
	private MultiMenuItem[] m_items;
	/// <summary>
	/// Current item index for each selector; all start at 0 because Awake creates a fresh array.
	/// </summary>
	private int[] m_activeItems;
	
	/// <summary>
	/// selectNext stores the index it left and true, while selectPrevious stores the index it
	/// reached and false.
	/// </summary>
	public int selectedItemHelper;
	public bool selectedNextHelper;
	
	void Awake()
	{
		m_items = GetComponentsInChildren<MultiMenuItem>();
		m_activeItems = new int[selectors];
	}
	
	void Start()
	{
		selectedItem(0).highlight(0);
		// Shifts the whole menu 0.1 along negative z once it starts.
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
	}
	
	/// <summary>
	/// Selects the next item in the indexed list (loops over to beginning)
	/// </summary>
	public void selectNext(int selector)
	{
		selector = Mathf.Clamp(selector, 0, selectors - 1);
		selectedItem(selector).unhighlight();

		int index = selectedItemIndex(selector);
		// Wraps forward with modulo: with six items, index 5 moves to 0.
		m_activeItems[selector] = (index + 1) % m_items.Length;

		selectedItemHelper = index;
		selectedNextHelper = true;

		selectedItem(selector).highlight(selector);

		audio.Play();
	}
	
	public void selectSpecial(int selector)
	{
		selector = Mathf.Clamp(selector, 0, selectors - 1);
		selectedItem(selector).unhighlight();

		m_activeItems[selector] = 4;

		selectedItem(selector).highlight(selector);

		selectedItemHelper = 4;
		selectedNextHelper = false;
	}
	
	/// <summary>
	/// Selects the previous item in the indexed list (loops over to end)
	/// </summary>
	public void selectPrevious(int selector)
	{
		selector = Mathf.Clamp(selector, 0, selectors - 1);
		selectedItem(selector).unhighlight();
		
		int index = selectedItemIndex(selector) - 1;
		
		// Stepping back from index 0 wraps to the last item.
		if(index < 0)
		{
			index = m_items.Length - 1;
		}
		
		m_activeItems[selector] = index;
		
		selectedItem(selector).highlight(selector);

		selectedItemHelper = index;
		selectedNextHelper = false;

		audio.Play();
	}
	
	public int selectedItemIndex(int selector)
	{
		selector = Mathf.Clamp(selector, 0, selectors - 1);
		return m_activeItems[selector];
	}
	
	public MultiMenuItem selectedItem(int selector)
	{
		selector = Mathf.Clamp(selector, 0, selectors - 1);
		return m_items[selectedItemIndex(selector)];
	}
}
