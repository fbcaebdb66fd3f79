/*
 * Orbits this camera around target in LateUpdate, after other objects have moved, unless the
 * static menu.isQuit flag is set. The yaw x changes by a fixed step each frame. The distance
 * follows the scroll wheel and a two-finger pinch and is clamped, and the camera is placed that
 * far behind target along the orbit rotation. Start takes the current angles and records an
 * accelerometer calibration that getAccelerometer uses.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu ("Camera-Control/Key Mouse Orbit")]
public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
    public float distanceMin;
    public float distanceMax;
    public float distanceInitial;
    public float scrollSpeed;
    public float xSpeed;
    public float ySpeed;
    public int yMinLimit;
    public int yMaxLimit;
    private float x;
    private float y;
    private float distanceCurrent;
    public float startTime ;
    public Vector2 startPos ;
    public bool left;
    public bool right;
    public bool upperLeft;
    public bool upperRight;
    public Matrix4x4 calibrationMatrix;
    public SmoothLookAt()
    {
        this.distanceMin = 10f;
        this.distanceMax = 15f;
        this.distanceInitial = 12.5f;
        this.scrollSpeed = 1f;
        this.xSpeed = 250f;
        this.ySpeed = 120f;
        this.yMinLimit =  -40;
        this.yMaxLimit = 80;
    }

    public virtual void Start()
    {
		calibrateAccelerometer ();
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        distanceCurrent = this.distanceInitial;
        if (this.GetComponent<Rigidbody>())
            this.GetComponent<Rigidbody>().freezeRotation = true;
    }

    public virtual void Update()
    {
    }

    public virtual void LateUpdate()
    {
		if(!menu.isQuit)
		if (target)
        {
			if(right == true)
			{	
                // These steps are per frame. At 60 frames per second, right turns +42 degrees per
                // second, left turns -42, and the idle drift is -18.
                x += 0.7f;
			}else if(left == true)
			{
                x -= 0.7f;
			}else
			{
                x -= 0.3f;
			}
			
	        distanceCurrent -= Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;
				
	        if(Input.touchCount > 1)
	        {
		        var finger1 = Input.GetTouch(0);
		        var finger2 = Input.GetTouch(1);
		        var distance = finger1.position - finger2.position;
		        // Rebuilds last frame's finger separation by subtracting each finger's
		        // deltaPosition. Spreading the fingers makes the difference positive and moves the
		        // camera closer by half the pixel change.
		        var prevDistance = finger1.position - finger1.deltaPosition - (finger2.position - finger2.deltaPosition);
    
		        distanceCurrent -= (distance.magnitude - prevDistance.magnitude) / 2;
	        }
	
	        distanceCurrent = Mathf.Clamp(distanceCurrent, distanceMin, distanceMax);
					
	        // y is only written in Start, so this clamp holds the starting pitch within -40..80
	        // degrees.
	        y = ClampAngle(y, yMinLimit, yMaxLimit);
	    
	        Quaternion rotation = Quaternion.Euler( y, x, 0.0f ); 

	        // Rotating (0, 0, -distance) by the orbit rotation places the camera behind target
	        // along its own view direction, so it faces target. With zero angles and a distance of
	        // 12.5, it sits 12.5 units down -Z from target.
	        var disVector = rotation * new Vector3(0.0f, 0.0f, -distanceCurrent);
	        var position = (disVector + target.position); 
	        transform.rotation = rotation;
	    
	        transform.position = position;
		}
    }
	
    static public float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
        {
            angle += 360f; 
        }
        if (angle > 360)
        {
            angle -= 360; 
        }
        return Mathf.Clamp(angle, min, max);
    }
	
	public virtual void calibrateAccelerometer() {
        Vector3 accelerationSnapshot = Input.acceleration;
        // The rotation maps the device's -Z onto the acceleration read at Start. Its inverse,
        // applied in getAccelerometer, gives later readings relative to that pose.
        Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);    
        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));    
        calibrationMatrix = matrix.inverse;
	}
	
 	public virtual Vector3 getAccelerometer(Vector3 accelerator) {
    	return calibrationMatrix.MultiplyVector(accelerator);
	}

    public virtual void Main()
    {
    }

}
