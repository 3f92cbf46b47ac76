/*
 * Holds sprite groups assigned in the inspector, keyed by item type, and serves them to other
 * scripts through a static instance. Every lookup scans gameSpriteItems in order, stops at the
 * first group whose type matches, and returns null if none matches. The thumb lookups fall back to
 * the full sprites when a group's thumbs array is empty.
 */
using UnityEngine;
using System;

public enum TYPE
{
	MAINITEMS,
	DRINKS,
	SAUCES,
	DESERTS,
	FRIES,
	CUSTOMERS	
}

[System.Serializable]
public class SpriteItem
{
	public TYPE itemType;  
	public Sprite[] allItems;
	public Sprite[] allThumbs;
}

public class SpriteManager : MonoBehaviour 
{
	public SpriteItem[] gameSpriteItems;
	private static SpriteManager _instance = null;

	//Instance of sprite manager which allows it to be accessed by any other script
	public static SpriteManager getInstance
	{
		get{
			if(_instance == null)
			{
				// This search only happens when the property is read before Awake has run or after
				// the stored instance was destroyed.
				_instance = GameObject.FindObjectOfType<SpriteManager>();
			}
			return  _instance;
		}
	}

	void Awake () {
		// Awake replaces any instance found earlier.
		_instance = this;
	}

	public Sprite[] LoadSprites(TYPE itemtype)
	{
		Sprite[] send = null;
		foreach (SpriteItem loaditem in gameSpriteItems) 
		{	
			if(loaditem.itemType == itemtype)
			{
				send = loaditem.allItems;
				break;
			}
		}
		return send;
	}

	public Sprite[] LoadThumbs(TYPE itemtype)
	{
		Sprite[] send = null;
		foreach (SpriteItem loaditem in gameSpriteItems) 
		{	
			if(loaditem.itemType == itemtype)
			{
				if(loaditem.allThumbs.Length > 0)
				{
					send = loaditem.allThumbs;
				}
				else
				{
					send = loaditem.allItems;
				}
				break;
			}
		}
		return send;
	}

	public Sprite LoadSpriteAtIndex(TYPE type, int itemIndex)
	{
		Sprite send = null;
		foreach (SpriteItem loaditem in gameSpriteItems) 
		{	
			if(loaditem.itemType == type)
			{
				// Callers must pass an index within the matched group's sprites; otherwise the
				// array access throws.
				send = loaditem.allItems[itemIndex];
				break;
			}
		}
		return send;
	}

	public Sprite LoadThumbAtIndex(TYPE type, int itemIndex)
	{
		Sprite send = null;
		foreach (SpriteItem loaditem in gameSpriteItems) 
		{	
			if(loaditem.itemType == type)
			{
				if(loaditem.allThumbs.Length > 0)
					send = loaditem.allThumbs[itemIndex];
				else
					send = loaditem.allItems[itemIndex];
				break;
			}
		}
		return send;
	}
}
