/*
 * Holds the UI slot materials that items look up from the WholeScreen object.
 */
using UnityEngine;

public class MaterialLib : MonoBehaviour {

    public Material UIPick;
    public Material UIDynamite;
    public Material UIDrill;

}
