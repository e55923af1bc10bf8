/*
 * An object whose name contains P1 or P2 removes this pickup and gets a new Pickaxe in its first
 * empty slot.
 */
using UnityEngine;

public class PickPickup : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.name.Contains("P1") || other.gameObject.name.Contains("P2")) {
            Destroy(gameObject);
            
            other.gameObject.GetComponent<Inventory>().addItem(new Pickaxe(other.gameObject.GetComponent<Inventory>()));
        }

    }

}
