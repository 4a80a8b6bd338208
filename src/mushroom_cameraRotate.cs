/*
 * Orbits a camera around a target and lets UI controls change its orbit speed, field of view and
 * height while they are held. Button handlers only set or clear flags, and Update applies each
 * active flag every frame, scaled by Time.deltaTime. Height changes call FixTilt so that pitch
 * follows height between minTilt and maxTilt.
 */
using UnityEngine;

[System.Serializable]
public class mushroom_cameraRotate : MonoBehaviour
{
	public Transform target;
	public float speed;
	public float speedChangeMod;
	public float maxSpeed;
	public float zoomSpeed;
	public float riseSpeed;
	public float tiltSpeed;
	/// <summary>
	/// The zoom names are inverted relative to field of view: maxZoom (25) is the narrowest allowed
	/// field of view and minZoom (70) the widest, and they are passed as the clamp's lower and
	/// upper bounds.
	/// </summary>
	public float maxZoom;
	public float minZoom;
	public float maxHeight;
	public float minHeight;
	public float maxTilt;
	public float minTilt;
	public bool increasingRight;
	public bool increasingLeft;
	public bool zoomingIn;
	public bool zoomingOut;
	public bool raising;
	public bool lowering;
	public bool tiltingUp;
	public bool tiltingDown;

	public mushroom_cameraRotate ()
	{
		this.speed = 10f;
		this.speedChangeMod = 20f;
		this.maxSpeed = 100f;
		this.zoomSpeed = 1f;
		this.riseSpeed = 1f;
		this.tiltSpeed = 1f;
		this.maxZoom = 25f;
		this.minZoom = 70f;
	}

	public virtual void Start ()
	{
		this.FixTilt ();
	}

	public virtual void Update ()
	{
		// Orbits around a point one unit above the target about the world up axis; the sign of
		// speed sets the direction, in degrees per second.
		transform.RotateAround (this.target.position + Vector3.up, Vector3.up, this.speed * Time.deltaTime);
		// Holding right pushes speed toward negative values and left toward positive, both clamped
		// to plus or minus maxSpeed, so releasing keeps the current spin rather than stopping it.
		if (increasingRight) this.speed = Mathf.Clamp (this.speed - Time.deltaTime * this.speedChangeMod, -this.maxSpeed, this.maxSpeed);
		if (increasingLeft) this.speed = Mathf.Clamp (this.speed + Time.deltaTime * this.speedChangeMod, -this.maxSpeed, this.maxSpeed);
		if (zoomingIn) GetComponent<Camera> ().fieldOfView = Mathf.Clamp (GetComponent<Camera> ().fieldOfView - this.zoomSpeed * Time.deltaTime, this.maxZoom, this.minZoom);
		if (zoomingOut) GetComponent<Camera> ().fieldOfView = Mathf.Clamp (GetComponent<Camera> ().fieldOfView + this.zoomSpeed * Time.deltaTime, this.maxZoom, this.minZoom);
		if (raising) {
			float newHeight = Mathf.Clamp (transform.position.y + this.riseSpeed * Time.deltaTime, this.minHeight, this.maxHeight);
			Vector3 newPosition = transform.position;
			newPosition.y = newHeight;
			transform.position = newPosition;
			// Tilt is recomputed after each height change so pitch stays tied to height.
			FixTilt ();
		}
		if (lowering) {
			float newHeight = Mathf.Clamp (transform.position.y - this.riseSpeed * Time.deltaTime, this.minHeight, this.maxHeight);
			Vector3 newPosition = transform.position;
			newPosition.y = newHeight;
			transform.position = newPosition;
			FixTilt ();
		}
	}

	public virtual void FixTilt ()
	{
		// Maps height to a 0..1 fraction between minHeight and maxHeight; with height 5 between 0
		// and 10, tilt lands halfway between minTilt and maxTilt. Equal min and max heights give
		// minTilt.
		float heightFraction = this.maxHeight == this.minHeight ? 0 : (transform.position.y - this.minHeight) / (this.maxHeight - this.minHeight);
		float tilt = this.minTilt + (this.maxTilt - this.minTilt) * heightFraction;
		Vector3 angles = transform.eulerAngles;
		angles.x = tilt;
		transform.eulerAngles = angles;
	}

	public virtual void IncreaseLeft ()
	{
		increasingLeft = true;
	}

	public virtual void IncreaseRight ()
	{
		increasingRight = true;
	}

	public virtual void ZoomIn ()
	{
		zoomingIn = true;
	}

	public virtual void ZoomOut ()
	{
		zoomingOut = true;
	}

	/// <summary>
	/// Clears both directions; StopMovement is what actually sets the orbit speed to zero.
	/// </summary>
	public virtual void StopIncreasing ()
	{
		increasingLeft = false;
		increasingRight = false;
	}

	public virtual void StopZooming ()
	{
		zoomingIn = false;
		zoomingOut = false;
	}

	public virtual void StopMovement ()
	{
		speed = 0;
	}

	public virtual void Raise ()
	{
		raising = true;
	}

	public virtual void Lower ()
	{
		lowering = true;
	}

	/// <summary>
	/// Clears both height flags; if Raise and Lower were both active, their per-frame moves would
	/// cancel out.
	/// </summary>
	public virtual void StopRise ()
	{
		raising = false;
		lowering = false;
	}

	public virtual void Main ()
	{
	}
}
