using UnityEngine;
using UnityEngine.UI;
using MelvoLor.Utility;
using MelvoLor;


namespace IxvaVo
{
	//Used as nested properties to my NetworkON script for handling camera object that the User instance is going to be associated and control
	public struct User_CharacterController_Locked_Orbit_Camera 
	{
		#region REFERENCES
		//Part of a Struct class that is instanciating a Global User Instance
		//Passed up by Reference
		[ReadOnly_Utility]public NetworkCamera thisNetworkCamera;
		#endregion
		[Range(0, .5f)][SerializeField] private float cameraDamping;

		[SerializeField] private Vector3 cameraOffset;
		[SerializeField] private Transform cameraLookTarget;
		#region FUNCTIONS
		/// <summary>
		/// Sets the default values.
		/// </summary>
		public void Set_Default_Values(NetworkCamera networkCamera)//We need to access the entity for our User Instance - then from there - we can access the camera we're driving
		{
			thisNetworkCamera = networkCamera;
			cameraLookTarget = thisNetworkCamera.thisGlobalUser.transform.Find("cameraLookTarget");
			Default_Camera_Setting();
		}
		public void _Update()
		{
			Vector3 targetPosition = cameraLookTarget.position + thisNetworkCamera.thisGlobalUser.transform.forward * cameraOffset.z + thisNetworkCamera.thisGlobalUser.transform.up * cameraOffset.y + thisNetworkCamera.thisGlobalUser.transform.right * cameraOffset.x;
			Quaternion targetRotation = Quaternion.LookRotation(cameraLookTarget.position - targetPosition, Vector3.up);
			//Dampen Movements from the look handling
			thisNetworkCamera.transform.position = Vector3.Lerp(thisNetworkCamera.transform.position, targetPosition, cameraDamping * Time.deltaTime);
			thisNetworkCamera.transform.rotation = Quaternion.Lerp(thisNetworkCamera.transform.rotation, targetRotation, cameraDamping * Time.deltaTime);
		}
		/// <summary>
		/// Defaults the camera setting.
		/// </summary>
		public void Default_Camera_Setting ()
		{
			if (cameraDamping == 0) 
			{
				cameraDamping = 0.5f;
			}
			if (cameraOffset.y == 0) 
			{
				cameraOffset.y = 0.1f;
			}

			if (cameraOffset.z == 0) 
			{
				cameraOffset.z = -0.4f;
			}
		}
		#endregion

	}

	[System.Serializable]
	public struct User_CharacterController_Camera_Pivot
	{
		#region REFERENCES
		//Part of a Struct class that is instanciating a Global User Instance
		//Passed up by Reference
		[ReadOnly_Utility]public NetworkCamera thisNetworkCamera;
		#endregion

		[ReadOnly_Utility]public float xInput;
		[ReadOnly_Utility]public float yInput;
		public Vector2 clamp_Pitch_Min_Max_Angle;
		[ReadOnly_Utility]public Vector3 cameraLook_targetPosition;
		[ReadOnly_Utility]public Camera_Pivot_Lerp_Position pivot_Lerp_Position;
		public Vector3 inputAdjustedAngle;

		#region FUNCTIONS
		/// <summary>
		/// Sets the default values.
		/// </summary>
		public void Set_Default_Values()
		{
			pivot_Lerp_Position = new Camera_Pivot_Lerp_Position ();
			clamp_Pitch_Min_Max_Angle = new Vector2(-80, 50f);
		}

