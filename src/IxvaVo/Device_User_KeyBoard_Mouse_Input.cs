using UnityEngine;
using MelvoLor.Utility;
using MelvoLor;


namespace IxvaVo
{
	[System.Serializable]
	public struct Device_User_KeyBoard_Mouse_Input 
	{
		#region INPUT STRUCTURES
		[ReadOnly_Utility] public DratelinNet_UDP_GlobalUserInput_Packet gamePlayInput;
		[ReadOnly_Utility] public DratelinNet_UDP_GlobalUserInput_Packet inputCache;
		#endregion
		#region REFERENCES
		//Part of a Struct class that is instanciating a Global User Instance
		//Passed up by Reference
		[ReadOnly_Utility] GlobalUser thisGlobalUser;
		#endregion

		#region DATA
		[ReadOnly_Utility] public Vector2 MouseInput;
		[ReadOnly_Utility] public Vector2 Mouse_Input_Sensitivity;
		[ReadOnly_Utility] public Vector2 Raw_Keyboard_HorizontalVertical_Input;
		public float KeyBoard_horizontal_input_mag;
		public float KeyBoard_vertical_input_mag;
		[ReadOnly_Utility] public bool LeftShift_Press;
		#endregion
		public InputController _InputController;
		#region FUNCTIONS
		public void Set_Default_Values (GlobalUser globalUser)
		{
			inputCache = new DratelinNet_UDP_GlobalUserInput_Packet ();
			Mouse_Input_Sensitivity = new Vector2 (1, 1);
			thisGlobalUser = globalUser;
			thisGlobalUser.device_User_KeyBoard_Mouse_Input = this;
			_InputController = new InputController ();
		}

		public void Update_Device_User_Input () 
		{
			//AXIS RAW IS FOR NON-SMOTHED OUT INPUT CONTROLS - THE AXIS CONTROLS THE SMOOTHING OUT OF THE INPUT CONTROLS
			//this is for our mother case, when a player , either on server or client is directly controllingf his or her player object

			KeyBoard_horizontal_input_mag = Input.GetAxis ("Horizontal");
			KeyBoard_vertical_input_mag = Input.GetAxis ("Vertical");
			Raw_Keyboard_HorizontalVertical_Input = new Vector2 (Input.GetAxisRaw ("Horizontal"), Input.GetAxisRaw ("Vertical"));
			float tMouseInputX = Input.GetAxisRaw ("Mouse X");
			float tMouseInputY = Input.GetAxisRaw ("Mouse Y");

			MouseInput = new Vector2 (Mathf.Round(tMouseInputX * 100) / 100, Mathf.Round(tMouseInputY * 100) / 100);
			_InputController.MouseInput = new Vector2(tMouseInputX, tMouseInputY);
			//RAW : on or off no smoothing going on
			LeftShift_Press = Input.GetKey (KeyCode.LeftShift);

			//reset these values each frame - pitch should consist of Mouse Y as well as being negative - like a plane - just puting these here
			inputCache.KB_HV[0] =  KeyBoard_horizontal_input_mag;
			inputCache.KB_HV[1] =  KeyBoard_vertical_input_mag;
			inputCache.Mouse[0] = Mathf.Round (tMouseInputX * 100) / 100;
			inputCache.Mouse[1] = Mathf.Round (tMouseInputY * 100) / 100;



			if (thisGlobalUser._Barbarian_Class != null) inputCache = thisGlobalUser._Barbarian_Class._Get_Current_Abilities_From_KeyBoard_InPut (inputCache); // THE USER CLASS CONTROLS THE EMITTER AT THIS POINT
			//Update local File group - delegates - for the User that owns this character controller
			thisGlobalUser.device_User_CharacterController_Free_Movement._Update_Free_Movement_ (new Vector2(inputCache.KB_HV[0], inputCache.KB_HV[1]).normalized); // THE entity CLASS CONTROLS THE EMITTER AT THIS POINT

			thisGlobalUser.device_User_CharacterController_Free_Movement._Animate ();//this wont work on a server side version of the player, unless we me run animatiosn there as well

			thisGlobalUser.deviceUser_Network_Packets_Emitter.Add_Current_Emittable_Transform_Position_Packet (thisGlobalUser.transform.position);// THE USER CLASS CONTROLS THE EMITTER AT THIS POINT

			thisGlobalUser._Network_Manager.Emit_Unreliably_UserInput (inputCache);// this sends the User KeyBoard-Mouse Inputs T Server asap
		}



		#endregion
	}
}
