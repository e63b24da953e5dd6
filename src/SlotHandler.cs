using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drop target for inventory, equipment, crafting-gun and gem slots; slotType decides which dragged
/// items it accepts and which branch below handles them.
/// </summary>
public class SlotHandler : MonoBehaviour, IDropHandler
{
    public int slotNum;
    public Draggable.Slot slotType = Draggable.Slot.PRIMARY;
    public SlotHandler[] slots;

    [Space(10)]
    public Draggable currentItem;

    [Space(10)]
    private Draggable beingDragged;

    public Transform theSlot;
    public string slotColor;
    public Transform inventory;

    public SlotHandler craftingGun; 

    public void OnDrop(PointerEventData eventData)
    {
        // Assumes the drop comes from a drag; a drop with no pointerDrag object would throw here.
        beingDragged = eventData.pointerDrag.GetComponent<Draggable>();

        if (beingDragged)  //If the currently being dragged item exists...
        {
            //Place weapons and equipment items of the matching type
            if (beingDragged.itemType == slotType && beingDragged.itemType != Draggable.Slot.GEM)
            {
                FindObjectOfType<MainMenu>().PlayWeaponSound();

                if (currentItem == null)  //If the slot is empty...
                {
                    currentItem = beingDragged;

                    beingDragged.parentToReturnTo = theSlot;

                    beingDragged.transform.position = theSlot.transform.position;
                }
                else
                {
                    //Swap the current item with the item being dropped on the slot
                    currentItem.parentToReturnTo = inventory;
                    currentItem.transform.SetParent(inventory);

                    currentItem = beingDragged;

                    beingDragged.parentToReturnTo = theSlot;

                    beingDragged.transform.position = theSlot.transform.position;
                }
            }
            else if (slotType == Draggable.Slot.PRIMARY && (beingDragged.itemType != Draggable.Slot.SECONDARY))  
            {
                FindObjectOfType<MainMenu>().PlayWeaponSound();

                //Clear the slot the item came from
                if (beingDragged.parentToReturnTo)
                {
                    if (beingDragged.parentToReturnTo.GetComponent<SlotHandler>())
                    {
                        beingDragged.parentToReturnTo.GetComponent<SlotHandler>().currentItem = null;
                    }
                }

                // Locks the item in place once moved, so it cannot be dragged out again from here.
                beingDragged.isDraggable = false;
                beingDragged.parentToReturnTo = theSlot;

                beingDragged.transform.position = theSlot.transform.position;
            }
            //Crafting gun is different, as it can recieve both primary and secondary weapons
            else
            {
                // The crafting gun accepts both weapon types, and the gem slots are toggled to
                // match the weapon that was dropped.
                if (slotType == Draggable.Slot.CRAFTING_GUN && (beingDragged.itemType == Draggable.Slot.PRIMARY || beingDragged.itemType == Draggable.Slot.SECONDARY))
                {
                    FindObjectOfType<MainMenu>().PlayWeaponSound();
                    FindObjectOfType<MainMenu>().ToggleGemSlots(beingDragged.itemName);

                    if (currentItem == null)  //If the slot is empty...
                    {
                        currentItem = beingDragged;

                        beingDragged.parentToReturnTo = theSlot;
                        beingDragged.transform.SetParent(theSlot);

                        beingDragged.transform.position = theSlot.transform.position;
                        beingDragged.isDraggable = false;
                    }
                    else
                    {
                        //Swap the current item with the item being dropped on the slot
                        currentItem.parentToReturnTo = inventory;
                        currentItem.isDraggable = true;

                        // The swapped-out weapon gets its raycasts back so it can be picked up
                        // again from the inventory.
                        currentItem.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        currentItem.transform.SetParent(inventory);

                        currentItem = beingDragged;

                        beingDragged.parentToReturnTo = theSlot;
                        beingDragged.transform.SetParent(theSlot);

                        beingDragged.transform.position = theSlot.transform.position;
                        beingDragged.isDraggable = false;
                    }
                }
                //Apply the gem onto a specific spot on the weapon
                else if (slotType == Draggable.Slot.GEM && beingDragged.itemType == Draggable.Slot.GEM && craftingGun.currentItem != null)
                {
                    bool canUseGem = true;
                    string currentGemColor = string.Empty;

                    PlayerInventory inventory = FindObjectOfType<PlayerInventory>();
                    //Store the color of the current gem to be placed into the slot
                    for (int i = 0; i < inventory.gemMasterList.Length; i++)
                    {
                        if (inventory.gemMasterList[i].name.ToUpper() == beingDragged.GetComponent<Draggable>().itemName.ToUpper())
                        {
                            currentGemColor = inventory.gemMasterList[i].gemColor.ToString();
                        }
                    }

                    //Make sure the gem you are trying to place in isn't the same color as another
                    for (int i = 0; i < slots.Length; i++)
                    {
                        if (i != slotNum && currentGemColor.ToUpper() == slots[i].slotColor.ToUpper())
                        {
                            canUseGem = false;
                            break;
                        }
                    }

                    if (canUseGem == true)
                    {
                        FindObjectOfType<MainMenu>().PlayGemSound();
                        //Setup the gem in the desired slot
                        if (currentItem == null)  //If the slot is empty...
                        {
                            currentItem = beingDragged;

                            slotColor = currentGemColor;

                            beingDragged.parentToReturnTo = theSlot;
                            beingDragged.transform.SetParent(theSlot);

                            beingDragged.transform.position = theSlot.transform.position;

                            beingDragged.isDraggable = false;
                            beingDragged.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            beingDragged.GetComponent<Button>().enabled = true;
                        }
                        else //If this slot is occupied, destroy whatever item is in the slot first
                        {
                            // Dropping onto an occupied gem slot destroys the old gem instead of
                            // returning it, so the replaced gem is lost.
                            Destroy(currentItem.gameObject);
                            currentItem = beingDragged;
                            slotColor = currentGemColor;

                            beingDragged.parentToReturnTo = theSlot;
                            beingDragged.transform.SetParent(theSlot);

                            beingDragged.transform.position = theSlot.transform.position;

                            beingDragged.isDraggable = false;
                            beingDragged.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            beingDragged.GetComponent<Button>().enabled = true;
                        }

                        PlayerInventory playerInventory = FindObjectOfType<PlayerInventory>();
                        // Records the gem by upper-cased name together with the slot index and the
                        // weapon, for the same case-insensitive matching as above.
                        playerInventory.UsedGem(currentItem.GetComponent<Draggable>().itemName.ToUpper(), slotNum, craftingGun.currentItem.GetComponent<Draggable>().itemName.ToUpper());
                    }
                    else //Otherwise display a warning to the player
                    {
                        FindObjectOfType<MainMenu>().CraftingSameColor();
                    }
                }
            }
        }
    }
}
