/*
 * Adds a SetActive(bool) extension on GameObject that calls GameObject.SetActive.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    public static void SetActive(this GameObject go, bool isActive)
    {
    	go.SetActive(isActive);
    }
}
