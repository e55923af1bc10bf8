/*
 * Any collision shows the colliding object's name as the winner. It then stops both players'
 * movement and digging and zeroes their Forward animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinCheck : MonoBehaviour
{

    private void OnCollisionEnter(Collision collision)
    {

        GameObject text = GameObject.Find("WinText");
        text.GetComponent<Text>().text = collision.gameObject.name + " wins!";

        // Players are found by fixed names, with P1 on keyboard components and P2 on joystick
        // ones.
        GameObject.Find("P1Mesh").GetComponent<PCControl>().enabled = false;
        GameObject.Find("P2Mesh").GetComponent<JoyControl>().enabled = false;
        GameObject.Find("P1Mesh").GetComponent<PCMiner>().enabled = false;
        GameObject.Find("P2Mesh").GetComponent<JoyMiner>().enabled = false;

        GameObject.Find("P1Mesh").GetComponent<Animator>().SetFloat("Forward", 0);
        GameObject.Find("P2Mesh").GetComponent<Animator>().SetFloat("Forward", 0);
    }

}
