/*
 * Drives the player's car each frame. Phone tilt moves it sideways, and the shared Speed moves it
 * forward and adds to Distance. The gas and brake flags set on CommonCarComponents.Self change
 * Speed. Speed is stored multiplied by PreventTransports.speedCalculationError, so it is divided
 * back out before being compared with minSpeed and maxSpeed. Hitting anything other than the named
 * road pieces and fences ends the run: records are saved, time is frozen and the lose panel is
 * shown.
 */
using UnityEngine;
using System;

public class CarController : MonoBehaviour {

    const float minSpeed = 25;
    public float accelerationCoefficient;
    public float maxSpeed;
    public float accelerationSpeed;
    public GameObject panelLose;

    void Awake()
    {
        // If Speed is 25 when this runs, the stored value becomes 10 with the default factor 0.4,
        // and it is still shown as 25.
        _SpeedConverting();
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only the road, the two fences and the four track segments are harmless. Any other
        // collider ends the run.
        if (!collision.gameObject.name.Equals("Trace1") && !collision.gameObject.name.Equals("Trace2") && !collision.gameObject.name.Equals("Trace3") && !collision.gameObject.name.Equals("Trace4") && !collision.gameObject.name.Equals("FenceLeft") && !collision.gameObject.name.Equals("FenceRight") && !collision.gameObject.name.Equals("Road"))
        {
            if (CommonCarComponents.Self.Distance > CommonData.RecordDistance)
            {
                CommonData.RecordDistance = CommonCarComponents.Self.Distance;
                CommonData.SaveRecordDistance();
            }

            if(TraceData.CarsCount > CommonData.RecordCars)
            {
                CommonData.RecordCars = TraceData.CarsCount;
                CommonData.SaveRecordCars();
            }

            Time.timeScale = 0;
            accelerationSpeed = 0;
            panelLose.SetActive(true);
        }
    }

    void Update()
    {
        _Moving();
        _DataProcessing();
        _Controll();
    }

    void _Moving()
    {
        _Forward();
        _Turning();
        CommonCarComponents.Self.CurrentSpeed = CommonCarComponents.Self.Speed;
    }

    void _Forward()
    {
        // The forward rate is Speed × 1.4 units per second, the same factor the traffic vehicles
        // use.
        transform.Translate(new Vector3(0, 0, CommonCarComponents.Self.Speed * 1.4f) * Time.deltaTime);
    }

    void _Turning()
    {
        // At an edge (±8.6 on x) only tilt pushing further outward is ignored. Tilting back toward
        // the middle still moves the car.
        if (Input.acceleration.x < 0)
        {
            if (transform.position.x <= -8.6f)
            {
                return;
            }
        }
        if(Input.acceleration.x > 0)
        {
            if (transform.position.x >= 8.6f)
            {
                return;
            }
        }

        // Past ±0.2 tilt the sideways rate is fixed at 9 × accelerationCoefficient. Inside that
        // band it is proportional: tilt 0.1 gives 2 × accelerationCoefficient per second.
        if (Input.acceleration.x < -0.2)
        {
            transform.Translate(new Vector3(-9 * accelerationCoefficient, 0, 0) * Time.deltaTime);
        }
        else if(Input.acceleration.x > 0.2)
        {
            transform.Translate(new Vector3(9 * accelerationCoefficient, 0, 0) * Time.deltaTime);
        }
        else
        {
            transform.Translate(new Vector3(Input.acceleration.x * accelerationCoefficient * 20, 0, 0) * Time.deltaTime);
        }
    }


    void _DataProcessing()
    {
        _CollectData();
    }

    void _CollectData()
    {
        // A stored Speed of 10 adds 10 × 60 / 500000 = 0.0012 per second, and this value is shown
        // as km.
        CommonCarComponents.Self.Distance += CommonCarComponents.Self.Speed * 60 * Time.deltaTime / 500000;
    }

    void _Controll()
    {
        _Acceleration();
        _Breaking();
    }

    void _Acceleration()
    {
        // Runs only at normal time, so a paused game keeps its speed.
        if (Time.timeScale == 1)
        {
            if (CommonCarComponents.Self.GasDown)
            {
                // A step can overshoot maxSpeed. The next check clamps it by assigning the
                // unscaled limit and rescaling it; for example, maxSpeed 100 is stored as 40.
                if (CommonCarComponents.Self.Speed / PreventTransports.speedCalculationError < maxSpeed)
                {
                    CommonCarComponents.Self.Speed += accelerationSpeed * 60 * Time.deltaTime;
                }
                if (CommonCarComponents.Self.Speed / PreventTransports.speedCalculationError > maxSpeed)
                {
                    CommonCarComponents.Self.Speed = maxSpeed;
                    _SpeedConverting();
                }
            }
            else
            {
                // With the gas released the car coasts down at one fifth of the acceleration rate
                // and is clamped to minSpeed the same way.
                if (CommonCarComponents.Self.Speed / PreventTransports.speedCalculationError > minSpeed)
                {
                    CommonCarComponents.Self.Speed -= accelerationSpeed / 5 * 60 * Time.deltaTime;
                }
                if (CommonCarComponents.Self.Speed / PreventTransports.speedCalculationError < minSpeed)
                {
                    CommonCarComponents.Self.Speed = minSpeed;
                    _SpeedConverting();
                }
            }
        }
    }

    void _Breaking()
    {
        // Braking uses 1.5 times the acceleration rate. A step may dip below minSpeed; if the gas
        // is released, the next _Acceleration call restores minSpeed.
        if (CommonCarComponents.Self.BreakDown && CommonCarComponents.Self.Speed / PreventTransports.speedCalculationError > minSpeed)
        {
            CommonCarComponents.Self.Speed -= accelerationSpeed * 1.5f * 60 * Time.deltaTime;
        }
    }

    /// <summary>
    /// Converts a Speed just set in unscaled units into the stored form. Every direct assignment of
    /// an unscaled value must be followed by this call.
    /// </summary>
    void _SpeedConverting()
    {
        try
        {
            CommonCarComponents.Self.Speed *= PreventTransports.speedCalculationError;
        }
        catch (Exception) { }
    }

    public static void Pause()
    {
        Time.timeScale = 0;
    }
    public static void Play()
    {
        Time.timeScale = 1;
    }
}
