/*
 * Drives a player character's free movement each frame from normalized keyboard input.
 * Set_Default_Values fills the tuning values and writes this struct back onto the GlobalUser, and
 * _Update_Free_Movement_ then runs Move, Rotate and ApplyGravity in that order. The character
 * always travels along its own forward axis, and input steers it by turning that axis toward the
 * camera's heading. _Animate maps the smoothed speed onto an animator parameter.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Animations;
using MelvoLor.Utility;
using MelvoLor;



namespace IxvaVo {
	public struct Device_User_CharacterController_Free_Movement 
	{
		public GlobalUser thisGlobalUser;
		public Transform cameraTransform;

		[Space(10)][Header("Input Normalized - Direction")][Tooltip("Smooths Input In Various Direction")][ReadOnly_Utility][SerializeField]Vector2 inputDirection;
		[Space(10)]float Movement_Speed;
		[ReadOnly_Utility][SerializeField]float walkSpeed;
		[ReadOnly_Utility][SerializeField]float runSpeed;
		/// <summary>
		/// Carries SmoothDamp's velocity between frames, so the struct must persist between calls
		/// for speed to ease correctly.
		/// </summary>
		[ReadOnly_Utility][SerializeField]float speedVelocity_Ref;
		[ReadOnly_Utility][SerializeField]float accelerationTime;
		[ReadOnly_Utility][SerializeField]float turnSmoothTime;
		[ReadOnly_Utility][SerializeField]float turnSmoothVelocity_Ref;
		[ReadOnly_Utility][SerializeField]float speedSmoothTime;
		[ReadOnly_Utility][SerializeField]float speedSmoothVelocity;
		[ReadOnly_Utility][SerializeField]float current_Speed;
		[ReadOnly_Utility][SerializeField]float gravity;
		[ReadOnly_Utility]public float Y_Axis_Gravity;
		[ReadOnly_Utility][SerializeField]Vector3 velocity;
		/// <summary>
		/// Decays toward zero in Move; nothing here adds to it.
		/// </summary>
		[ReadOnly_Utility][SerializeField]public Vector3 currentImpact;
		[ReadOnly_Utility][SerializeField]float damping;
		[ReadOnly_Utility][SerializeField]float mass;
		#region FUNCTIONS

		public void Set_Default_Values (GlobalUser globalUser)
		{
			thisGlobalUser = globalUser;	
			damping = 5f;
			mass = 1f;
			accelerationTime = 1f;
			turnSmoothTime = 0.2f;
			speedSmoothTime =  0.1f;

			walkSpeed = 1f;
			runSpeed = 4f;
			gravity = Physics.gravity.y;

			thisGlobalUser.device_User_CharacterController_Free_Movement = this; 
		}
		public void _Update_Free_Movement_ (Vector2 normalized_Keyboard_HorizontalVertical_Input) 
		{
			if (thisGlobalUser == null || thisGlobalUser._Entity == null) 
			{
				Debug.Log ("null user or entity ref for free movement update");
				return;
			}
			inputDirection = normalized_Keyboard_HorizontalVertical_Input;
			// Shift held with a full diagonal input gives 4 × 1 = 4, and no input gives 0, so the
			// speed eases back down to a stop.
			Movement_Speed = (thisGlobalUser.device_User_KeyBoard_Mouse_Input.LeftShift_Press ?  runSpeed : walkSpeed) * inputDirection.magnitude ;

			current_Speed = Mathf.SmoothDamp(current_Speed, Movement_Speed, ref speedVelocity_Ref, accelerationTime );
			//also apply some gravity
			velocity = thisGlobalUser.transform.forward * current_Speed + Vector3.up * Y_Axis_Gravity;

			// Move uses the Y_Axis_Gravity left by the previous frame's ApplyGravity, because
			// gravity is updated last.
			Move();
			Rotate();
			ApplyGravity();

		}

		void Move () 
		{
			//the impactDirection momentum force that we're feeling right now

				//damping momentum over time
			currentImpact = Vector3.Lerp(currentImpact, Vector3.zero, damping * Time.deltaTime);
					//inputting into the momentum velocity
			thisGlobalUser.characterController.Move((thisGlobalUser.transform.forward * current_Speed + Vector3.up * Y_Axis_Gravity + currentImpact) * Time.deltaTime);


		}

		void Rotate () 
		{
			//only rotate when we're not idle
			if (inputDirection != Vector2.zero)
			{
				// Input (1,0) gives atan2(1,0) = 90°, so with the camera at yaw 30 the target
				// heading is 120.
				float targetRotation = Mathf.Atan2(inputDirection.x, inputDirection.y) * Mathf.Rad2Deg + thisGlobalUser._NetworkCamera.gameObject.transform.eulerAngles.y; //extracting the horiz and vert parts of the input into an angle - and adding the camera pitch rotation to it
				thisGlobalUser.transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(thisGlobalUser.transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity_Ref, turnSmoothTime);//clean it up to create deemed smooth rotation

				thisGlobalUser.deviceUser_Network_Packets_Emitter.Add_Current_Emittable_Transform_Rotation_Packet (thisGlobalUser.transform.eulerAngles);
			}
		}
		/// <summary>
		/// Zero when grounded, otherwise it grows downward by gravity each second. Once it passes
		/// -100 it resets to 0, which with gravity -9.81 happens after about 10 s of falling.
		/// </summary>
		void ApplyGravity () 
		{
			if (thisGlobalUser.characterController.isGrounded) 
			{
				Y_Axis_Gravity = 0;
			}
			else if (Y_Axis_Gravity > -100)
			{
				Y_Axis_Gravity += Time.deltaTime * gravity;
			} 
			else 
			{
				Y_Axis_Gravity = 0;
			}
		}

		/// <summary>
		/// Running at full speed gives 4/4 = 1, and walking gives 1/1 × 0.5 = 0.5, so walk blends
		/// sit in the lower half of the range.
		/// </summary>
		public void _Animate () 
		{
			//Smoothing Speed Changes on animations at : speedSmoothTime
			float animation_smoothedMoveSpeed = thisGlobalUser.device_User_KeyBoard_Mouse_Input.LeftShift_Press ? current_Speed / runSpeed : (current_Speed / walkSpeed) * 0.5f ;
			thisGlobalUser.animator.SetFloat(thisGlobalUser.hashIDs.freeLocomotion_State_MovementSpeed_Float, animation_smoothedMoveSpeed, speedSmoothTime, Time.deltaTime);
		}
		#endregion



	}



}
