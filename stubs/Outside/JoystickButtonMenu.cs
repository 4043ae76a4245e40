// Stand-in for the JoystickButtonMenu helper (a column or row of GUI buttons driven by a pad axis and one
// button): only the members MainMenu and NewMenu call, written from them.
using UnityEngine;

public class JoystickButtonMenu
{
	public enum JoyAxis { Horizontal, Vertical }

	public bool enabled = true;
	public int currentFocus;
	public bool isCheckingJoy;   // set when the focus moved; the callers clear it after a delay

	readonly int count;
	readonly Rect[] rects;
	readonly string[] labels;
	readonly string buttonName;
	readonly JoyAxis axis;

	public JoystickButtonMenu(int count, Rect[] rects, string[] labels, string buttonName, JoyAxis axis)
	{
		this.count = count;
		this.rects = rects;
		this.labels = labels;
		this.buttonName = buttonName;
		this.axis = axis;
	}

	// Draws each label as a button; the focused one gets a marker box over it.
	public void DisplayButtons()
	{
		for (int i = 0; i < count; i++)
		{
			GUI.Button(rects[i], labels[i]);
			if (i == currentFocus) GUI.Box(rects[i], "> " + labels[i] + " <");
		}
	}

	// Moves the focus one step while the axis is off centre (down or right is next; wraps).
	public bool CheckJoystickAxis()
	{
		float v = Input.GetAxis(axis.ToString());
		if (isCheckingJoy || v == 0f) return false;
		bool next = axis == JoyAxis.Vertical ? v < 0f : v > 0f;
		currentFocus = (currentFocus + (next ? 1 : count - 1)) % count;
		isCheckingJoy = true;
		return true;
	}

	// The focused index in the frame the button goes down, else -1.
	public int CheckJoystickButton()
	{
		return Input.GetButtonDown(buttonName) ? currentFocus : -1;
	}
}
