using UnityEngine;

public class PlayerLimiter : MonoBehaviour
{

    public Vector3 spawn;
    
    // Update is called once per frame
    void Update()
    {

        // Any height outside 50 to 55 counts as falling out and resets the object.
        if (transform.position.y < 50 || transform.position.y > 55) {

            transform.localPosition = spawn;

        }

    }
}
