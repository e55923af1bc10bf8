/*
 * Joystick movement: the right stick turns this mesh to face the stick direction. The left stick
 * moves the parent object and feeds the animator's Forward value.
 */
using UnityEngine;

public class JoyControl : MonoBehaviour
{
    public float Deadzone = 0.1f;
    public float MovementSpeed = 0.3f;

    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        var right_x = Input.GetAxis("HorizontalRightJoy");
        var right_y = Input.GetAxis("VerticalRightJoy");

        // A stick counts once either axis leaves the dead zone. With Deadzone 0.1, (0.05, -0.08)
        // is ignored, keeping the last facing.
        if(!(right_x < Deadzone && right_x > -Deadzone && right_y < Deadzone && right_y > -Deadzone)) {

            var dir = new Vector3(right_x, 0, right_y);

            var rotation = Quaternion.LookRotation(dir, Vector3.up);

            transform.rotation = rotation;

        }

        var left_x = Input.GetAxis("HorizontalLeftJoy");
        var left_y = Input.GetAxis("VerticalLeftJoy");

        if ((left_x < Deadzone && left_x > -Deadzone && left_y < Deadzone && left_y > -Deadzone))
        {
            // Inside the dead zone, Forward is damped toward zero over 0.1 seconds.
            animator.SetFloat("Forward", 0, 0.1f, Time.deltaTime);
        }
        else
        {

            var dir = new Vector3(left_x, 0, left_y);
            
            // The step is per frame and in the parent's local space. Forward is its length times
            // the parent's vertical scale.
            transform.parent.transform.Translate(dir * MovementSpeed);
            animator.SetFloat("Forward", ((dir * MovementSpeed).magnitude) * (transform.parent.localScale.y), 0.1f, Time.deltaTime);

        }

    }

}
