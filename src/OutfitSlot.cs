using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class OutfitSlot : MonoBehaviour
{
    public delegate void slotClicked(int index);
    public int index;
    public Transform myTransform;
    public PriceTag priceTag;
    public SelectableItemState State { get { throw new NotImplementedException(); } }
    public event OutfitSlot.slotClicked OnClicked;
    public void SetState(SelectableItemState state) { throw new NotImplementedException(); }
    public void SetTitleText(Strings tag) { throw new NotImplementedException(); }
}
