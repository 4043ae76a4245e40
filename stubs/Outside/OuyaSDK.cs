// Stand-in for the OUYA console SDK (store, sign-in and game data): only the members the game calls. There is
// no store or account here: receipts are empty, purchases fail, nobody is signed in, and game data lives in
// memory only.
using System;
using System.Collections.Generic;

public static class OuyaSDK
{
	public enum KeyEnum { BUTTON_O, BUTTON_U, BUTTON_Y, BUTTON_A, BUTTON_MENU }

	public class Product {}
	public class Receipt { public string identifier; }
	public class Purchasable { public string productId; }

	public interface IMenuButtonUpListener { void OuyaMenuButtonUp(); }
	public interface IMenuAppearingListener { void OuyaMenuAppearing(); }
	public interface IPauseListener { void OuyaOnPause(); }
	public interface IResumeListener { void OuyaOnResume(); }
	public interface IFetchGamerInfoListener
	{
		void OuyaFetchGamerInfoOnSuccess(string gamerUUID, string gamerUserName);
		void OuyaFetchGamerInfoOnFailure(int errorCode, string errorMessage);
		void OuyaFetchGamerInfoOnCancel();
	}
	public interface IGetProductsListener
	{
		void OuyaGetProductsOnSuccess(List<Product> products);
		void OuyaGetProductsOnFailure(int errorCode, string errorMessage);
		void OuyaGetProductsOnCancel();
	}
	public interface IPurchaseListener
	{
		void OuyaPurchaseOnSuccess(Product product);
		void OuyaPurchaseOnFailure(int errorCode, string errorMessage);
		void OuyaPurchaseOnCancel();
	}
	public interface IGetReceiptsListener
	{
		void OuyaGetReceiptsOnSuccess(List<Receipt> receipts);
		void OuyaGetReceiptsOnFailure(int errorCode, string errorMessage);
		void OuyaGetReceiptsOnCancel();
	}

	// Each registration is kept with the interface it was made for.
	static readonly List<KeyValuePair<Type, object>> listeners = new List<KeyValuePair<Type, object>>();
	static readonly Dictionary<string, string> gameData = new Dictionary<string, string>();

	static void Add<T>(T l) { var e = new KeyValuePair<Type, object>(typeof(T), l); if (!listeners.Contains(e)) listeners.Add(e); }
	static void Remove<T>(T l) { listeners.Remove(new KeyValuePair<Type, object>(typeof(T), l)); }
	static void Call<T>(Action<T> call)
	{
		// Listeners are called at once, inside the request, and only those registered under that
		// exact interface. The OUYA SDK answers later, through its listener callbacks.
		foreach (var e in listeners.ToArray()) if (e.Key == typeof(T)) call((T)e.Value);
	}

	public static void registerMenuButtonUpListener(IMenuButtonUpListener l) { Add(l); }
	public static void unregisterMenuButtonUpListener(IMenuButtonUpListener l) { Remove(l); }
	public static void registerMenuAppearingListener(IMenuAppearingListener l) { Add(l); }
	public static void unregisterMenuAppearingListener(IMenuAppearingListener l) { Remove(l); }
	public static void registerPauseListener(IPauseListener l) { Add(l); }
	public static void unregisterPauseListener(IPauseListener l) { Remove(l); }
	public static void registerResumeListener(IResumeListener l) { Add(l); }
	public static void unregisterResumeListener(IResumeListener l) { Remove(l); }
	public static void registerFetchGamerInfoListener(IFetchGamerInfoListener l) { Add(l); }
	public static void unregisterFetchGamerInfoListener(IFetchGamerInfoListener l) { Remove(l); }
	public static void registerGetProductsListener(IGetProductsListener l) { Add(l); }
	public static void unregisterGetProductsListener(IGetProductsListener l) { Remove(l); }
	public static void registerPurchaseListener(IPurchaseListener l) { Add(l); }
	public static void unregisterPurchaseListener(IPurchaseListener l) { Remove(l); }
	public static void registerGetReceiptsListener(IGetReceiptsListener l) { Add(l); }
	public static void unregisterGetReceiptsListener(IGetReceiptsListener l) { Remove(l); }

	public static void requestReceiptList() { Call<IGetReceiptsListener>(l => l.OuyaGetReceiptsOnSuccess(new List<Receipt>())); }

	public static void requestPurchase(Purchasable p)
	{
		Call<IPurchaseListener>(l => l.OuyaPurchaseOnFailure(-1, "no store here: " + p.productId + " was not bought"));
	}

	public static void fetchGamerInfo() { Call<IFetchGamerInfoListener>(l => l.OuyaFetchGamerInfoOnFailure(-1, "nobody is signed in")); }

	public static string getGameData(string key) { string v; return gameData.TryGetValue(key, out v) ? v : ""; }
	public static void putGameData(string key, string value) { gameData[key] = value; }

	// Called by the engine's Reset: no data, no listeners.
	internal static void ResetStore()
	{
		gameData.Clear();
		listeners.Clear();
	}
}
