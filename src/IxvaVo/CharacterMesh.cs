/*
 * Enlarges the left toe bone of a user's humanoid rig to a fixed scale of 5 by 4 by 4.
 */
using UnityEngine;

namespace IxvaVo
{
    [RequireComponent(typeof(Animator))]
    [DisallowMultipleComponent]
    public class CharacterMesh : MonoBehaviour
    {
        public HumanoidModel humanoidModel;
      
        public GameObject AstralForm;
        GameObject b;

        // Start is called before the first frame update
        void Start()
        {
     
        }

        public void Find_Avatar_Anatomy_Property_Transform(GlobalUser globalUser)
        { 
            // GetBoneTransform returns null when the rig is not humanoid or the bone is unmapped,
            // and the next line would then throw.
            Transform trans = globalUser.animator.GetBoneTransform(HumanBodyBones.LeftToes);
            trans.localScale =new Vector3(5,4,4);


        }
    }
}
