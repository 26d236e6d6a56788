/*
 * Spins the object about its local Y axis at 90 degrees per second.
 */
using UnityEngine;

public class Drop_Rotation : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(new Vector3(0, 90, 0) * Time.deltaTime);
    }
}
