/*
 * Rocks an object about its local z axis while enabled, with two iTween rotations that start each
 * other through their completion callbacks. On enable it turns to minus RotationInDegrees and then
 * swings between plus and minus that angle at the given speed; on disable it stops the tweens and
 * zeroes the rotation.
 */
using UnityEngine;

public class CrownWiggleAnimScript : MonoBehaviour
{
    public float RotationInDegrees;
    public float speed;

    private void OnEnable() {
        Setup();
        RotateClockwise();
    }

    private void OnDisable() {
        iTween.Stop(gameObject);
        Reset();
    }
    private void Setup() {
        // The turn is relative to the current rotation, so it lands exactly on minus the angle
        // only from zero, which OnDisable restores before the next enable.
        transform.Rotate(new Vector3(0,0,-RotationInDegrees));
    }
    private void Reset() {
        transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    private void RotateClockwise() {
        iTween.RotateTo(gameObject, iTween.Hash(
            "rotation", new Vector3(0,0,RotationInDegrees),
            "isLocal", true,
            "speed", speed,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "RotateAntiClockwise",
            "oncompletetarget", gameObject
        ));
    }

    private void RotateAntiClockwise() {
        iTween.RotateTo(gameObject, iTween.Hash(
            "rotation", new Vector3(0,0,-RotationInDegrees),
            "isLocal", true,
            "speed", speed,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "RotateClockwise",
            "oncompletetarget", gameObject
        ));
    }

}
