/*
 * Its Start and Update hooks are empty, so attaching it adds no behaviour.
 */
using UnityEngine;

public class Net_Animation_Listener : MonoBehaviour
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
