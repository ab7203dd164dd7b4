/*
 * Spawns traffic prefabs ahead of the camera as the player covers distance. Each time
 * CommonCarComponents.Self.Distance passes the next 0.004 step, one roll picks a vehicle class, a
 * second picks the model, and a random x position and a fixed height place it. Nothing spawns
 * unless timeScale is 1.
 */
using UnityEngine;
using System;

public class TransportGenerator : MonoBehaviour {

    public GameObject Cam;

    public GameObject Bus50;
    public GameObject Bus55;

    public GameObject Car60;
    public GameObject Car65;
    public GameObject Car70;
    public GameObject Car75;

    public GameObject Pickup53;
    public GameObject Pickup58;
    public GameObject Pickup63;
    
    public GameObject Truck52;
    public GameObject Truck57;

    /// <summary>
    /// One shared generator, created in Awake.
    /// </summary>
    public static System.Random random;

    /// <summary>
    /// The distance at which the next spawn roll happens.
    /// </summary>
    float distanceSheduler = 0.004f;

	void Awake ()
    {
        _Preparations();
    }
	
	void Start ()
    {
    }
	
	void Update ()
    {
        _Generate();
    }


    void _Preparations()
    {
        random = new System.Random();
    }

    void _Generate()
    {
        
        if(CommonCarComponents.Self.Distance > distanceSheduler && Time.timeScale == 1)
        {
            // The next step is measured from the current distance, so there is at most one roll
            // per frame and skipped steps are never made up. With a stored Speed of 10, distance
            // grows 0.0012 per second, so a roll comes about every 3.3 seconds.
            distanceSheduler = CommonCarComponents.Self.Distance + 0.004f;

            // The upper bound of Next is exclusive, so the roll runs from 0 to 102. 98–102 gives a
            // bus (5 of 103 values), 82–97 a truck (16), 66–81 a pickup (16) and 0–65 a car (66).
            int forShedule = random.Next(0, 103);
            if (forShedule > 97)
            {
                // x is drawn in tenths, here -8.0 to 7.5. Each class has its own x range and
                // height, and every vehicle appears 85 units ahead of the camera.
                float xPos = random.Next(-80, 76)/10.0f;
                int variant = random.Next(0, 2);
                switch (variant)
                {
                    case 0:
                        Instantiate(Bus50, new Vector3(xPos, 0.62f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                    case 1:
                        Instantiate(Bus55, new Vector3(xPos, 0.62f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                }
            }
            else if (forShedule > 81)
            {
                float xPos = random.Next(-81, 79) / 10.0f;
                int variant = random.Next(0, 2);
                switch (variant)
                {
                    case 0:
                        Instantiate(Truck52, new Vector3(xPos, 1.661179f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                    case 1:
                        Instantiate(Truck57, new Vector3(xPos, 1.661179f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                }
            }
            else if(forShedule > 65)
            {
                float xPos = random.Next(-86, 86) / 10.0f;
                int variant = random.Next(0, 3);
                switch (variant)
                {
                    case 0:
                        Instantiate(Pickup53, new Vector3(xPos, 0.9683194f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                    case 1:
                        Instantiate(Pickup58, new Vector3(xPos, 0.9683194f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                    case 2:
                        Instantiate(Pickup63, new Vector3(xPos, 0.9683194f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                }
            }
            else
            {
                float xPos = random.Next(-84, 84) / 10.0f;
                int variant = random.Next(0, 4);
                switch (variant)
                {
                    case 0:
                        Instantiate(Car60, new Vector3(xPos, 0.77f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                    case 1:
                        Instantiate(Car65, new Vector3(xPos, 0.77f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                    case 2:
                        Instantiate(Car70, new Vector3(xPos, 0.77f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                    case 3:
                        Instantiate(Car75, new Vector3(xPos, 0.77f, Cam.transform.position.z + 85), Quaternion.identity);
                        break;
                }
            }

        }
    }

    public static void Pause()
    {
        Time.timeScale = 0;
    }
    public static void Play()
    {
        Time.timeScale = 1;
    }

    void _Debuging()
    {
        
    }
}
