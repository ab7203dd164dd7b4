/*
 * Drives one traffic vehicle. It moves forward at its own scaled speed, steers around blockers
 * using raycasts from its insider child, and removes itself once it leaves view or gets far ahead
 * of the player. When no sideways move is under way, three forward rays pick a side to check. A
 * clear side starts a sideways move; if both sides are blocked, the vehicle slows to the speed
 * read from the blocker's name. Move flags persist across frames until their probe rays report
 * clear.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PreventTransports : MonoBehaviour {

    /// <summary>
    /// This is the scale between shown and stored speed, shared with the player car: a shown 55 is
    /// stored as 22.
    /// </summary>
    public static float speedCalculationError = 0.4f;

    public float speed;
    public GameObject insider;

    /// <summary>
    /// The unscaled inspector speed, kept so a slowdown can be undone.
    /// </summary>
    private float _defaultSpeed;

    /// <summary>
    /// Taken from the insider's world scale, these sizes set the origin and length of every ray
    /// below.
    /// </summary>
    private float _carWidth;
    private float _carLength;

    private Text _textCars;

    private RaycastHit hitCenter;
    private RaycastHit hitCenterLeft;
    private RaycastHit hitCenterRight;

    private bool _isCheckRightDirection;
    private bool _isCheckLeftDirection;
    private bool _isLeftTurning;
    private bool _isRightTurning;
    private bool _isRight_LeftTurning;
    private bool _isLeft_RightTurning;
    private bool _isSpeedExchanged;

	void Awake ()
    {
        _Initialization();

        // Needs an object tagged TextCars in the scene.
        _textCars = GameObject.FindGameObjectWithTag("TextCars").GetComponent<Text>();
	}
	
	void Update ()
    {
        _Moving();
        _Checking();
    }

    /// <summary>
    /// Leaving the view of every camera counts the vehicle as passed. The label is updated, and the
    /// vehicle is unregistered and destroyed.
    /// </summary>
    void OnBecameInvisible()
    {
        TraceData.CarsCount++;
        _textCars.text = TraceData.CarsCount + string.Empty;
        PositionsController.preventTransports.Remove(gameObject);
        Destroy(gameObject);
    }

    void _Initialization()
    {
        _SpeedCalculate();

        _carWidth = insider.transform.lossyScale.x;
        _carLength = insider.transform.lossyScale.z;

        PositionsController.preventTransports.Add(gameObject);
    }
    /// <summary>
    /// Records the unscaled value before scaling, so it must run only once.
    /// </summary>
    void _SpeedCalculate()
    {
        _defaultSpeed = speed;
        speed *= speedCalculationError;
    }


    /// <summary>
    /// The argument is unscaled; 55 parsed from a name becomes 22.
    /// </summary>
    void _SpeedSlowDown(float speed)
    {
        this.speed = speed * speedCalculationError;
        _isSpeedExchanged = true;
    }
    /// <summary>
    /// Restores speed only after a slowdown has happened. The flag is never cleared, so later calls
    /// keep restoring.
    /// </summary>
    void _SpeedReestablish()
    {
        if(_isSpeedExchanged)
        {
            speed = _defaultSpeed * speedCalculationError;
        }
    }

    void _Moving()
    {
        _Forward();
        _ArtificialIntelligence();
    }

    void _Forward()
    {
        transform.Translate(new Vector3(0, 0, speed * 1.4f) * Time.deltaTime);
    }


    void _ArtificialIntelligence()
    {

        // The forward scan is skipped while any sideways move is active, so a started move runs
        // until its own probes clear.
        if (!_isLeftTurning && !_isRightTurning && !_isRight_LeftTurning && !_isLeft_RightTurning)
        {
            short look = _AI_LookForward(out hitCenter, out hitCenterLeft, out hitCenterRight);

            _AI_DetectDirection(look, hitCenter, hitCenterLeft, hitCenterRight);
        }

        _AI_CheckingDirections();
        _AI_Turning();
        _AI_ReverseTurning();
    }

    short _AI_LookForward(out RaycastHit hitCenter, out RaycastHit hitCenterLeft, out RaycastHit hitCenterRight)
    {
        // Three forward rays, each one car length long: one from the center and one from just
        // outside each side of the insider.
        bool outCenter = Physics.Raycast(insider.transform.position, Vector3.forward, out hitCenter, _carLength);
        bool flagCenterLeft = Physics.Raycast(insider.transform.position - new Vector3(_carWidth / 2 + 0.01f, 0, 0), Vector3.forward, out hitCenterLeft, _carLength);
        bool flagCenterRight = Physics.Raycast(insider.transform.position + new Vector3(_carWidth / 2 + 0.01f, 0, 0), Vector3.forward, out hitCenterRight, _carLength);

        // Result codes: 0 when the center is hit alone or with both sides. -1 when the left is
        // hit, with or without the center, but the right is not. 1 is the mirror case. 2 when
        // nothing is hit, or both sides are hit without the center; this code starts no check.
        if ((outCenter && !flagCenterLeft && !flagCenterRight) || (outCenter && flagCenterLeft && flagCenterRight))
        {
            return 0;
        }
        else if ((flagCenterLeft && !outCenter && !flagCenterRight) || (flagCenterLeft && outCenter && !flagCenterRight))
        {
            return -1;
        }
        else if ((flagCenterRight && !outCenter && !flagCenterLeft) || (flagCenterRight && outCenter && !flagCenterLeft))
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }


    void _AI_DetectDirection(short lookForwardResult, RaycastHit hitCenter, RaycastHit hitCenterLeft, RaycastHit hitCenterRight)
    {
        // When blocked ahead or on the left, it checks right first. When blocked only on the
        // right, it checks left first.
        if (lookForwardResult == 0 || lookForwardResult == -1)
        {
            _isCheckRightDirection = true;
        }
        else if (lookForwardResult == 1)
        {
            _isCheckLeftDirection = true;
        }

    }

    void _AI_CheckingDirections()
    {
        // When right is blocked the method returns here, so a pending left check waits for a later
        // frame.
        if (_isCheckRightDirection)
        {
            if (!_AI_LookToRight())
            {
                if (_AI_LookToLeft())
                {
                    // Right is blocked but left is open, so this flag starts a slide to the left
                    // in _AI_ReverseTurning.
                    _isRight_LeftTurning = true;
                    _isCheckRightDirection = false;
                    _SpeedReestablish();
                }
                else
                {
                    // Both sides are blocked, so speed is matched to a blocker using the second
                    // dash-separated field of its collider name; for example, Bus-55-Pr gives 55.
                    // A ray that hit nothing has no collider, and a name without a dash has no
                    // second field; either throws and is skipped. The last successful parse wins,
                    // and the check flag stays set so both sides are tested again next frame.
                    try
                    {
                        _SpeedSlowDown(Convert.ToSingle(hitCenterRight.collider.name.Split('-')[1]));
                    }
                    catch (Exception) { }

                    try
                    {
                        _SpeedSlowDown(Convert.ToSingle(hitCenterLeft.collider.name.Split('-')[1]));
                    }
                    catch (Exception) { }

                    try
                    {
                        _SpeedSlowDown(Convert.ToSingle(hitCenter.collider.name.Split('-')[1]));
                    }
                    catch (Exception) { }
                }
                return;
            }
            else
            {
                _isRightTurning = true;
                _isCheckRightDirection = false;
                _SpeedReestablish();
            }
        }

        if (_isCheckLeftDirection)
        {
            if (!_AI_LookToLeft())
            {
                if (_AI_LookToRight())
                {
                    _isLeft_RightTurning = true;
                    _isCheckLeftDirection = false;
                    _SpeedReestablish();
                }
                else
                {
                    try
                    {
                        // Same as the right check, except the left blocker is tried first and the
                        // right one last.
                        _SpeedSlowDown(Convert.ToSingle(hitCenterLeft.collider.name.Split('-')[1]));
                    }
                    catch (Exception) { }

                    try
                    {
                        _SpeedSlowDown(Convert.ToSingle(hitCenter.collider.name.Split('-')[1]));
                    }
                    catch (Exception) { }

                    try
                    {
                        _SpeedSlowDown(Convert.ToSingle(hitCenterRight.collider.name.Split('-')[1]));
                    }
                    catch (Exception) { }
                }
            }
            else
            {
                _isLeftTurning = true;
                _isCheckLeftDirection = false;
                _SpeedReestablish();
            }
        }
    }

    bool _AI_LookToLeft()
    {
        float error = 0.01f;

        // Left counts as clear only if none of five rays hits. Three are sideways rays 1.5 widths
        // long, from the insider's center, front and rear. The other two start 1.5 widths to the
        // left, one pointing forward from the front and one backward from the rear.
        if (Physics.Raycast(insider.transform.position, Vector3.left, _carWidth * 1.5f + error))
        {
            return false;
        }
        else if (Physics.Raycast(insider.transform.position + new Vector3(0, 0, _carLength / 2 - error), Vector3.left, _carWidth * 1.5f + error))
        {
            return false;
        }
        else if (Physics.Raycast(insider.transform.position - new Vector3(0, 0, _carLength / 2 - error), Vector3.left, _carWidth * 1.5f + error))
        {
            return false;
        }
        else if (Physics.Raycast(insider.transform.position + new Vector3(-(_carWidth * 1.5f + error), 0, _carLength / 2 - error), Vector3.forward, _carLength + error))
        {
            return false;
        }
        else if (Physics.Raycast(insider.transform.position + new Vector3(-(_carWidth * 1.5f + error), 0, -(_carLength / 2 - error)), Vector3.back, _carLength + error))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    bool _AI_LookToRight()
    {
        float error = 0.01f;

        if (Physics.Raycast(insider.transform.position, Vector3.right, _carWidth * 1.5f + error))
        {
            return false;
        }
        else if (Physics.Raycast(insider.transform.position + new Vector3(0, 0, _carLength / 2 - error), Vector3.right, _carWidth * 1.5f + error))
        {
            return false;
        }
        else if (Physics.Raycast(insider.transform.position - new Vector3(0, 0, _carLength / 2 - error), Vector3.right, _carWidth * 1.5f + error))
        {
            return false;
        }
        else if (Physics.Raycast(insider.transform.position + new Vector3(_carWidth + error, 0, _carLength / 2 - error), Vector3.forward, _carLength + error))
        {
            return false;
        }
        else if (Physics.Raycast(insider.transform.position + new Vector3(_carWidth + error, 0, -(_carLength / 2 - error)), Vector3.back, _carLength + error))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    void _AI_Turning()
    {
        if(_isRightTurning)
        {
            RaycastHit hit;
            // The slide right at 2 units per second continues until both the left-edge forward ray
            // and the center forward ray are clear.
            if(!Physics.Raycast(insider.transform.position - new Vector3(_carWidth/2 + 0.01f, 0, 0), Vector3.forward, out hit, _carLength) && !Physics.Raycast(insider.transform.position, Vector3.forward, out hit, _carLength))
            {
                if (name.Equals("Bus-55-Pr"))
                {
                    Debug.Log("_isRightTurning = " + _isRightTurning);
                }
                _isRightTurning = false;      

                return;
            }

            transform.Translate(new Vector3(2, 0, 0) * Time.deltaTime);
        }
        if (_isLeftTurning)
        {

            RaycastHit hit;
            // Mirror of the right move: the right-edge and center rays must clear while sliding
            // left.
            if (!Physics.Raycast(insider.transform.position + new Vector3(_carWidth / 2 + 0.01f, 0, 0), Vector3.forward, out hit, _carLength) && !Physics.Raycast(insider.transform.position, Vector3.forward, out hit, _carLength))
            {
                if (name.Equals("Bus-55-Pr"))
                {
                    Debug.Log("_isLeftTurning = " + _isLeftTurning);
                }
                _isLeftTurning = false;

                return;
            }

            transform.Translate(new Vector3(-2, 0, 0) * Time.deltaTime);
        }
    }
    void _AI_ReverseTurning()
    {
        if (_isLeft_RightTurning)
        {
            RaycastHit hit;
            // This probe starts from transform.position rather than the insider. Once it is clear,
            // control passes to the plain right move, which continues until its own rays clear.
            if (!Physics.Raycast(transform.position + new Vector3(_carWidth/2 - 0.01f, 0, 0), Vector3.forward, out hit, _carLength))
            {
                _isRightTurning = true;
                _isLeft_RightTurning = false;

                return;
            }

            transform.Translate(new Vector3(2, 0, 0) * Time.deltaTime);
        }
        if (_isRight_LeftTurning)
        {
            RaycastHit hit;
            // Likewise, once the left-side probe is clear, control passes to the plain left move.
            if (!Physics.Raycast(transform.position - new Vector3(_carWidth/2 + 0.01f, 0, 0), Vector3.forward, out hit, _carLength))
            {
                _isLeftTurning = true;
                _isRight_LeftTurning = false;

                return;
            }

            transform.Translate(new Vector3(-2, 0, 0) * Time.deltaTime);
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

    void _Checking()
    {
        // Vehicles 107.13 or more units ahead of the player car are unregistered and destroyed.
        if(transform.position.z - PositionsController.car.transform.position.z >= 107.13f)
        {
            PositionsController.preventTransports.Remove(gameObject);
            Destroy(gameObject);
            return;
        }
    }

    void _Debuging()
    {
        
    }
}
