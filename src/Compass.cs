/*
 * Picks the current level's waypoint circuit, or in time-trial mode gathers waypoints from many
 * maps, and places the parent car at the first waypoint. It then reveals one checkpoint at a time
 * while this object turns toward the current target. Start builds activeWaypoint once, and
 * SetNextWeyPoint advances activeWeypointId and spawns a prefab at the new target. Normal and
 * finish checkpoints get a Waypoint component holding a reference to this Compass. Once the index
 * passes the last waypoint, LevelCore.ShowEndLevel runs instead of spawning anything.
 */
using UnityEngine;

public class Compass : MonoBehaviour
{
    public Camera cam;
	public Transform[] activeWaypoint;
	
	public GameObject[] waypointArray;
	public GameObject waypoints;
	
	public GameObject checkpoint_prefab;
	public GameObject meta_prefab;
	public GameObject dust_storm_prefab;
	public GameObject super_checkpoint_prefab;
	
	/// <summary>
	/// Circuit found under the selected level object; only read in Start.
	/// </summary>
	private WaypointCircuit circuit;
	
	public bool diamonds;
	public GameObject diamond_prefab;
	
	/// <summary>
	/// Describes the checkpoint spawned on the previous advance, so on the next advance it refers
	/// to the checkpoint just reached.
	/// </summary>
	private bool activeWaypointIsSuper;
	/// <summary>
	/// Starts at 0, the start position, so the first SetNextWeyPoint call during start-up targets
	/// index 1.
	/// </summary>
	private int activeWeypointId;

    public Transform[] medicalSuperPointPosition;
    /// <summary>
    /// Indexed by level (a level of -1 uses slot 0); each entry is the waypoint index that becomes
    /// a super checkpoint in medical mode.
    /// </summary>
    public int[] medicalSuperPointId;
    public Transform[] medicalTentPosition;
    public Transform [] medicopterPosition;

	public Transform[] allFreeWaypoint;



    /// <summary>
    /// Reverses the circuit so the course is driven from its last waypoint back to its first.
    /// </summary>
    public bool inverted = true;
	// Use this for initialization
	void Start ()
	{

        if (GameSettings.TIME_TRIAL)
        {
            InitFree();
            return;
        }

        // A level of -1 falls back to the first map; any other level number indexes waypointArray
        // directly.
        if (Settings.GetActiveLevel() == -1)
        {
			waypoints = waypointArray[0];
		} else {
			waypoints = waypointArray[Settings.GetActiveLevel()];
		}

		// Activated first, because GetComponentInChildren skips inactive objects by default.
		waypoints.SetActive(true);
		
		circuit = waypoints.GetComponentInChildren<WaypointCircuit>();
		activeWaypoint = circuit.Waypoints;

        //Invertar checkpoints?

        if (inverted)
        {
            // Copies in reverse order, e.g. length 4 gives [w3, w2, w1, w0].
            int len = activeWaypoint.Length;
            Transform[] ret = new Transform[len];
            for (int i = 0; i < len; i++)
            {
                ret[i] = activeWaypoint[len - 1 - i];
            }
            activeWaypoint = ret;
        }


        // Para todos los waypoints, añadirle el Y de la posición real del terreno.
        int l = activeWaypoint.Length;
        for (int i = 0; i < l;i++)
        {
            // Moves the scene waypoints themselves onto the terrain surface, keeping x and z.
            activeWaypoint[i].transform.position = new Vector3(activeWaypoint[i].transform.position.x, Terrain.activeTerrain.SampleHeight(activeWaypoint[i].transform.position), activeWaypoint[i].transform.position.z);
        }

        // SetStartPosition reads index 1, so a circuit needs at least two waypoints.
        SetStartPosition();

        HideCheckpoints();
		SetNextWeyPoint();
		AddDustStorm();

        if (GameSettings.MEDICAL_CAR == true)
        {
            AddMedicalTent();
            AddMedicopter();
        }
    }
	
