using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Animations;
using MelvoLor.Utility;
using MelvoLor;

namespace IxvaVo {
	[DisallowMultipleComponent]
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(CharacterController))]
	public class HeavyMovementManager: MonoBehaviour
	{
		protected CharacterController characterController;

		[SerializeField]protected float movementSpeed;
		[SerializeField]protected float jumpForce;
		[SerializeField] protected float mass = 1.0f;
		[SerializeField] protected float damping = 5.0f;
		readonly float gravity = Physics.gravity.y;
		protected float velocityY;
		protected Vector3 currentImpact;

		protected virtual void Awake()
		{
			characterController = GetComponentInParent<CharacterController>();
		}

		protected virtual void Update()
		{
			_Move();
		}

		protected virtual void _Move()
		{
			Vector3 inputDirection = Vector3.zero;

			inputDirection = transform.TransformDirection(inputDirection);

			//should we collect our horizontal/XY momentum vector, and our length mag or velocity, then use the vertical gravity pulling?
			Vector3 velocity = inputDirection * movementSpeed + Vector3.up * velocityY;

			//apply impact to velocity
			if(currentImpact.magnitude > 0.2f)
			{
				velocity += currentImpact;
			}

			characterController.Move(velocity * Time.deltaTime);

			currentImpact = Vector3.Lerp(currentImpact, Vector3.zero, damping * Time.deltaTime);
		}



		public void AddForce(Vector3 direction, float magnitude)
		{
			currentImpact += direction.normalized * magnitude / mass;
		}

		protected void ResetImpact()
		{
			currentImpact = Vector3.zero;
		}
	}

	public struct Device_User_CharacterController_Heavy_Movement 
	{
		[ReadOnly_Utility]public GlobalUser thisGlobalUser;
		[SerializeField]public Transform cameraT;
		public float turnSmoothTime;
		float turnSmoothVelocity;
		public float speedSmoothTime;
		float Movement_Speed;

		//States
		bool JogBack;
		bool JogForward;
		bool StrafeLeft;
		bool StrafeRight;
		bool inCombatMode;
		#region FUNCTIONS

		public void Set_Default_Values (GlobalUser globalUser)
		{
			thisGlobalUser = globalUser;

			JogBack = false;
			JogForward = false;
			StrafeLeft = false;
			StrafeRight = false;

			turnSmoothTime = 0.2f;
			speedSmoothTime =  0.1f;
		}


		public void Move () 
		{
			Movement_Speed = thisGlobalUser.device_User_KeyBoard_Mouse_Input.LeftShift_Press ? thisGlobalUser._Entity.IdentityData.Character.Body.MOVEMENT_STATS.run_Speed : thisGlobalUser._Entity.IdentityData.Character.Body.MOVEMENT_STATS.walk_Speed * new Vector2(thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.KB_HV[0], thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.KB_HV[1]).normalized.magnitude ;

			if (JogForward) 
			{
				thisGlobalUser.transform.Translate (thisGlobalUser.transform.forward * Movement_Speed * Time.deltaTime, Space.World); 
			}
			if (JogBack) 
			{
				thisGlobalUser.transform.Translate (-thisGlobalUser.transform.forward * Movement_Speed * Time.deltaTime, Space.World); 
			} 
			if (StrafeRight) 
			{
				thisGlobalUser.transform.Translate (thisGlobalUser.transform.right * Movement_Speed * Time.deltaTime, Space.World); 
			}
			if (StrafeLeft) 
			{
				thisGlobalUser.transform.Translate (-thisGlobalUser.transform.right * Movement_Speed * Time.deltaTime, Space.World);
			}
			Animate();
		}

		public void Animate () 
		{
			if (thisGlobalUser._NetworkCamera == null) 
			{
				return;
			}
			if (cameraT == null) 
			{
				cameraT = thisGlobalUser._NetworkCamera.transform;
			}

			Vector2 input = thisGlobalUser.device_User_KeyBoard_Mouse_Input.Raw_Keyboard_HorizontalVertical_Input;
			Vector2 inputDir = input.normalized;


			//Keep in Combat Mode
			thisGlobalUser.animator.SetBool (thisGlobalUser.hashIDs.isInCombat_Boolean, true);




			//Forward and Reverse Movement
			if (Input.GetKey (KeyCode.W) && !JogBack && inputDir != Vector2.zero) 
			{

				float targetRotation = Mathf.Atan2(inputDir.x, inputDir.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y; //extracting the horiz and vert parts of the input into an angle - and adding the camera pitch rotation to it
				thisGlobalUser.transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(thisGlobalUser.transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);

				JogForward = true;

			} 
			else 
			{
				JogForward = false;
			}

			if (Input.GetKey (KeyCode.S) && !JogForward) 
			{
				//Determine Heading Smoothing for strafeing
				if (inputDir != Vector2.zero) 
				{
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y; //extracting the horiz and vert parts of the input into an angle - and adding the camera pitch rotation to it
					thisGlobalUser.transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(thisGlobalUser.transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
				}
				JogBack = true;
			} 
			else 
			{
				JogBack = false;
			}

			if(JogForward || JogBack)
			{
				thisGlobalUser.animator.SetFloat("Vertical", input.y);
			}
			else if( !JogForward || !JogBack)
			{
				thisGlobalUser.animator.SetFloat("Vertical", 0);
			}

			//Left and Right Strafing
			if (Input.GetKey (KeyCode.A) && !StrafeRight && !JogForward && !JogBack) 
			{
				//determine heading smoothing for strafing
				if (inputDir != Vector2.zero) 
				{
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y; //extracting the horiz and vert parts of the input into an angle - and adding the camera pitch rotation to it
					thisGlobalUser.transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(thisGlobalUser.transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
				}
				StrafeLeft = true;

			} 
			else 
			{
				StrafeLeft = false;
			}



			if (Input.GetKey (KeyCode.D) && !StrafeLeft && !JogForward && !JogBack) 
			{
				//Determine Heading Smoothing for strafeing
				if (inputDir != Vector2.zero) 
				{
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y; //extracting the horiz and vert parts of the input into an angle - and adding the camera pitch rotation to it
					thisGlobalUser.transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(thisGlobalUser.transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
				}
				StrafeRight = true;
			} 
			else 
			{
				StrafeRight = false;
			}

			if(StrafeLeft || StrafeRight)
			{
				thisGlobalUser.animator.SetFloat("Horizontal", input.x);
			}
			else if( !StrafeLeft || !StrafeRight)
			{
				thisGlobalUser.animator.SetFloat("Horizontal", 0);
			}

			//Enable shield if you are In Combat and Right Click
			if (Input.GetMouseButtonDown (1) && thisGlobalUser._Entity.IdentityData.User_Status.Combat_Status.is_InCombat) 
			{
				inCombatMode = true;
				thisGlobalUser._Entity.IdentityData.User_Status.Combat_Status.is_blocking = true;
				thisGlobalUser.animator.SetBool("isShieldUp", true);
				thisGlobalUser.animator.SetBool("isInCombat", true);
			} 
			//Unblock when Right Click is Released
			else if (Input.GetMouseButtonUp (1) || !thisGlobalUser._Entity.IdentityData.User_Status.Combat_Status.is_InCombat) 
			{
				inCombatMode = false;
				thisGlobalUser._Entity.IdentityData.User_Status.Combat_Status.is_blocking = false;
				thisGlobalUser.animator.SetBool("isShieldUp", false);
			}

		}

		#endregion


	}
	[DisallowMultipleComponent]
	public class HeavyMovementAnimations : HeavyMovementManager
	{
		Animator animator;
		[SerializeField]
		Transform cameraT;
		public float turnSmoothTime = 0.2f;
		float turnSmoothVelocity;
		public float speedSmoothTime = 0.1f;

		//States
		bool JogBack;
		bool JogForward;
		bool JogLeft;
		bool JogRight;
		bool inCombatMode;

		protected override void Awake()
		{
			base.Awake();
			JogBack = false;
			JogForward = false;
			JogLeft = false;
			JogRight = false;
			inCombatMode = true;
		}

		void Start()
		{
			animator = GetComponent<Animator>();
			animator.SetBool ("isInCombat", true);
		}

		protected override void Update()
		{
			base.Update();

			Vector2 input = new Vector2 (Input.GetAxisRaw ("Horizontal"), Input.GetAxisRaw ("Vertical"));
			Vector2 inputDir = input.normalized;

			//Forward and Reverse Movement
			if (Input.GetKey (KeyCode.S) && !JogForward) 
			{
				//Determine Heading Smoothing for strafeing
				if (inputDir != Vector2.zero) 
				{
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
					transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
				}
				JogBack = true;
			} 
			else 
			{
				JogBack = false;
			}

			if (Input.GetKey (KeyCode.W) && !JogBack && inputDir != Vector2.zero) 
			{

				float targetRotation = Mathf.Atan2(inputDir.x, inputDir.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y; //extracting the horiz and vert parts of the input into an angle - and adding the camera pitch rotation to it
				transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);

				JogForward = true;

			} 
			else 
			{
				JogForward = false;
			}



			if(JogForward || JogBack)
			{
				animator.SetFloat("Vertical", input.y);
			}
			else if( !JogForward || !JogBack)
			{
				animator.SetFloat("Vertical", 0);
			}




			//Left and Right Strafing
			if (Input.GetKey (KeyCode.A) && !JogRight && !JogForward && !JogBack) 
			{
				//determine heading smoothing for strafing
				if (inputDir != Vector2.zero) 
				{
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y; //extracting the horiz and vert parts of the input into an angle - and adding the camera pitch rotation to it
					transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
				}
				JogLeft = true;

			} 
			else 
			{
				JogLeft = false;
			}



			if (Input.GetKey (KeyCode.D) && !JogLeft && !JogForward && !JogBack) 
			{
				//Determine Heading Smoothing for strafeing
				if (inputDir != Vector2.zero) 
				{
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y; //extracting the horiz and vert parts of the input into an angle - and adding the camera pitch rotation to it
					transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
				}
				JogRight = true;
			} 
			else 
			{
				JogRight = false;
			}

			if(JogLeft || JogRight)
			{
				animator.SetFloat("Horizontal", input.x);
			}
			else if( !JogLeft || !JogRight)
			{
				animator.SetFloat("Horizontal", 0);
			}



			//Enable shield if you are In Combat and Right Click
			if (Input.GetMouseButtonDown (1) && inCombatMode) 
			{
				animator.SetBool("isShieldUp", true);
			} 
			//Unblock when Right Click is Released
			else if (Input.GetMouseButtonUp (1)|| !inCombatMode) 
			{
				animator.SetBool("isShieldUp", false);
			}

		}


	}
}
