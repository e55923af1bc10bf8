/*
 * Mouse-and-keyboard movement: the mesh turns toward where the mouse ray hits within 100 units,
 * and the keyboard axes move the parent and feed the animator's Forward value.
 */
using UnityEngine;

public class PCControl : MonoBehaviour
{
    public float MovementSpeed = 0.3f;

    public Camera cam;

    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        var ray = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 100))
        {

            // Using the parent's own y removes the vertical part, so the facing stays level.
            var dir = new Vector3(hit.point.x, transform.parent.transform.position.y, hit.point.z) - transform.parent.transform.position;

            var rotation = Quaternion.LookRotation(dir, Vector3.up);

            transform.rotation = rotation;
        }

        float x = Input.GetAxis("HorizontalKeyboard");
        float y = Input.GetAxis("VerticalKeyboard");

        var direction = new Vector3(x, 0, y);

        // The step is per frame in the parent's local space. Forward is its length times the
        // parent's vertical scale, damped over 0.1 seconds.
        transform.parent.transform.Translate(direction*MovementSpeed);
        animator.SetFloat("Forward", ((direction * MovementSpeed).magnitude) * (transform.parent.localScale.y), 0.1f, Time.deltaTime);

    }

}
