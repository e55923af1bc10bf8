/*
 * Starting tool with 30 uses. Equipping it sets the owner's miner to a 2-second dig.
 */
using UnityEngine;

public class Pickaxe : InventoryItem, Tool {

    /// <summary>
    /// Shared by all pickaxes and looked up on the first construction only.
    /// </summary>
    private static Material img;

    Inventory inventory;
    private int durability = 30;

    public Pickaxe(Inventory i) {
        if (img == null) {

            img = GameObject.Find("WholeScreen").GetComponent<MaterialLib>().UIPick;

        }

        inventory = i;
    }

    public int getDurability() {
        return durability;
    }

    public void setDurability(int durability)
    {
        this.durability = durability;
    }

    public override Material getImage() {
        return img;
    }

    public bool isUseable() {
        return durability > 0;
    }

    override public void use() {

        // Durability stops at zero instead of going negative.
        if (isUseable()) {
            durability--;
        }

    }

    override public void onEquip() {
        inventory.miner.setMineSpeed(2f);
    }

}
