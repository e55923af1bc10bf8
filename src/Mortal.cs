/*
 * Handles a player's death and respawn. Die empties the Inventory, then disables the Mesh object's
 * PCControl, or failing that its JoyControl, along with its Animator, and frees the parent
 * Rigidbody's rotation. After 3.5 seconds, a coroutine re-enables them, moves the parent to spawn,
 * resets its rotation and freezes rotation again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mortal : MonoBehaviour
{

    public Vector3 spawn;

    public void Die() {

        GetComponent<Inventory>().clearInventory();

        // The keyboard controller is tried first; the joystick one is used only if the mesh has
        // none.
        MonoBehaviour mono = GameObject.Find(gameObject.name + "Mesh").GetComponent<PCControl>();

        if (mono != null)
        {
            
            mono.enabled = false;
            mono.GetComponent<Animator>().enabled = false;
            // With rotation unfrozen, physics can turn the body while control is off.
            mono.transform.parent.gameObject.GetComponent<Rigidbody>().freezeRotation = false;

            // The coroutine runs on this component, so it stops if this object is deactivated
            // before 3.5 seconds pass.
            StartCoroutine(ExecuteAfterTime(3.5f, mono));
            
        }
        else
        {

            mono = GameObject.Find(gameObject.name + "Mesh").GetComponent<JoyControl>();

            if (mono != null)
            {
                mono.enabled = false;
                mono.GetComponent<Animator>().enabled = false;
                mono.transform.parent.gameObject.GetComponent<Rigidbody>().freezeRotation = false;

                StartCoroutine(ExecuteAfterTime(3.5f, mono));
            }

        }

    }

    IEnumerator ExecuteAfterTime(float time, MonoBehaviour c)
    {
        yield return new WaitForSeconds(time);

        c.enabled = true;
        c.gameObject.transform.parent.position = spawn;
        c.gameObject.transform.parent.rotation = Quaternion.identity;
        c.GetComponent<Animator>().enabled = true;
        c.transform.parent.gameObject.GetComponent<Rigidbody>().freezeRotation = true;

    }

}
