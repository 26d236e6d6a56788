/*
 * A MonoBehaviour whose Start and Update hooks are empty, so it does nothing at runtime.
 */
using UnityEngine;

public class DeviceUser_Animation_Emitter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
