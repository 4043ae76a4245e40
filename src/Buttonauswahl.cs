/*
 * Shows four labels as a one-column IMGUI grid and moves the highlighted index with the vertical
 * input axis, wrapping from either end to the other. After each move, selectwait blocks further
 * steps until ButtonselectWaittime clears it 0.25 seconds later. Setting menu to false freezes the
 * index.
 */
using UnityEngine;
using System.Collections;

public class Buttonauswahl : MonoBehaviour {
	
	public bool selectwait = false;
	
	public int selGridInt = 0;

    public float something;
    public bool menu = true;
	
	public string[] selStrings = new string[] {"Grid 1", "Grid 2", "Grid 3", "Grid 4"};

	void OnGUI () {
		
		// The grid's return value is stored, so clicks on the grid also change selGridInt.
		selGridInt = GUI.SelectionGrid (new Rect(25, 25, 1000, 300),selGridInt, selStrings, 1);
		
		
	}
	// Update is called once per frame
	void Update () {
	Buttonselect();	
		
	}
	
	void Buttonselect(){
		if(selectwait==false){
			// Any nonzero axis value counts, and its sign decides the direction.
			if(Input.GetAxis("Vertical")>0||Input.GetAxis("Vertical")<0){
				
				
                Debug.Log("select geglückt");
                selectwait = true;
                StartCoroutine(ButtonselectWaittime());
                something = Input.GetAxis("Vertical");
            // Up lowers the index, and from 0 it wraps to 3. Down raises it, and from 3 it wraps
            // to 0.
            if(something>0){
                if (selGridInt > 0 && menu == true)
                {
                    selGridInt--;
                }
                else if(selGridInt == 0 && menu == true)
                {
                    selGridInt = 3;
                }
            }    
					

                
            if(something<0){
                if(selGridInt<3 && menu ==true)
                {
                    selGridInt++;
                }
                else if(selGridInt==3 && menu == true)
                {
                    selGridInt = 0;
                }

                }
					
				 
			}
		}
	}
	IEnumerator ButtonselectWaittime()
	{
		yield return new WaitForSeconds(0.25f);
        Debug.Log("select false");
		selectwait = false;
	}
	
}
