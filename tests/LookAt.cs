/*
 * Checks the two look-at scripts by reading each transform's rotation after frames and measuring
 * how far its forward direction misses the target.
 */
using UnityEngine;
using Xunit;

public class LookAt : SceneTest
{
    /// <summary>How far, in cosine, the transform's forward (+z) is from pointing at the target.</summary>
    static float Miss(Transform t, Transform target)
    {
        Quaternion q = t.rotation;
        // Forward is q applied to (0, 0, 1), which is the third column of its rotation matrix. The
        // result is 1 minus the cosine of the angle to the target: 0 when aimed, 1 at a right
        // angle and 2 when facing away. Example: at identity with the target at (10, 0, 0),
        // forward is (0, 0, 1), the dot product is 0, and the miss is 1.
        Vector3 forward = new Vector3(2 * (q.x * q.z + q.w * q.y), 2 * (q.y * q.z - q.w * q.x), 1 - 2 * (q.x * q.x + q.y * q.y));
        Vector3 d = target.position - t.position;
        float length = System.MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        return 1 - (forward.x * d.x + forward.y * d.y + forward.z * d.z) / length;
    }

    [Fact]
    public void CameraTurnsTowardItsTargetGradually()
    {
        cameraLookAt camera = new GameObject("camera").AddComponent<cameraLookAt>();
        camera.target = new GameObject("target").transform;
        camera.target.position = new Vector3(10, 0, 0);
        camera.degreesPerSecond = 360;
        float before = Miss(camera.transform, camera.target);

        Engine.Frame(1f / 60);
        float after = Miss(camera.transform, camera.target);
        // One frame must cut the miss by at least 0.001 yet leave it above 0.01, so the turn is
        // gradual and not a snap.
        Assert.InRange(after, 0.01f, before - 0.001f);

        Engine.Run(10);
        Assert.InRange(Miss(camera.transform, camera.target), 0, 1e-4f);
    }

    [Fact]
    public void SearchlightFacesItsTargetEveryFrame()
    {
        lightLookAtPlayer light = new GameObject("searchLight").AddComponent<lightLookAtPlayer>();
        light.transform.position = new Vector3(0, 10, 0);
        light.target = new GameObject("player").transform;
        light.target.position = new Vector3(-5, 0, -3);

        Engine.Frame(1f / 60);
        // Starting from identity, one frame must aim the light at its target to within 1e-5.
        Assert.InRange(Miss(light.transform, light.target), -1e-5f, 1e-5f);
    }
}
