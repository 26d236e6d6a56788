/*
 * Moves a networked entity's transform in two ways. Lerp eases this object from startPosition
 * toward targetedPosition over desireDuration seconds along curve, and Run_Aync_GlobalUser_Update
 * drives it. Run_Aync_DeviceUser_Update instead replays queued shadow packets from the network
 * manager while client_FPS reads zero, writing each input's pose onto the global user through
 * RunSequenceUpdate. Set_Default_Values must run first, since both loops read thisEntity and Lerp
 * evaluates curve.
 */
using IxvaVo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

// Networking Poller. Others will listen too.
[RequireComponent(typeof(Entity))]
[DisallowMultipleComponent]
public class DratelinNet_Listener_Transform_Component : MonoBehaviour
{
    // Our dependecies we need to find.
    private Entity thisEntity;

    // We need a fallback plan if isDeviceUser is true
    public AnimationCurve curve;

    // Async Runtime Stack State
    private bool RunAsynUpdates;

    // Our Targted Transform.position
    public Vector3 targetedPosition;

    // These are for transform
    [SerializeField]
    private Vector3 startPosition;
    [SerializeField]
    private float timeThatHavePassed;
    /// <summary>
    /// Seconds one interpolation should take; percentageComplete reaches 1 after this much
    /// accumulated deltaTime.
    /// </summary>
    [SerializeField]
    private float desireDuration = 0.1f;
    private float percentageComplete;

    // When DeviceUser is interpolating transform
    public float acceleration;
    // Holds the count to when to start updating the transform
    public int _TimeBeforeUpdate = 1;

    // Shadow player testing
    public float ShadowPlayer_Has_Input;

    // Acts as a Constructor to this class.
    public void Set_Default_Values(Entity entity)
    {
        thisEntity = entity;
        // This is the first interpolation origin; Lerp replaces it only once the target has been
        // reached.
        startPosition = this.transform.position;
        // Location detected will then be used if the server stop sending new transforms.
        // Will deactivated once the new packet data has arrived
        curve = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1))
        {
            preWrapMode = WrapMode.Once,
            postWrapMode = WrapMode.ClampForever
        };

        RunAsynUpdates = true;
        Run_Aync_GlobalUser_Update();
        Run_Aync_DeviceUser_Update();
    }
    /// <summary>
    /// While the server is silent (client_FPS is 0) and the head shadow packet has inputs, this
    /// replays four inputs, each applied twice 60 ms apart, then drops the packet, so one packet
    /// takes about 480 ms. The packet must hold at least four inputs. Any exception is logged, and
    /// because the catch sits outside the loop, replay then stops for good.
    /// </summary>
    private async Task Run_Aync_DeviceUser_Update()
    {
        // So it does not freeze
        try
        {
            await Task.Yield();
            // Entity is a component, so Unity's null check also ends the loop once the entity is
            // destroyed.
            while (thisEntity != null)
            {
                // Dequeing the arrays.
                if (thisEntity.thisGlobalUser._Network_Manager.DeviceUser_Shadow_Plays != null)
                {
                    // When no response from the server send the old data.
                    if (thisEntity.thisGlobalUser._Network_Manager.client_FPS == 0 && thisEntity.thisGlobalUser._Network_Manager.DeviceUser_Shadow_Plays.Count > 0)
                    {
                        // Will run the sequences
                        if (thisEntity.thisGlobalUser._Network_Manager.DeviceUser_Shadow_Plays.Peek().inputs.Count > 0)
                        {
                            await Task.Delay(60);
                            RunSequenceUpdate();
                            await Task.Delay(60);
                            RunSequenceUpdate();
                            // The input is removed only after its second apply, so both calls
                            // above wrote the same pose.
                            thisEntity.thisGlobalUser._Network_Manager.DeviceUser_Shadow_Plays.Peek().inputs.Dequeue();

                            await Task.Delay(60);
                            RunSequenceUpdate();
                            await Task.Delay(60);
                            RunSequenceUpdate();
                            thisEntity.thisGlobalUser._Network_Manager.DeviceUser_Shadow_Plays.Peek().inputs.Dequeue();

                            await Task.Delay(60);
                            RunSequenceUpdate();
                            await Task.Delay(60);
                            RunSequenceUpdate();
                            thisEntity.thisGlobalUser._Network_Manager.DeviceUser_Shadow_Plays.Peek().inputs.Dequeue();


                            await Task.Delay(60);
                            RunSequenceUpdate();
                            await Task.Delay(60);
                            RunSequenceUpdate();
                            thisEntity.thisGlobalUser._Network_Manager.DeviceUser_Shadow_Plays.Peek().inputs.Dequeue();

                            // Removed the packet out of the queue
                            thisEntity.thisGlobalUser._Network_Manager.DeviceUser_Shadow_Plays.Dequeue();
                        }
                    }
                }

                // A short pause between checks keeps the polling loop from blocking while the
                // queue is idle.
                await Task.Delay(1);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    /// <summary>
    /// Writes the head input of the head packet to the global user's transform, not this object's:
    /// position, then the animation call, then Euler rotation. It only peeks, and the caller does
    /// the dequeuing.
    /// </summary>
    private void RunSequenceUpdate()
    {
        DratelinNet_UDP_GlobalUserInput_Packet packet = thisEntity.thisGlobalUser._Network_Manager.DeviceUser_Shadow_Plays.Peek().inputs.Peek();
        Vector3 posData = new Vector3(packet.pos[0], packet.pos[1], packet.pos[2]);
        Vector3 rotData = new Vector3(packet.rot[0], packet.rot[1], packet.rot[2]);
        thisEntity.thisGlobalUser.transform.position = posData;
        thisEntity.thisGlobalUser.device_User_CharacterController_Free_Movement._Animate();
        thisEntity.thisGlobalUser.transform.eulerAngles = rotData;
    }

    /// <summary>
    /// Calls Lerp about every millisecond until thisEntity is null or an exception occurs.
    /// </summary>
    private async Task Run_Aync_GlobalUser_Update()
    {
        // So it does not freeze
        try
        {
            while (thisEntity != null)
            {
                Lerp();
                await Task.Delay(1);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    /// <summary>
    /// A zero targetedPosition means there is no target. Each call adds deltaTime and places the
    /// object at curve(timer / desireDuration) between start and target. Example: with a duration
    /// of 0.1 and a deltaTime of 0.02 the ratio is 0.2, so the object is 20% of the way there.
    /// After five steps the ratio is 1, and ClampForever holds the curve at 1 beyond that.
    /// </summary>
    private void Lerp()
    {

        // Nothing to do
        if (targetedPosition == Vector3.zero)
        {
            return;
        }

        // We are not on final destination yet
        if (this.transform.position != targetedPosition)
        {
            // Timer
            timeThatHavePassed += Time.deltaTime;

            // Normalized helper to get a value between 0 and 1 every frame.
            percentageComplete = timeThatHavePassed / desireDuration;

            // Gets a weighed value from a range provided by the Animation Curve.
            var lerp = curve.Evaluate(percentageComplete);

            // Interpolated
            this.transform.position = Vector3.Lerp(startPosition, targetedPosition, lerp);

        }
        else
        {
            // On arrival the timer resets and this position becomes the origin for the next
            // target.
            timeThatHavePassed = 0;
            percentageComplete = 0;
            startPosition = this.transform.position;
        }
    }
}
