/*
 * Anything entering the trigger spawns the explosion. An object named exactly P1 or P2 dies
 * through its Mortal. The mine is then removed, and the effect is removed after three seconds.
 */
using UnityEngine;

public class LandMine : MonoBehaviour
{

    public GameObject explosionPrefab;

    private void OnTriggerEnter(Collider other)
    {

        var explosion  = Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        if (other.gameObject.name.Equals("P1") || other.gameObject.name.Equals("P2")) {

            other.gameObject.GetComponent<Mortal>().Die();

        }
        Destroy(gameObject);
        Destroy(explosion, 3);

    }

}
