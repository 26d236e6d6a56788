using UnityEngine;

namespace IxvaVo
{
    /// <summary>
    /// Eases the camera pivot toward its target, reaching it after about smoothTime seconds
    /// </summary>
    public class Camera_Pivot_Lerp_Position
    {
        public Vector3 _Update_Lerper(Vector3 current, Vector3 target, float smoothTime)
        {
            float t = Time.deltaTime / smoothTime;
            return t >= 1 ? target : Vector3.Lerp(current, target, t);
        }
    }
}
