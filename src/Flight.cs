/*
 * Drives an object each frame from input: Vertical moves it forward, Horizontal turns it, and
 * Space raises it and starts the flying animation. It sinks while the CharacterController reports
 * it is not grounded.
 */
using UnityEngine;

public class Flight : MonoBehaviour
{
    public float speed = 10f;
    private Animator anim;
    public float rotationSpeed = 100f;
    private CharacterController characterController_GroundDetector;
    void Start()
    {
        anim = GetComponent<Animator>();
        characterController_GroundDetector = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Full forward moves 10 units per second: at 60 FPS that is 1 × 10 × 0.0167 ≈ 0.17 units
        // per frame.
        float translation = Input.GetAxis("Vertical") * speed;
        float rotation = Input.GetAxis("Horizontal") * rotationSpeed;
        translation *= Time.deltaTime;
        rotation *= Time.deltaTime;

        // Move aircreaft
        characterController_GroundDetector.Move(transform.forward * translation);
        transform.Rotate(0, rotation, 0);

        //Flight control
        if (Input.GetKey("space"))
        {
            anim.SetBool("isFlying", true); // active animation
            // The object rises one unit per frame, unscaled by deltaTime.
            characterController_GroundDetector.Move(transform.up);// added speed up

        }

        // If grounded 
        if (characterController_GroundDetector.isGrounded)
        {
            anim.SetBool("isFlying", false);
            // This is a second turn, so grounded turning runs at twice rotationSpeed.
            transform.Rotate(0, rotation, 0);

        }
        else if (!characterController_GroundDetector.isGrounded)
        {

            characterController_GroundDetector.Move(transform.up * -0.05f);
        }


    }

}
