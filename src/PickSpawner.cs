/*
 * Keeps one pickaxe pickup above this object. Start spawns one as a child 0.7 units up. When no
 * child remains, Update starts a two-second coroutine that spawns a replacement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickSpawner : MonoBehaviour
{

    public GameObject pickPrefab;

    private bool spawning;

    // Use this for initialization
    void Start()
    {
        var pick = Instantiate(pickPrefab, transform);
        pick.transform.localPosition= new Vector3(0, 0.7f, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.childCount < 1 && !spawning) {

            StartCoroutine(ExecuteAfterTime(2f));
            // The flag stops a new coroutine every frame of the wait. Without it, 2 seconds at 60
            // frames would queue about 120 spawns.
            spawning = true;

        }
    }

    IEnumerator ExecuteAfterTime(float time)
    {
        yield return new WaitForSeconds(time);

        var pick = Instantiate(pickPrefab, transform);
        pick.transform.localPosition = new Vector3(0, 0.7f, 0);
        spawning = false;
    }

}
