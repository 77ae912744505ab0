/*
 * Orbits this object around a target while Check is true; Start raises Check and stores the
 * instance in a static field, and ResetValue stops the orbit by clearing Check and disabling the
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateAround : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it holds the most recently started instance.
    /// </summary>
    public static RotateAround Ins_rotateCame;
    public Transform target;
    public bool Check;
    // Start is called before the first frame update
    void Start()
    {
        Check = true;
        Ins_rotateCame = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (Check == true)
        {
            // Turns 90 degrees per second, scaled by frame time, about a vertical axis through the
            // target's position.
            transform.RotateAround(target.position,new Vector3(0,0.01f,0), 90 * Time.deltaTime);
        }
    }
    public void ResetValue()
    {
        Check = false;
        this.enabled = false;
    }
    IEnumerator Sett()
    {
        yield return new WaitForSeconds(4f);
        Check = false;
        this.enabled = false;
    }
}
