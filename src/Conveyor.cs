/*
 * Waits until the truck's two checkpoints stay within 0.8 units of the conveyor's checkpoints for
 * delayTarget consecutive physics steps. It then pushes the cargo boxes along this object's
 * forward axis, blocks the truck and switches the camera. Each ConveyorCheckpoint trigger hit by a
 * box calls CargoDetect. When the hits reach count, the HUD appears and the truck is unlocked.
 * ResetCargo puts the three boxes back on the truck at fixed poses.
 */
using UnityEngine;

public class Conveyor : MonoBehaviour {

	public GameObject truckFrontCheckPoint;
	public GameObject truckBackCheckPoint;
	public GameObject frontCheckPoint;
	public GameObject backCheckPoint;
	
	/// <summary>
	/// Consecutive aligned physics steps, reset to 0 on any misaligned step.
	/// </summary>
	private int delay;
	/// <summary>
	/// 0 until the conveyor fires, then 200; it stays 200 because FixedUpdate returns early
	/// afterward.
	/// </summary>
	private float speed;	
	
	#region unity_api
	
	public bool test;
	/// <summary>
	/// Once true, FixedUpdate does nothing, so the conveyor fires at most once; if true at start,
	/// cargo begins on the truck.
	/// </summary>
	public bool isActive;
	#endregion
    public Car truck;

    public GameObject truckTop;
	public GameObject cargoPrefab;

	/// <summary>
	/// count must stay at or below 5 to fit, and ResetCargo only repositions slots 0 to 2.
	/// </summary>
	private GameObject[] cargoObjects = new GameObject[5];

	public int delayTarget = 20;
	private int count = 3;
	
	private HUD_Dump hud;
	
	/// <summary>
	/// Last started Conveyor, used by the static Reset.
	/// </summary>
	private static Conveyor INSTANCE;

    /// <summary>
    /// Compared for equality, so the completion block runs when the count first reaches count.
    /// </summary>
    private int detectCount;

	// Use this for initialization
	void Start () 
	{
		INSTANCE = this;
		
		// Requires a HUD_Dump on the same object.
		hud = this.gameObject.GetComponent<HUD_Dump>();
		hud.visible = false;

        truckTop = GameObject.Find("Truck/Truck/truck_top");

		
		// Must run before ResetCargo, which reads cargoObjects.
		CreateCargo();
		
		if (isActive == true)
		{
			ResetCargo();
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	private void CreateCargo () 
	{
        GameObject cargoClone;
        for (int i = 0; i < count; i++)
        {

            cargoClone = Instantiate(cargoPrefab) as GameObject;
			// OnCollisionStay and ConveyorCheckpoint both match this exact name.
			cargoClone.name = "Cargo";
            cargoClone.transform.parent = this.gameObject.transform.parent;
            // Placed in the parent's local space 2 units apart on x, e.g. i = 2 gives (4, 3.25,
            // 0); unparenting afterward keeps the world position.
            cargoClone.transform.localPosition = new Vector3((i * 2), 3.25f, 0);
            cargoClone.transform.parent = null;
            cargoClone.AddComponent<FarmBox>();
            cargoObjects[i] = cargoClone;
        }
		
		
	}
	
	void FixedUpdate()
	{
		if (isActive)
		{
			return;
		}
		
		if (!truckFrontCheckPoint || !truckBackCheckPoint || !frontCheckPoint || !backCheckPoint)
		{
			return;
		}
		
		float front_dist = Vector3.Distance(truckFrontCheckPoint.transform.position, frontCheckPoint.transform.position);
		float back_dist = Vector3.Distance(truckBackCheckPoint.transform.position, backCheckPoint.transform.position);
		
		test = false;
		speed = 0;
		if (front_dist < 0.8f && back_dist < 0.8f) 
		{
			this.delay++;
			
			// With delayTarget 20, the truck must stay aligned for 20 consecutive steps.
			if (this.delay < delayTarget)
			{
				return;
			}
			
			test = true;
			speed = 200f;
			RunCargo();
			isActive = true;

            truck.BlockCar();
			LevelCore.ActiveConveyorCamera();
		}
		else 
		{
			this.delay = 0;
		}
        
	}

    private void OnCollisionStay(Collision collision)
    {
		if (collision.gameObject.name != "Cargo")
		{
			return;
		}

        // In physics callbacks deltaTime is the fixed step, e.g. 200 × 0.02 gives a velocity of 4;
        // before firing, speed is 0 and boxes are held still.
        float tha_speed = speed * Time.deltaTime;
		Rigidbody cargoBody = collision.gameObject.rigidbody;
		cargoBody.velocity = tha_speed * this.gameObject.transform.forward;
    }

	private void RunCargo()
	{
        GameObject cargoClone;
        for (int i = 0; i < count; i++)
		{
            cargoClone = cargoObjects[i];

			float tha_speed = speed * Time.deltaTime;
			Rigidbody cargoBody = cargoClone.rigidbody;
			
			cargoBody.velocity = tha_speed * this.gameObject.transform.forward;
		}
	}
	
	public void CargoDetect()
	{
		this.detectCount++;
		if (this.detectCount == this.count)
		{
			hud.visible = true;
			truck.UnlockCar();
			
			LevelCore.ActiveTruckCamera();
		}
	}

    public static void Reset()
    {
		if (INSTANCE)
		{
			// Resets only after the conveyor has fired.
			if (!INSTANCE.isActive)
			{
				return;
			}
			INSTANCE.ResetCargo();
		}
    }


    public void ResetCargo()
    {
		GameObject cargoClone = cargoObjects[0];
		
		cargoClone.rigidbody.velocity = Vector3.zero;
		cargoClone.rigidbody.angularVelocity = Vector3.zero;
		
		
		
        // Parenting to the truck top's parent makes the pose relative to the truck; detaching
        // keeps that world pose.
        cargoClone.transform.parent = this.truckTop.transform.parent;
        cargoClone.transform.localPosition = new Vector3(-0.283478f, 0.4395876f, -0.01264419f);
		cargoClone.transform.localEulerAngles = new Vector3(318.8863f, 147.5097f, 322.003f);

        cargoClone.transform.parent = null;


        cargoClone = cargoObjects[1];
		
		cargoClone.rigidbody.velocity = Vector3.zero;
		cargoClone.rigidbody.angularVelocity = Vector3.zero;
		
		
        cargoClone.transform.parent = this.truckTop.transform.parent;
        cargoClone.transform.localPosition = new Vector3(0.2126064f, 0.3193999f, -0.02504677f);
		cargoClone.transform.localEulerAngles = new Vector3(349.958f, 166.2262f, 116.7246f);

        cargoClone.transform.parent = null;


        cargoClone = cargoObjects[2];
		
		cargoClone.rigidbody.velocity = Vector3.zero;
		cargoClone.rigidbody.angularVelocity = Vector3.zero;
		
		
        cargoClone.transform.parent = this.truckTop.transform.parent;
        cargoClone.transform.localPosition = new Vector3(0.08277943f, 0.42336673f, -0.4989455f);
		cargoClone.transform.localEulerAngles = new Vector3(283.9005f, 142.9592f, 173.0439f);

        cargoClone.transform.parent = null;
    }
}
