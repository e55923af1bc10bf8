/*
 * Drill is a tool with 35 uses. Its slot image comes from the MaterialLib on WholeScreen.
 * Equipping it sets the owning inventory's miner to finish a dig after 0.8 seconds of held input.
 */
using UnityEngine;

public class Drill : InventoryItem, Tool {

    Inventory inventory;
    /// <summary>
    /// Inventory lowers this by one per completed dig. At zero isUseable turns false and the slot
    /// is emptied.
    /// </summary>
    private int durability = 35;

    public Drill(Inventory i) {
        inventory = i;
    }

    public int getDurability()
    {
        return durability;
    }

    public override Material getImage()
    {
        return GameObject.Find("WholeScreen").GetComponent<MaterialLib>().UIDrill;
    }

    public bool isUseable()
    {
       return durability > 0;
    }

    public void setDurability(int durability)
    {
        this.durability = durability;
    }

    override public void use()
    {
        durability--;
    }

    override public void onEquip()
    {
        inventory.miner.setMineSpeed(0.8f);
    }

}
