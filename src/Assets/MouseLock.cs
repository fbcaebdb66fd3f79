/*
 * Turns this object's local rotation from touch drags on the left 85% of the screen while the
 * PlayerRotation pause flag is clear. Start stores the starting rotation and the touch rectangle.
 * Update adds each touch's deltaPosition times the sensitivity to rotationX and rotationY, clamps
 * both, and rebuilds the rotation as originalRotation times a yaw about up and a pitch about the
 * right axis. The axes field selects both axes, yaw only or pitch only.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseLock : MonoBehaviour
{
    public RotationAxes axes;
    public float sensitivityX;
    public float sensitivityY;
    public float minimumX;
    public float maximumX;
    public float minimumY;
    public float maximumY;
    public float rotationX;
    public float rotationY;
    public Quaternion originalRotation;
    public PlayerRotation SPlayerRotation;
    private Rect rectRotate;

    public MouseLock()
    {
        this.axes = RotationAxes.MouseXAndY;
        this.sensitivityX = 0.5f;
        this.sensitivityY = 0.5f;
        this.minimumX = -360f;
        this.maximumX = 360f;
        this.minimumY = -20f;
        this.maximumY = 20f;
    }

    public virtual void Update()
    {
		if(!SPlayerRotation.isPause)
		{
		if (Input.touchCount > 0)
        {
            // Every touch inside the rectangle adds its own delta, so two fingers dragging there
            // turn the view by both movements in the same frame.
            for (int j = 0; j < Input.touchCount; j++)
            {
                if (rectRotate.Contains(Input.GetTouch(j).position))
                {
                    if (this.axes == RotationAxes.MouseXAndY)
                    {
                        // With a sensitivity of 0.5, a 40-pixel drag to the right adds 20 degrees
                        // to rotationX. rotationX is then limited to -360..360 and rotationY to
                        // -20..20.
                        this.rotationX += Input.GetTouch(j).deltaPosition.x * this.sensitivityX;
                        this.rotationY += Input.GetTouch(j).deltaPosition.y *
                                          this.sensitivityY;

                        this.rotationX = this.ClampAngle(this.rotationX, this.minimumX,
                                             this.maximumX);
                        this.rotationY = this.ClampAngle(this.rotationY, this.minimumY,
                                             this.maximumY);

                        Quaternion xQuaternion = Quaternion.AngleAxis(this.rotationX,
                                                     Vector3.up);
                        // AngleAxis(a, -right) equals AngleAxis(-a, right), so this branch and the
                        // pitch-only branch below tilt the same way for the same rotationY.
                        Quaternion yQuaternion = Quaternion.AngleAxis(this.rotationY,
                                                     -Vector3.right);
                        this.transform.localRotation = this.originalRotation *
                                                                     xQuaternion * yQuaternion;
                    }
                    else if (this.axes == RotationAxes.MouseX)
                    {
                        this.rotationX += Input.GetTouch(j).deltaPosition.x * this.sensitivityX;
                        this.rotationX = this.ClampAngle(this.rotationX, this.minimumX,
                                             this.maximumX);

                        Quaternion xQuaternion = Quaternion.AngleAxis(this.rotationX,
                                                     Vector3.up);
                        this.transform.localRotation = this.originalRotation *
                                                                     xQuaternion;
                    }
                    else
                    {
                        this.rotationY += Input.GetTouch(j).deltaPosition.y *
                                          this.sensitivityY;
                        this.rotationY = this.ClampAngle(this.rotationY, this.minimumY,
                                             this.maximumY);

                        Quaternion yQuaternion = Quaternion.AngleAxis(-this.rotationY,
                                                     Vector3.right);
                        this.transform.localRotation = this.originalRotation *
                                                                     yQuaternion;
                    }
                }
            }
        }
		}
    }

    //freeze the rotation
    public virtual void Start()
    {
        // Freezing a body's rotation keeps physics from also turning it, so the orientation set in
        // Update is the only one applied.
        if (this.GetComponent<Rigidbody>())
            this.GetComponent<Rigidbody>().freezeRotation = true;
        this.originalRotation = this.transform.localRotation;
        // The rectangle covers the full height and 85% of the width: on a 1000-pixel-wide screen,
        // touches with x below 850 rotate the view. The screen size is read only once, here.
        rectRotate = new Rect(0, 0, Screen.width - Screen.width * 0.15f, Screen.height);
    }

    /// <summary>
    /// Wraps the angle by one 360 step when it lies outside -360..360, then clamps it to min..max.
    /// For example, 370 becomes 10, and with limits -20..20 a value of 35 becomes 20.
    /// </summary>
    public virtual float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }

    public virtual void Main()
    {
    }

}

/// <summary>
/// Selects which touch axes MouseLock applies: both, horizontal yaw only, or vertical pitch only.
/// </summary>
public enum RotationAxes { MouseXAndY, MouseX, MouseY }
