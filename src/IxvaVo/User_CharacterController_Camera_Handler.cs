using UnityEngine;
using MelvoLor.Utility;
using MelvoLor;
namespace IxvaVo
{
	public class User_CharacterController_Camera_Handler : MonoBehaviour 
	{
		#region REFERENCES 
		//Part of a Struct class that is instanciating a Global User Instance
		//Passed up by Reference
		public GlobalUser thisGlobalUser;
		#endregion

		/// <summary>
		/// unity listener under Unity logic.
		/// </summary>
		void Start ()
		{
			//currently inside the initializing instance
			if (LoginClient._Script != null && GetComponent<Camera> () != null) 
			{
				GetComponent<Camera> ().enabled = false;
			}
		}
	}



}
