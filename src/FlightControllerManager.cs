/*
 * Moves a CharacterController from input each frame, keeping vertical velocity in moveDirection.y
 * between frames so gravity accumulates while in the air.
 */
using UnityEngine;

public class FlightControllerManager : MonoBehaviour
{
    public float speed;
    public float rotateSpeed;
    public float jumpSpeed;
    public float gravity;
    Vector3 moveDirection = Vector3.zero;
    CharacterController characterController;
    int jumps;
    bool Fly;

    /// <summary>
    /// Overwrites any inspector values with these fixed ones.
    /// </summary>
    void Start()
    {
        speed = 6.0f;
        rotateSpeed = 6.0f;
        jumpSpeed = 8.0f;
        gravity = 20.0f;
        characterController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Fly is reset every frame, so only isGrounded picks the branch.
        Fly = false;

        // Is on the ground
        if (characterController.isGrounded && !Fly)
        {
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));//negative to cancel out in-verticality
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;

            Debug.Log("grounded");
        }//Out on the air
        else if (!characterController.isGrounded || Fly)
        {

            moveDirection = new Vector3(0, moveDirection.y, Input.GetAxisRaw("Vertical"));//negative to cancel out in-verticality
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection.x *= speed;
            moveDirection.z *= speed;

        }

        // Jumping
        if (Input.GetKey(KeyCode.Space))
        {
            // Holding Space resets y every frame, so the object climbs steadily rather than
            // jumping once.
            moveDirection.y = jumpSpeed;

        }
        transform.Rotate(0, Input.GetAxisRaw("Horizontal"), 0);
        // When grounded, y restarts at 0, so this gives -20 × 0.0167 ≈ -0.33 at 60 FPS, pressing
        // the controller down so isGrounded stays true.
        moveDirection.y -= gravity * Time.deltaTime;
        characterController.Move(moveDirection * Time.deltaTime);//sends it to character controller.
  
    }
}
