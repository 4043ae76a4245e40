/*
 * Single-cursor menu dialog driven by an input axis and a confirm button. Confirming runs the
 * chosen item's confirmAction, and a cooldown limits how fast the cursor moves.
 */
using UnityEngine;

public delegate void DialogFinished(SelectDialog d);

public class SelectDialog : Dialog 
{
	public float cooldownTime;
	public string inputAxisName;
	public string confirmButtonName;

    private float m_cooldown;
	protected MultiMenu m_menu;


    public DialogFinished dialogFinished;

	void Start () 
	{
		m_menu = transform.FindChild("Menu").GetComponent<MultiMenu>();
        dialogFinished += dialogFinishedAction;
		
	}

    void dialogFinishedAction(SelectDialog d)
    {
        m_menu.selectedItem(0).confirmAction();
    }
	
	void Update () 
	{

        if (!m_enabled)
        {
            return;
        }



		// m_cooldown starts at 0, so the first frame only decrements it. After each move it counts
		// down from cooldownTime and must drop below zero before input is read again.
		if(m_cooldown < 0)
		{
			float axis = Input.GetAxis(inputAxisName);
			
			if(Input.GetButtonDown(confirmButtonName))
			{
                dialogFinished(this);
			}
			
			if(axis < 0)
			{
				m_menu.selectNext(0);
				m_cooldown = cooldownTime;
			}
				
			
			if(axis > 0)
			{
				m_menu.selectPrevious(0);
				m_cooldown = cooldownTime;
			}
		}
		else 
		{
			m_cooldown -= Time.deltaTime;
		}
		// After the purchase, index 5 is skipped: moving next from 4 steps on again, and moving
		// back onto 5 jumps to 4.
		if(GameObject.Find("OuyaGameObject").GetComponent<IAPDetail>().purchasedFullGame
            || OuyaSDK.getGameData("purchase") == "1"){
            if(m_menu.selectedItemHelper == 4 && m_menu.selectedNextHelper){
                m_menu.selectNext(0);
            }
            else if(m_menu.selectedItemHelper == 5 && !m_menu.selectedNextHelper){
                m_menu.selectSpecial(0);
            }
        }
	}
}
