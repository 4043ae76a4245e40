/*
 * Runs the front-end menus as a stack of dialogs parented to this object, where every dialog below
 * the top is frozen. The main menu leads to character selection and then level selection, whose
 * choices are kept in static fields. The flow ends with an asynchronous scene load behind a
 * loading plane. Dialogs must open through instantiateDialog and close through closeActiveDialog
 * or closeAll, so the stack and the freeze state stay in step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSetup : Dialog {
	public GameObject selectionDialogPrefab;
	public GameObject playerSelectionPrefab;
	public GameObject levelSelectionPrefab;
	public GameObject confirmDialogPrefab;
	public GameObject controlsDialogPrefab;
	public GameObject creditsDialogPrefab;
	public GameObject loadingPlanePrefab;

	public string backButton = "Player 1 HeavyAttack";
	public string backButton2 = "Player 2 HeavyAttack";
    public string backButton3 = "MenuBack";

	/// <summary>
	/// Open dialogs, newest on top; only the top one has not been sent setFreeze(true).
	/// </summary>
	private Stack<GameObject> m_activeDialog = new Stack<GameObject>();

	/// <summary>
	/// Static, so the mode, fighters and stage chosen here can still be read after closeAll has
	/// destroyed the menus.
	/// </summary>
	public static bool m_multiplayer = false;
	public static GameObject p1_prefab;
	public static GameObject p2_prefab;
	public static string stageName;

	public void Start()
	{
		startMainMenu();
	}

	public void startMainMenu()
	{
		
		CameraFade.StartAlphaFade(Color.black, true, 1, 0);

		GameObject mainMenu = instantiateDialog(selectionDialogPrefab);
		
		// Actions are bound by child order, so the prefab needs at least six MultiMenuItem
		// children, ordered single player, multiplayer, controls, credits, quit, purchase.
		MultiMenuItem[] items = mainMenu.GetComponentsInChildren<MultiMenuItem>();

		items[0].confirmAction = startSinglePlayer;
		items[1].confirmAction = startMultiPlayer;
		items[2].confirmAction = showControls;
		items[3].confirmAction = showCredits;
		items[4].confirmAction = confirmDialog;
        items[5].confirmAction = startIAP;
	}
	
	public void confirmDialog()
	{		
		GameObject mainMenu = instantiateDialog(confirmDialogPrefab);
		
		MultiMenuItem[] items = mainMenu.GetComponentsInChildren<MultiMenuItem>();
		
		items[0].confirmAction = yes;
		items[1].confirmAction = no;
	}
	
	public void yes()
	{
		Application.Quit();	
	}
	
	public void no()
	{
		closeActiveDialog();
	}

    public void startIAP() {
        // Requests a purchase of the product named by the IAPDetail on the object called
        // OuyaGameObject, which must exist in the scene.
        OuyaSDK.requestPurchase(new OuyaSDK.Purchasable() { productId = GameObject.Find("OuyaGameObject").GetComponent<IAPDetail>().productName });
    }

	public void startSinglePlayer()
	{
		CameraFade.StartAlphaFade(Color.black, false, .2f, 0);
		// The main menu is popped before character selection opens, so backing out of this dialog
		// empties the stack and Update rebuilds the main menu.
		closeActiveDialog();
		CameraFade.StartAlphaFade(Color.black, true, .2f, .2f);
		
		GameObject playerSelection = instantiateDialog(playerSelectionPrefab);
		playerSelection.GetComponent<CharacterDialog>().init(false);
		playerSelection.GetComponent<CharacterDialog>().finished += characterSelectDialogEnd;

		m_multiplayer = false;
	}

	public void startMultiPlayer()
	{
		CameraFade.StartAlphaFade(Color.black, false, .2f, 0);
		closeActiveDialog();
		CameraFade.StartAlphaFade(Color.black, true, .2f, .2f);
		
		GameObject playerSelection = instantiateDialog(playerSelectionPrefab);
		playerSelection.GetComponent<CharacterDialog>().init(true);
		playerSelection.GetComponent<CharacterDialog>().finished += characterSelectDialogEnd;
		
		m_multiplayer = true;
	}

	public void showControls()
	{
		CameraFade.StartAlphaFade(Color.black, false, .2f, 0);
		CameraFade.StartAlphaFade(Color.black, true, .2f, .2f);	
		// Controls stack over the frozen main menu instead of replacing it, so back returns
		// straight to the menu.
		instantiateDialog(controlsDialogPrefab);
	}
	
	public void showCredits()
	{
		CameraFade.StartAlphaFade(Color.black, false, .2f, 0);
		CameraFade.StartAlphaFade(Color.black, true, .2f, .2f);	
		instantiateDialog(creditsDialogPrefab);
	}
	
	public void characterSelectDialogEnd(CharacterDialog d)
	{
		// Slots 0 and 1 are cast to PortraitItem; any other item type makes the cast null and the
		// prefab access throws.
		p1_prefab = (d.GetComponent<CharacterDialog>().selection(0) as PortraitItem).prefab;
		p2_prefab = (d.GetComponent<CharacterDialog>().selection(1) as PortraitItem).prefab;
		
		
		// The chosen portraits are read here and copied onto the matching P1 and P2 portraits of
		// the level selection dialog.
		Texture p1_texture = d.transform.FindChild("P1").FindChild("Portrait").renderer.material.mainTexture;
		Texture p2_texture = d.transform.FindChild("P2").FindChild("Portrait").renderer.material.mainTexture;
		

		CameraFade.StartAlphaFade(Color.black, false, .2f, 0);
		closeActiveDialog();
		CameraFade.StartAlphaFade(Color.black, true, .2f, .2f);
		
		GameObject levelSelection = instantiateDialog(levelSelectionPrefab);
		levelSelection.GetComponent<CharacterDialog>().init(m_multiplayer);
		levelSelection.GetComponent<CharacterDialog>().finished += levelSelectDialogEnd;
		
		copyTexture(p1_texture, levelSelection.transform.FindChild("P1").FindChild("Portrait"));
		copyTexture(p2_texture, levelSelection.transform.FindChild("P2").FindChild("Portrait"));
		
	}
	
	private void copyTexture(Texture texture, Transform target)
	{
		target.renderer.material.mainTexture = texture;
	}
	
	public void levelSelectDialogEnd(CharacterDialog d)
	{
		stageName = (d.GetComponent<CharacterDialog>().selection(0) as PortraitItem).stageName;
        closeAll();
		instantiateDialog(loadingPlanePrefab);
		
		// The scene load starts inside the callback given to StartAlphaFade, not straight away.
		CameraFade.StartAlphaFade(Color.black, false, .5f, 0, delegate() {
			StartCoroutine(loadLevel(stageName));
		});
		
		
	}
	

    IEnumerator loadLevel(string stageName)
    {
        AsyncOperation async = Application.LoadLevelAsync(stageName);
        // Yielding the AsyncOperation resumes once the scene has loaded; closeAll then removes the
        // dialogs left over, such as the loading plane.
        yield return async;
		
		CameraFade.StartAlphaFade(Color.black, false, .5f, 0, delegate() {
			closeAll();
		});

    }
	
	private GameObject instantiateDialog(GameObject prefab)
	{
		GameObject t_go = Instantiate(prefab) as GameObject;
		// Local x and y are zeroed to centre the dialog, while the prefab's local z is kept.
		t_go.transform.parent = transform;			
		Vector3 t_pos = t_go.transform.localPosition;
		t_pos.x = 0;
		t_pos.y = 0;
		t_go.transform.localPosition = t_pos;
		t_go.transform.localRotation = Quaternion.identity;
		// The current top is frozen before the push; pushing first would freeze the new dialog
		// instead.
		freezeCurrentDialog(true);
		m_activeDialog.Push(t_go);
		return t_go;
	}
	
	private void freezeCurrentDialog(bool freeze)
	{
		if(m_activeDialog.Count > 0)
		{
			m_activeDialog.Peek().SendMessage("setFreeze", freeze);
		}
	}
	
	private void closeActiveDialog()
	{
		Destroy(m_activeDialog.Pop());
		freezeCurrentDialog(false);
	}
	
	private void closeAll()
	{
		// Destroys every dialog without unfreezing any, then empties the stack.
		foreach(GameObject go in m_activeDialog)
		{
			Destroy(go);
		}
		m_activeDialog.Clear();
	}
	
	private void Update()
	{
		// A dialog not tagged MainMenu is closed, and if that empties the stack the main menu is
		// rebuilt; on the main menu, back opens the quit confirmation.
		if(Input.GetButtonDown(backButton) || Input.GetButtonDown(backButton2) || Input.GetButtonDown(backButton3))
		{
			if(m_activeDialog.Peek().tag != "MainMenu")
			{
				CameraFade.StartAlphaFade(Color.black, false, .2f, 0);
				closeActiveDialog();
				CameraFade.StartAlphaFade(Color.black, true, .2f, .2f);
				if(m_activeDialog.Count == 0) startMainMenu();
			}
			else
			{
				confirmDialog();
			}
		}
	}
}
