/*
 * Tracks whether the player has bought the full game through the OUYA SDK and hides the
 * full-version tips on menus once that is known. Awake registers this object for the SDK callbacks
 * and keeps it across scene loads. Start fetches gamer info and then polls CheckForPurchases every
 * 0.2 seconds. In scene 0, until the game counts as bought, each poll requests receipts and reads
 * the stored "purchase" game data. A matching receipt, a successful purchase or that stored flag
 * sets purchasedFullGame, and after that each poll calls CancelFullGameTips, which swaps
 * thumbnails and hides tips in whichever dialogs are open.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class IAPDetail : MonoBehaviour, OuyaSDK.IMenuButtonUpListener, OuyaSDK.IMenuAppearingListener, OuyaSDK.IPauseListener, OuyaSDK.IResumeListener, OuyaSDK.IFetchGamerInfoListener, OuyaSDK.IGetProductsListener, OuyaSDK.IPurchaseListener, OuyaSDK.IGetReceiptsListener
{

	string m_gamerUUID = string.Empty;
	string m_gamerUserName = string.Empty;
	string m_gameData = string.Empty;
	const string KEY_PUT_GAME_DATA = "Haymaker";
	
	List<OuyaSDK.Product> m_products = new List<OuyaSDK.Product>();
	List<OuyaSDK.Receipt> m_receipts = new List<OuyaSDK.Receipt>();

	public Material slender_thumb;
	public Material boxy_thumb;
	public Material knaster_thumb;
	public Material trailer_thumb;
	public Material ring_thumb;
	public Material knast_thumb;
	
	
	public bool purchasedFullGame;
	[Tooltip("ProductName that is entered in the OuyaGameObject and your developerconsole online")]
	public string productName;

	#region Monobehavior functions
	void Awake()
	{
		// Keeping the object alive across loads keeps the listeners registered and the poll
		// running in every scene; OnDestroy removes the registrations.
		DontDestroyOnLoad(gameObject);
		
		// Register listeners
		OuyaSDK.registerMenuButtonUpListener(this);
		OuyaSDK.registerMenuAppearingListener(this);
		OuyaSDK.registerPauseListener(this);
		OuyaSDK.registerResumeListener(this);
		OuyaSDK.registerFetchGamerInfoListener(this);
		OuyaSDK.registerGetProductsListener(this);
		OuyaSDK.registerPurchaseListener(this);
		OuyaSDK.registerGetReceiptsListener(this);
		
	}
	
	void Start()
	{
		Debug.Log("===========================================================================");
		Debug.Log("started menu");
		OuyaSDK.fetchGamerInfo();	
		
		// Polling starts at once and repeats every 0.2 seconds for the object's lifetime, but
		// CheckForPurchases only does anything while scene index 0 is loaded.
		InvokeRepeating("CheckForPurchases",0f , 0.2f);
	}


	void OnDestroy()
	{
		OuyaSDK.unregisterMenuButtonUpListener(this);
		OuyaSDK.unregisterMenuAppearingListener(this);
		OuyaSDK.unregisterPauseListener(this);
		OuyaSDK.unregisterResumeListener(this);
		OuyaSDK.unregisterFetchGamerInfoListener(this);
		OuyaSDK.unregisterGetProductsListener(this);
		OuyaSDK.unregisterPurchaseListener(this);
		OuyaSDK.unregisterGetReceiptsListener(this);
	}

	#endregion
    #region IAP
	public void OuyaGetReceiptsOnSuccess(List<OuyaSDK.Receipt> receipts)
	{
			foreach(OuyaSDK.Receipt one in receipts) {
				// A receipt counts only when its identifier equals the inspector-set productName
				// exactly; a duplicate receipt just sets the flag again.
				if(one.identifier == productName ) {
					Debug.Log("player purchased full game already!");
					purchasedFullGame = true;
					CancelFullGameTips();
				}
			}
	}
		
	void CheckForPurchases()
	{
		if(Application.loadedLevel == 0) {
			if(!purchasedFullGame) {
				OuyaSDK.requestReceiptList();
				// The stored flag is read just after the receipt request is sent, so it can unlock
				// before any receipt answer arrives; this branch hides no tips, the else branch
				// does that on the next poll.
				if(OuyaSDK.getGameData("purchase") == "1") {
					Debug.Log("force flag true, since purchase data was stored");
					purchasedFullGame = true;
				}
			}
			else {
				// This runs every 0.2 seconds after purchase while in scene 0, so dialogs opened
				// later also lose their tips.
				Debug.Log("=== Canceling Full game tips ===");
				CancelFullGameTips();
			}
		}
	}
	
	void CancelFullGameTips()
	{
			// Each block first checks that a dialog clone exists, because its child objects are
			// looked up by name and GameObject.Find returns null when nothing matches.
			if(GameObject.Find("GameTypeDialog(Clone)")) GameObject.Find("Item5").renderer.enabled = false;
			
			// FullVersionTip is hidden when either the character dialog or the level dialog is
			// open.
			if(GameObject.Find("CharacterDialog(Clone)") || GameObject.Find("LevelSelectDialog(Clone)")) GameObject.Find("FullVersionTip").GetComponent<MeshRenderer>().enabled = false;
			
			if(GameObject.Find("CharacterDialog(Clone)")) {
				GameObject.Find("CharacterItem2").renderer.material = slender_thumb;
				GameObject.Find("CharacterItem3").renderer.material = boxy_thumb;
				GameObject.Find("CharacterItem4").renderer.material = knaster_thumb;
			}
			
			
			if(GameObject.Find("LevelSelectDialog(Clone)")) {
				GameObject.Find("LevelItem2").renderer.material = trailer_thumb;
				GameObject.Find("LevelItem3").renderer.material = ring_thumb;
				GameObject.Find("LevelItem4").renderer.material = knast_thumb;
			}
	}
		
	public void OuyaGetReceiptsOnFailure(int errorCode, string errorMessage)
    {
        Debug.Log("Could not fetch receipt, fallback to read OUYA GameData");
		// Falls back to the flag that OuyaPurchaseOnSuccess writes, so a stored purchase still
		// unlocks the game when receipts can't be fetched.
		if(OuyaSDK.getGameData("purchase") == "1") {
			Debug.Log("checked for stored gamedata, player has already purchased. Unlocking Game");
			purchasedFullGame = true;
		}
    }

    public void OuyaGetReceiptsOnCancel()
    {
       
    }


    public void OuyaPurchaseOnSuccess(OuyaSDK.Product product)
    {
		Debug.Log("Purchase sucessfull!");
		// The "1" stored under "purchase" is the value that CheckForPurchases and
		// OuyaGetReceiptsOnFailure compare against later.
		OuyaSDK.putGameData("ID", m_gamerUUID);
		OuyaSDK.putGameData("purchase", "1");
		
		Debug.Log("Writing purchase data to disk");
		Debug.Log("ID: " + m_gamerUUID);
		Debug.Log ("value of purchase: " + OuyaSDK.getGameData("purchase"));
		
		
		
		purchasedFullGame = true;
		CancelFullGameTips();
    }

    public void OuyaPurchaseOnFailure(int errorCode, string errorMessage)
    {
        Debug.LogError(string.Format("OuyaPurchaseOnFailure: error={0} errorMessage={1}", errorCode, errorMessage));
    }

    public void OuyaPurchaseOnCancel()
    {
        Debug.LogError(string.Format("OuyaPurchaseOnCancel:"));
    }
    #endregion


    #region MenuButtons pressed
    public void OuyaMenuButtonUp()
    {
        Debug.Log(MethodBase.GetCurrentMethod().ToString() );
    }

    public void OuyaMenuAppearing()
    {
        Debug.Log(MethodBase.GetCurrentMethod().ToString() );
    }
	#endregion

    #region Pausing of app
    public void OuyaOnPause()
    {
        Debug.Log(MethodBase.GetCurrentMethod().ToString() );
    }

    public void OuyaOnResume()
    {
        Debug.Log(MethodBase.GetCurrentMethod().ToString() );
    }
    #endregion

    #region User specific info
    public void OuyaFetchGamerInfoOnSuccess(string gamerUUID, string gamerUserName)
    {
        Debug.Log(MethodBase.GetCurrentMethod().ToString() );
        Debug.Log("fetched gamer info");
        // m_gamerUUID stays empty until this callback runs, so a purchase that succeeds before it
        // stores an empty ID.
        m_gamerUUID = gamerUUID;
        m_gamerUserName = gamerUserName;
		Debug.Log ("UUID: " + m_gamerUUID);
    }

    public void OuyaFetchGamerInfoOnFailure(int errorCode, string errorMessage)
    {
        Debug.Log(MethodBase.GetCurrentMethod().ToString () );
    }

    public void OuyaFetchGamerInfoOnCancel()
    {
        Debug.Log(MethodBase.GetCurrentMethod().ToString() );
    }
    #endregion

    #region Game Products
    public void OuyaGetProductsOnSuccess(List<OuyaSDK.Product> products)
    {
        // The list is replaced rather than appended to, so repeated product lists don't pile up
        // duplicates.
        m_products.Clear();

        foreach (OuyaSDK.Product product in products)
        {
            m_products.Add(product);
        }
    }

    public void OuyaGetProductsOnFailure(int errorCode, string errorMessage)
    {
        Debug.LogError(string.Format("OuyaGetProductsOnFailure: error={0} errorMessage={1}", errorCode, errorMessage));
    }

    public void OuyaGetProductsOnCancel()
    {
        Debug.LogError(string.Format("OuyaGetProductsOnCancel:"));
    }
    #endregion
}
