/*
 * Moves this object toward a target Transform along an animation curve. DelayUpdate counts down
 * _TimeBeforeUpdate once per loop pass and, at zero, copies pendingTransform into
 * targetedTranfrom. Run_Aync_Update calls Lerp, which eases toward that target and clears it on
 * arrival, so a fresh target comes about every 127 passes. Both loops run only while
 * RunAsynUpdates is true.
 */
using System.Threading.Tasks;
using UnityEngine;

public class LerpingExample : MonoBehaviour
{
    public AnimationCurve curve;
    [SerializeField]
    private bool RunAsynUpdates;

    public Transform targetedTranfrom;
    public Transform pendingTransform;

    // These are for transform
    [SerializeField]
    private Vector3 startPosition;
    [SerializeField]
    private float timeThatHavePassed;
    [SerializeField]
    private float desireDuration = 0.0011f;
    private float percentageComplete;

    [SerializeField]
    private AnimationCurve animationcurve;
    public float acceleration;
    /// <summary>
    /// Starts at 126 and is reset to it; a C# const may be used above its declaration.
    /// </summary>
    public int _TimeBeforeUpdate = desireDuration60FPS;

    const int desireDuration60FPS = 126;
    // Start is called before the first frame update
    void Start()
    {
        curve = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(.5f, .5f), new Keyframe(1, 1))
        {
            preWrapMode = WrapMode.Once,
            postWrapMode = WrapMode.Once
        };
        startPosition = this.transform.position;
        // Both tasks start without being awaited; if RunAsynUpdates is false here, they return at
        // once and nothing ever moves.
        DelayUpdate();
        Run_Aync_Update();
    }
    private void OnDestroy()
    {
        RunAsynUpdates = false;
    }
    private async Task DelayUpdate()
    {
        try
        {
            while (RunAsynUpdates)
            {
                if (_TimeBeforeUpdate > 0)
                {
                    _TimeBeforeUpdate--;
                }
                else
                {
                    // Copies pendingTransform's reference, so Lerp follows that object's live
                    // position.
                    targetedTranfrom = pendingTransform;
                    _TimeBeforeUpdate = desireDuration60FPS;
                }
                await Task.Delay(1);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    private async Task Run_Aync_Update()
    {
        // So it does not freeze
        try
        {
            while (RunAsynUpdates)
            {
                Lerp();
                await Task.Delay(1);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    /// <summary>
    /// desireDuration 0.0011 is shorter than a frame, so a single step already exceeds 1: a
    /// deltaTime of 0.016 gives 0.016 / 0.0011 ≈ 14.5.
    /// </summary>
    private void Lerp()
    {

        // Nothing to do
        if (targetedTranfrom == null)
            return;

        // We are not on final destination yet
        if (this.transform.position != targetedTranfrom.position)
        {
            // Timer
            timeThatHavePassed += Time.deltaTime;

            // Normalized helper to get a value between 0 and 1 every frame.
            percentageComplete = timeThatHavePassed / desireDuration;

            // Gets a weighed value from a range provided by the Animation Curve.
            var lerp = curve.Evaluate(percentageComplete);

            // Interpolated
            this.transform.position = Vector3.Lerp(startPosition, targetedTranfrom.position, lerp);
            // Logs the position after every interpolation step.
            print("Done Lerping" + transform.position);
        }
        else
        {
            timeThatHavePassed = 0;
            percentageComplete = 0;
            startPosition = this.transform.position;
            // Clearing the target stops Lerp until DelayUpdate next assigns pendingTransform.
            targetedTranfrom = null;
        }
    }
}