	private void SetStartPosition ()
	{
		// The car is this object's parent.
		Transform car = this.gameObject.transform.parent.gameObject.transform;
        car.position = activeWaypoint[0].gameObject.transform.position;
        // Faces the car toward the first checkpoint, using the camera's up vector.
        car.LookAt(activeWaypoint[1], cam.transform.up);
	}
	
	private void HideCheckpoints() 
	{
		// Starts at 1, so only the start waypoint keeps its renderer; the others are shown through
		// spawned prefabs instead.
		for (int i = 1; i < activeWaypoint.Length; i++) 
		{

            Renderer renderer = activeWaypoint[i].gameObject.GetComponent<Renderer>();

            if (renderer)
            {
                renderer.enabled = false;
            }			
		}
	}

    
    	
	// Update is called once per frame
	void Update ()
	{
		// After the finish, the index is past the end, so turning stops.
		if (activeWeypointId >= activeWaypoint.Length)
        {
			return;
		}
        this.gameObject.transform.LookAt(activeWaypoint[activeWeypointId], cam.transform.up);
	}
	
	public void SetNextWeyPoint()
	{

        //Sumar 30 segundos
        if (GameSettings.TIME_TRIAL)
        {
            // Also runs on the first call made by InitFree.
            LevelClock.AddExtraTime(30);
        }


        activeWeypointId++;
		// E.g. with 5 waypoints, ids 1 to 4 spawn checkpoints, and the call that makes it 5 ends
		// the level.
		if (activeWeypointId > activeWaypoint.Length - 1)
        {
			LevelCore.ShowEndLevel();
            
			return;
		}
		
        // Id 1 is only reached by the start-up call, so no star sound plays then.
        if (activeWeypointId > 1)
        {
            if (GameSettings.getGameName() == "4x4Taxi" && activeWaypointIsSuper)
            {
                //No suena nada para los checkpoints super
            }
            else { 
				SoundClass.PlayStar(0);
			}
		}
		
		GameObject next_point;
		// The last index always gets the finish prefab with a Waypoint attached.
		if (activeWeypointId == activeWaypoint.Length - 1)
        {
			next_point = Instantiate(meta_prefab, activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation) as GameObject;
			Waypoint waypoint = next_point.AddComponent<Waypoint>();
            waypoint.compass = this;
			
			CreateDiamond();			
		} 
		else 
		{
            //"tiempo"
            if (GameSettings.TIME_TRIAL)
            {
                // Odd ids get a super checkpoint with no Waypoint added, facing back toward the
                // previous waypoint; even ids reuse the finish prefab.
                if (activeWeypointId % 2 == 1)
                {
                    next_point = Instantiate(super_checkpoint_prefab, activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation) as GameObject;
                    next_point.SetActive(true);
                    next_point.gameObject.transform.LookAt(activeWaypoint[activeWeypointId - 1], cam.transform.up);
                }
                else{
                    next_point = Instantiate(meta_prefab, activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation) as GameObject;
			        Waypoint waypoint = next_point.AddComponent<Waypoint>();
                    waypoint.compass = this;
                }
            }

            //Si son medic cars
            else if (GameSettings.MEDICAL_CAR)
            {

                // Clamps a level of -1 to 0 before indexing medicalSuperPointId.
                int l = Settings.GetActiveLevel();
                if (l < 0)
                {
                    l = 0;
                }


                if ( medicalSuperPointId[l] == activeWeypointId)
                {
                    next_point = Instantiate(super_checkpoint_prefab, activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation) as GameObject;
                    next_point.SetActive(true);
                    next_point.gameObject.transform.LookAt(activeWaypoint[activeWeypointId-1], cam.transform.up);
                    activeWaypointIsSuper = true;

                }
                else
                {
                    next_point = Instantiate(checkpoint_prefab, activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation) as GameObject;
                    Waypoint waypoint = next_point.AddComponent<Waypoint>();
                    waypoint.compass = this;
                    activeWaypointIsSuper = false;

                }
            }

		    else {
			    next_point = Instantiate(checkpoint_prefab, activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation) as GameObject;
			    Waypoint waypoint = next_point.AddComponent<Waypoint>();
			    waypoint.compass = this;
                activeWaypointIsSuper = false;

            }

			CreateDiamond();
		}
	}
	
