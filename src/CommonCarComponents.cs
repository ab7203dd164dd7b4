/*
 * Holds the player car's shared state in the static Self instance: speed, distance, and the gas
 * and brake flags. It also holds the sounds, speed and distance labels, and light groups, all
 * found by tag. Awake and Start fill this state. The public methods are input handlers that set
 * the flags and lights. Update scales engine and brake volume with Speed and refreshes the labels.
 * CarController and TransportGenerator read and write these same Self values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CommonCarComponents : MonoBehaviour {

   /// <summary>
   /// Members are always read and written through Self, so every instance of this component works
   /// on one shared set of values.
   /// </summary>
   public static CommonCarComponents Self { get; set; }

    public AudioSource SoundGas { get; set; }
    public AudioSource SoundBreak { get; set; }
    
    public Text TextSpeed { get; set; }
    public Text TextDistance { get; set; }

    public GameObject[] LightBreakRight { get; set; }
    public GameObject[] LightBreakLeft { get; set; }
    public GameObject[] LightForwards { get; set; }

    public float Distance { get; set; }
    public float CurrentSpeed { get; set; }
    public float Speed { get; set; }
    public bool BreakDown { get; set; }
    public bool GasDown { get; set; }

    void Awake()
    {
        Self = new CommonCarComponents();
        
        Self.SoundGas = GameObject.FindGameObjectWithTag("SoundGas").GetComponent<AudioSource>();
        Self.SoundBreak = GameObject.FindGameObjectWithTag("SoundBreak").GetComponent<AudioSource>();

        Self.TextSpeed = GameObject.FindGameObjectWithTag("TextSpeed").GetComponent<Text>();
        Self.TextDistance = GameObject.FindGameObjectWithTag("TextDistance").GetComponent<Text>();
        
        Self.Distance = 0;
        Self.CurrentSpeed = 0;
        // Speed is stored unscaled here; CarController's Awake multiplies the stored value by the
        // speed factor.
        Self.Speed = 25;
        Self.BreakDown = false;

        _AudioAwake();
    }

    void Start()
    {
        Self.LightBreakRight = GameObject.FindGameObjectsWithTag("LightBreakRight");
        Self.LightBreakLeft = GameObject.FindGameObjectsWithTag("LightBreakLeft");
        Self.LightForwards = GameObject.FindGameObjectsWithTag("LightForward");
        // All three light arrays are indexed using the right brake array's length. An exception on
        // one index, such as running past a shorter array, is caught, and the loop continues.
        for (short i = 0; i < Self.LightBreakRight.Length; i++)
        {
            try
            {
                Self.LightBreakRight[i].SetActive(false);
                Self.LightBreakLeft[i].SetActive(false);
                Self.LightForwards[i].SetActive(false);
            }
            catch (Exception) { }
        }
    }


    void Update()
    {
        _AudioUpdate();
        _DataDisplay();
    }


    public void BreakingDown()
    {
        Self.BreakDown = true;
        _SwitchOnBreakLight(true);
        // The brake sound starts only if it is not already playing. BreakingUp does not stop it,
        // so it plays out.
        if (!Self.SoundBreak.isPlaying)
        {
            Self.SoundBreak.Play();
        }
    }
    public void BreakingUp()
    {
        Self.BreakDown = false;
        _SwitchOnBreakLight(false);
    }


    public void GasingDown()
    {
        Self.GasDown = true;
    }
    public void GasingUp()
    {
        Self.GasDown = false;
    }


    public void SwitchOnLightForward()
    {
        for (short i = 0; i < Self.LightForwards.Length; i++)
        {
            try
            {
                Self.LightForwards[i].SetActive(!Self.LightForwards[i].activeSelf);
            }
            catch (Exception) { }
        }
    }
    private void _SwitchOnBreakLight(bool switchFlag)
    {
        for (short i = 0; i < Self.LightBreakRight.Length; i++)
        {
            try
            {
                Self.LightBreakRight[i].SetActive(switchFlag);
                Self.LightBreakLeft[i].SetActive(switchFlag);
            }
            catch (Exception) { }
        }
    }

    private void _AudioAwake()
    {
        Self.SoundGas.Play();
    }
    private void _AudioUpdate()
    {
        // While paused, both sounds are muted rather than stopped.
        if(Time.timeScale == 0)
        {
            Self.SoundGas.volume = 0;
            Self.SoundBreak.volume = 0;
            
            return;
        }

        // Engine volume rises 0.04 per unit of stored Speed above 19. While braking, or while the
        // brake sound is still playing, it rises at half that rate. For example, Speed 29 gives
        // 0.8 normally and 0.6 when braking.
        if (!Self.BreakDown && !Self.SoundBreak.isPlaying)
        {
            Self.SoundGas.volume = 0.4f + (Self.Speed - 19) * 0.04f;
        }
        else
        {
            Self.SoundGas.volume = 0.4f + (Self.Speed - 19) * 0.02f;
        }
        Self.SoundBreak.volume = 0.4f + (Self.Speed - 19) * 0.04f;
    }

    void _DataDisplay()
    {
        // Labels refresh only at normal time, so they freeze on pause. The speed label divides out
        // the factor to show the unscaled value.
        if (Time.timeScale == 1)
        {
            Self.TextSpeed.text = string.Format("{0:0.00}", Self.Speed / PreventTransports.speedCalculationError) + " км/ч";
            Self.TextDistance.text = string.Format("{0:0.000}", Self.Distance) + " км";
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
