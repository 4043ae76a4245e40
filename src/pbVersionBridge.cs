/*
 * Static helpers that return fixed answers for major version, pro status and static batching, plus
 * a SetActive that calls GameObject.SetActive.
 */
using UnityEngine;

public class pbVersionBridge
{ 
	public static int GetMajorVersion()
	{
		return 4;
	}

	public static bool IsPro()
	{
		return false;
	}

	public static bool StaticBatchingEnabled(GameObject go)
	{
		return true;
	}

	public static void SetActive(GameObject go, bool isActive)
	{
		go.SetActive(isActive);
	}
}
