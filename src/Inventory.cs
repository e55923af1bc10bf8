/*
 * Holds a player's three item slots, moves the selection with a selector axis and drives digging
 * with the selected tool. Start finds the player's miner and UI elements by prefixing this
 * object's name, then puts a Pickaxe in slot 0. Each frame, Update steps the selection, calling
 * onUnequip and onEquip on the items involved, and redraws slot images, durability texts and the
 * selector. While dig input is held, it asks the miner to dig, spends tool durability and empties
 * a slot once its tool runs out. Pickups call addItem and Mortal calls clearInventory.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Inventory : MonoBehaviour {

    InventoryItem[] items;

    public Material transparent;
    public Miner miner;

    private Image[] images = new Image[3];
    private Text[] durabilities = new Text[3];
    private Image selector;
    private Byte selected;
    private string axisName;

    /// <summary>
    /// Latches after one selection step so a held axis moves only one slot. It clears when the axis
    /// reads exactly zero again.
    /// </summary>
    private bool done;


    void Start() {

        // The keyboard miner is tried first.
        miner = GameObject.Find(gameObject.name+"Mesh").GetComponent<PCMiner>();
        axisName = "KeySelector";

        // The cast makes the check use Unity's null comparison rather than the interface's plain
        // reference comparison. If there is no PCMiner, the joystick miner and its selector axis
        // are used.
        if ((miner as MonoBehaviour) == null)
        {
            miner = GameObject.Find(gameObject.name + "Mesh").GetComponent<JoyMiner>();
            axisName = "JoySelector";
        }

        items = new InventoryItem[3];
        // addItem later fills the first null slot, so pickups land in slots 1 and 2 while this
        // pickaxe lasts.
        items[0] = new Pickaxe(this);

        images[0] = GameObject.Find(gameObject.name+"Item1").GetComponent<Image>();
        images[1] = GameObject.Find(gameObject.name+"Item2").GetComponent<Image>();
        images[2] = GameObject.Find(gameObject.name+"Item3").GetComponent<Image>();

        selector = GameObject.Find(gameObject.name+"Selection").GetComponent<Image>();

        durabilities[0] = GameObject.Find(gameObject.name+"Item1Durability").GetComponent<Text>();
        durabilities[1] = GameObject.Find(gameObject.name + "Item2Durability").GetComponent<Text>();
        durabilities[2] = GameObject.Find(gameObject.name + "Item3Durability").GetComponent<Text>();

        updateDisplay();

    }

    void Update() {

        // Selection stays within 0 to items.Length-1. For example, at slot 2 a positive axis does
        // nothing.
        if (Input.GetAxis(axisName) > 0 && selected < items.Length-1 && !done)
        {

            if (items[selected] != null)
            {
                     
                items[selected].onUnequip();

            }
            
            selected = (Byte) (selected + 1);
            done = true;

            if (items[selected] != null)
            {

                items[selected].onEquip();

            }

        }else if (Input.GetAxis(axisName) < 0 && selected > 0 && !done)
        {

            if (items[selected] != null)
            {

                items[selected].onUnequip();

            }

            selected = (Byte) (selected - 1);
            done = true;

            if (items[selected] != null)
            {

                items[selected].onEquip();

            }

        }else if (Input.GetAxis(axisName) == 0)
        {

            done = false;

        }

        updateDisplay();

        // With an empty slot selected there is nothing to dig with, so dig input is ignored.
        if (items[selected] == null) {

            return;
            
        }

        // P1 digs with the left mouse button and P2 while the MineJoy axis is negative. The check
        // uses this object's name.
        if ((gameObject.name.Contains("P1") && Input.GetMouseButton(0)) || (gameObject.name.Contains("P2") && (Input.GetAxis("MineJoy") < 0)))
        {

            if (items[selected] is Tool)
            {
                Tool tool = (Tool)items[selected];

                if (tool.isUseable())
                {
                    // mine returns true only once its timer passes TimeToMine, so durability drops
                    // per completed dig, not per frame. For example, a 30-use pickaxe lasts 30
                    // digs.
                    if (miner.mine())
                    {
                        tool.setDurability(tool.getDurability() - 1);
                    }
                    if (!tool.isUseable())
                    {
                        // The spent tool leaves its slot at once, so the display update below
                        // shows the slot empty.
                        items[selected] = null;
                    }
                }
            }
            else
            {

                // A non-tool item is used once on the first frame of dig input and then removed.
                items[selected].use();
                items[selected] = null;

            }

            updateDisplay();

        }

    }

    private void updateDisplay() {

        for (int f = 0; f < items.Length; f++) {

            if (items[f] != null)
            {
                images[f].material = items[f].getImage();

                if (items[f] is Tool)
                {
                    durabilities[f].text = ((Tool)items[f]).getDurability() + "";
                }
                else
                {
                    durabilities[f].text = "";
                }

            }
            else
            {
                images[f].material = transparent;
                durabilities[f].text = "";
            }

        }

        // Slots are 100 units apart with the selector centred 50 in, so selected 1 gives x = 150.
        // The current y is kept.
        selector.rectTransform.anchoredPosition = new Vector3(selected* 100 + 50, selector.rectTransform.anchoredPosition.y, 0.1f);

    }

    public void addItem(InventoryItem item) {

        // Fills the first empty slot and equips the item if that slot is selected.
        for (int f = 0; f < items.Length; f++) {

            if (items[f] == null) {

                items[f] = item;
                if (f == selected)
                {
                    item.onEquip();
                }
                updateDisplay();
                break;
            }

        }

    }

    public void clearInventory()
    {
        // A fresh array empties every slot but keeps the selection index, which stays valid
        // because the length is still 3.
        items = new InventoryItem[3];
        updateDisplay();
    }

    public InventoryItem getSelected() {
        return items[selected];
    }

}
