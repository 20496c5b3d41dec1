/*
 * Serializable pairing of an item id with whether that item is consumable.
 */
using System;

[Serializable]
public class StoreItems
{
	public 	string 		id;
	public 	bool		isConsumable;
			
}
