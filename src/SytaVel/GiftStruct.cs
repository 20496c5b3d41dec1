/*
 * A value type pairing a category and item ID with a reason text and a flag, which the constructor
 * sets true unless told otherwise.
 */
using UnityEngine;

namespace SytaVel
{
    public struct GiftStruct
    {
        public int CategoryID;
        public int ItemID;
        public string Reason;
        public bool isFull;

        public GiftStruct(int catID, int itemID, string reason, bool isFull = true)
        {
            this.CategoryID = catID;
            this.ItemID = itemID;
            this.Reason = reason;
            this.isFull = isFull;
        }
    }
}
