/*
 * Each Left Shift press starts a coroutine that waits dashDuration seconds and then ends; several
 * presses run as separate, overlapping coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dash : MonoBehaviour
{
    [SerializeField] private float dashForce;
    [SerializeField] private float dashDuration;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            StartCoroutine(Cast());
        }
    }

    private IEnumerator Cast()
    {
        yield return new WaitForSeconds(dashDuration);
    }
}
