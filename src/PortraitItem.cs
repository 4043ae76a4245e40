/*
 * Menu entry holding the character prefab or stage name read by LevelSetup.
 */
using UnityEngine;

public class PortraitItem : BorderItem 
{
	public GameObject prefab; 
	public string stageName;
	
	public Texture bigCharacterPortrait;
	public Texture characterNameLabel;
	
}