		/// <summary>
		/// Updates the transform.
		/// </summary>
		public void _Update_Transform ()
		{
			//check if target is null - go straight to orbit
			if (thisNetworkCamera.newTarget == null) 
			{
				cameraLook_targetPosition = thisNetworkCamera.thisGlobalUser.transform.position + Vector3.up * 1f;
			}
			else// there is one set - so we get to that position, then we orbit
			{
				cameraLook_targetPosition = thisNetworkCamera.newTarget.transform.position + Vector3.up * 1f;
			}

			thisNetworkCamera.transform.position = pivot_Lerp_Position._Update_Lerper (thisNetworkCamera.transform.position, cameraLook_targetPosition, 0.01f);

			//only execute the mouse inputs once the camera has almost reached its target position
			if (thisNetworkCamera.transform.position == cameraLook_targetPosition) 
			{
				xInput += thisNetworkCamera.thisGlobalUser.device_User_KeyBoard_Mouse_Input.MouseInput.x * thisNetworkCamera.thisGlobalUser.device_User_KeyBoard_Mouse_Input.Mouse_Input_Sensitivity.x;
				yInput += thisNetworkCamera.thisGlobalUser.device_User_KeyBoard_Mouse_Input.MouseInput.y * thisNetworkCamera.thisGlobalUser.device_User_KeyBoard_Mouse_Input.Mouse_Input_Sensitivity.y;
			}
			yInput = Mathf.Clamp (yInput, clamp_Pitch_Min_Max_Angle.x, clamp_Pitch_Min_Max_Angle.y);
			inputAdjustedAngle = new Vector3 (-yInput, xInput);
		}
		#endregion

	}


	//Used as nested properties to my NetworkON script for handling camera object that the User instance is going to be associated and control
	[DisallowMultipleComponent]
	public class User_CharacterController_Camera_View_Collider : MonoBehaviour 
	{
		#region REFERENCES
		//Part of a Struct class that is instanciating a Global User Instance
		//Passed up by Reference
		[ReadOnly_Utility]public NetworkCamera thisNetworkCamera;
		#endregion
		[ReadOnly_Utility]public float minDistance = 1.0f;
		[ReadOnly_Utility]public float maxDistance = 4f;
		[ReadOnly_Utility]public float smooth = 10f;
		[ReadOnly_Utility]public float dis_ray = 0.5f;

		[ReadOnly_Utility]private Vector3 dollyDir;
		[ReadOnly_Utility]public Vector3 dollyDirAdjusted;
		[ReadOnly_Utility]public float distance;

		public Vector3 desiredCameraPos;

		#region FUNCTIONS

		public void Set_Default_Values (NetworkCamera networkCamera)
		{
			//Update the Camera View State that its currently running in
			thisNetworkCamera = networkCamera;

			dollyDir = this.transform.localPosition.normalized;
			distance = this.transform.localPosition.magnitude;
		}

		/// <summary>
		/// DELEGATE CALL
		/// </summary>
		public void _UpdateCheckCollision ()
		{
			desiredCameraPos = thisNetworkCamera.transform.TransformPoint (dollyDir * maxDistance);
			RaycastHit hit;
			if (Physics.SphereCast (this.transform.parent.position, .1f, -transform.parent.transform.forward *  1f, out hit, 2.5f))
			{
				
				//took out the player- because we cant have he and the camera be misunderstood to be the same entity tag (USER_1)
				if (hit.transform.tag == "floor" || hit.transform.tag == "wall") 
				{
					//testing to see if to small
					if (hit.distance - distance > 1f && hit.distance - distance < 1.5f) {
						return;
					}
					Debug.DrawLine (hit.point, this.transform.parent.position, Color.magenta);
					distance = Mathf.Clamp ((hit.distance * dis_ray), minDistance, maxDistance);
					this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, dollyDir * distance, Time.deltaTime * smooth);

				} 
				else
				{
					//done in this order, just because we want to fix the camera position first
					Debug.DrawLine (this.transform.position, this.transform.parent.position, Color.green);
					this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, dollyDir * distance, Time.deltaTime * smooth);
					distance = maxDistance;
				}
			} 
			else 
			{
				Debug.DrawLine (this.transform.position, this.transform.parent.position, Color.green);
				distance = maxDistance;
				this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, dollyDir * distance, Time.deltaTime * smooth);
			}

		}
		private void OnDrawGizmosSelected()
		{
			//we draw a small black sphere just above the root parent
			Gizmos.color = Color.black;
			Gizmos.DrawWireSphere (this.transform.parent.position + transform.parent.transform.up * 0.1f, .2f);
		}

		#endregion
	}
}