	private void CreateDiamond()
	{
		if (!diamonds || !diamond_prefab)
			return;
		
		// Safe to read id - 1 because this only runs for ids of 1 or more.
		Vector3 previus_waypoint = activeWaypoint[(activeWeypointId - 1)].gameObject.transform.position;
		Vector3 current_waypoint = activeWaypoint[activeWeypointId].gameObject.transform.position;
		Vector3 diamond_position = Vector3.Lerp(previus_waypoint, current_waypoint, 0.5f);
        // The midpoint of the two waypoints is raised to terrain height plus 0.5, e.g. (0,0,0) and
        // (10,0,20) give x 5 and z 10.
        diamond_position = new Vector3(diamond_position.x, Terrain.activeTerrain.SampleHeight(diamond_position) + 0.5f, diamond_position.z);
        Debug.Log("Create diamond " + diamond_position);
		Instantiate(diamond_prefab, diamond_position, new Quaternion());
	}


    /*
     * Añadir tienda médica
     * */
    private void AddMedicalTent()
    {

        Transform medicalTent = null;

        // Levels above 0 use their own slot only if it is set; levels 0 and -1 use slot 0.
        if (Settings.GetActiveLevel() > 0) {
            if (medicalTentPosition[Settings.GetActiveLevel()])
            {
                medicalTent = medicalTentPosition[Settings.GetActiveLevel()];
            }
        }
        else
        {
            medicalTent = medicalTentPosition[0];
        }

        if (medicalTent)
        {
            medicalTent.gameObject.SetActive(true);
        }
    }



    /*
    * Añadir heli todo-terrain
    * */
    private void AddMedicopter()
    {

        Transform medicopter = null;

        // Same level choice as AddMedicalTent, but without the null check before indexing.
        if (Settings.GetActiveLevel() > 0)
        {
            medicopter = medicopterPosition[Settings.GetActiveLevel()];
        }
        else
        {
            medicopter = medicopterPosition[0];
        }

        if (medicopter)
        {
            medicopter.gameObject.SetActive(true);
        }
    }



	private void AddDustStorm()
	{
		if (!dust_storm_prefab)
			return;
		
		int len = activeWaypoint.Length - 1;
		// The integer Random.Range excludes its maximum, so idx runs from 0 to Length - 2, e.g. 0
		// to 4 for six waypoints; the finish never gets the storm.
		int idx = Random.Range(0, len);
		
		Instantiate(dust_storm_prefab, activeWaypoint[idx].gameObject.transform.position, activeWaypoint[idx].gameObject.transform.rotation);
	}



    /*Cargar los checkpoints de todos los mapas*/
    private void InitFree()
    {
        

		// Fixed size: the even-indexed waypoints of maps 2 to 22 must total at most 85, or the
		// write below overflows; unused slots are cut off once all are read.
		allFreeWaypoint = new Transform[85];

		// Cargar todos los waypoints.
		int id = 0;
		// Reads maps 2 through 22 inclusive.
		for (int i = 2; i < 23; i++) 
		{
			
			waypoints = waypointArray[i];
			
			waypoints.SetActive(true);

			Transform[] activeWayPointList = waypoints.GetComponentInChildren<WaypointCircuit>().Waypoints;

			//Recorrer todos los checkpoints
			int l = activeWayPointList.Length;

			// Keeps only even indices, e.g. a list of 7 contributes indices 0, 2, 4 and 6.
			for (int j = 0; j < l; j++)
			{
				// Solo si es par:
				if (j % 2 == 0)
				{
					allFreeWaypoint[id] = activeWayPointList[j].gameObject.transform;
					id = id + 1;
				}
			}

			// Deactivating the map keeps the collected transform references usable.
			waypoints.SetActive(false);



		}







        // Trims the unused slots, leaving exactly id entries.
        System.Array.Resize(ref allFreeWaypoint, id);
        // Time-trial skips reversal, terrain snapping, the dust storm and the medical extras.
        activeWaypoint = allFreeWaypoint;


        SetStartPosition();

        HideCheckpoints();
        SetNextWeyPoint();
    }



}
