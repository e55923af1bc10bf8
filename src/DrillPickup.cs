/*
 * When an object whose name contains P1 or P2 enters the trigger, the pickup is removed and a new
 * Drill for that object's Inventory goes into its first empty slot.
 */
using UnityEngine;

public class DrillPickup : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.name.Contains("P1") || other.gameObject.name.Contains("P2"))
        {
            Destroy(gameObject);

            other.gameObject.GetComponent<Inventory>().addItem(new Drill(other.gameObject.GetComponent<Inventory>()));
        }

    }

}
