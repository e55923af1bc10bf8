/*
 * Base for slot items. The equip hooks default to doing nothing, while use and getImage must be
 * supplied.
 */
using UnityEngine;

public abstract class InventoryItem {
    
    virtual public void onEquip() { }
    virtual public void onUnequip() { } 

    abstract public void use();
    abstract public Material getImage();

}
