/*
 * Durability contract Inventory uses to check the selected tool and spend one use per completed
 * dig.
 */
using UnityEngine;

public interface Tool {

    int getDurability();
    void setDurability(int durability);
    bool isUseable();

}
