/*
 * Keeps an endless road near the origin. Four track segments leapfrog ahead of the player car, and
 * the segments, the car and all registered traffic are shifted back 800 on z as the car advances.
 * Start activates the car object chosen by CommonData.SelectedCar and publishes it in the static
 * car field, which the traffic reads. LateUpdate then places the camera and this object relative
 * to the car's final position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PositionsController : MonoBehaviour {

    public GameObject[] cars;
    public Camera cam;
    public GameObject trace1;
    public GameObject trace2;
    public GameObject trace3;
    public GameObject trace4;

    /// <summary>
    /// Traffic vehicles add themselves here on creation and remove themselves before being
    /// destroyed, so the world shift can move them too.
    /// </summary>
    public static List<GameObject> preventTransports = new List<GameObject>();

    private bool onTrace1 = true;
    private bool onTrace2;
    private bool onTrace3;
    private bool onTrace4;
    
    public static GameObject car;

    /// <summary>
    /// 3200 is four times the 800 step, so a passed segment lands beyond the other three.
    /// </summary>
    private float tracePositionZIncrementValue = 3200;
    private float threshold = -380;
    private float thresholdIncrementValue = 800;

    public Text testCar;
    public Text testTrace1;
    public Text testTrace2;
    public Text testTrace3;
    public Text testTrace4;
    

    
	void Awake ()
    {
        
	}
	
	void Start ()
    {
        for(short i = 0; i < cars.Length; i++)
        {
            cars[i].SetActive(false);
            if(i == CommonData.SelectedCar)
            {
                car = cars[i];
                car.SetActive(true);
            }
        }
	}
	
	void Update ()
    {
        _RebuildWorld();
	}

    void LateUpdate()
    {
        _CorrectCameraPosition();
        _PointerLightPosition();
    }

    void _RebuildWorld()
    {
        _MovePassedTrace();
        _GlobalWorldShift();
    }

    void _MovePassedTrace()
    {
        // Trace of the threshold: it starts at -380. Crossing -380 sets 420, and crossing 420 sets
        // 1220. The shift then returns the threshold to 420 and pulls the car back to about -380,
        // so afterwards every crossing of 420 triggers both steps.
        if (car.transform.position.z > threshold)
        {
            threshold += thresholdIncrementValue;

            GameObject temp = _DeterminePassedTrace();

            temp.transform.position = new Vector3(0, 0, temp.transform.position.z + tracePositionZIncrementValue);
        }
    }

    /// <summary>
    /// Segments are recycled in the fixed cycle trace4, trace1, trace2, trace3. Exactly one of the
    /// four flags is true at any time.
    /// </summary>
    GameObject _DeterminePassedTrace()
    {
        if(onTrace1)
        {
            onTrace1 = false;
            onTrace2 = true;
            return trace4;
        }
        else if(onTrace2)
        {
            onTrace2 = false;
            onTrace3 = true;
            return trace1;
        }
        else if(onTrace3)
        {
            onTrace3 = false;
            onTrace4 = true;
            return trace2;
        }
        else
        {
            onTrace4 = false;
            onTrace1 = true;
            return trace3;
        }
    }
    
    void _GlobalWorldShift()
    {
        if(threshold > 420)
        {            
            threshold -= 800;
            trace1.transform.position = new Vector3(0, 0, trace1.transform.position.z - 800);
            trace2.transform.position = new Vector3(0, 0, trace2.transform.position.z - 800);
            trace3.transform.position = new Vector3(0, 0, trace3.transform.position.z - 800);
            trace4.transform.position = new Vector3(0, 0, trace4.transform.position.z - 800);
            car.transform.position = new Vector3(car.transform.position.x, car.transform.position.y, car.transform.position.z - 800);

            foreach(GameObject obj in preventTransports)
            {
                // An exception on one vehicle is caught so the rest still shift.
                try
                {
                    obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z - 800);
                }
                catch(System.Exception) { }
            }
        }
    }

    void _CorrectCameraPosition()
    {
        // Runs in LateUpdate, after the car moved and the world shifted in Update, so the camera
        // uses this frame's car position.
        cam.transform.position = new Vector3(0.31f, 12, car.transform.position.z - 8);
    }

    void _PointerLightPosition()
    {
        // This object keeps fixed offsets from the camera.
        transform.position = new Vector3(-1.387629f, 58.16f, cam.transform.position.z + 31.52f);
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
        _TestPosition();
    }

    void _TestPosition()
    {
        // Writes the car position and the segment flags to the test labels.
        testCar.text = "X: " + car.transform.position.x + " ||| Y: " + car.transform.position.y + " ||| Z: " + car.transform.position.z;
        testTrace1.text = "1: " + onTrace1;
        testTrace2.text = "2: " + onTrace2;
        testTrace3.text = "3: " + onTrace3;
        testTrace4.text = "4: " + onTrace4;
    }

}
