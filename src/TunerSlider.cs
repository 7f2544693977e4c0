using UnityEngine;

//get the tuner control
public class TunerSlider : MonoBehaviour
{
    /// <summary>
    /// Found in Awake so it is already set before any Update calls SetValue.
    /// </summary>
    private TunerControl m_parent;
    private bool m_isActive;

//----------------

    public TunerSlider()
    {
        
    }
    //store the parent component in variable m_parent
    //for hierarchy
    private void Awake()
    {
        
        m_parent = GetComponentInParent<TunerControl>();
    }

    private void Start ()
    {        
    }

    private void Update ()
    {
        UpdateTouchState();
        UpdateSlideValue();
    }


    //current touch position from the input manager
    private Vector3 TouchPos
    {
        get
        {
            return Singleton<OInputMgr>.Instance.getTouchPos();
        }
    }

    //checks if we can start or stop a touch

    private void UpdateTouchState()
    {
        // A drag only starts with a touch-down on this slider's collider, and ends on touch-up
        // anywhere on screen.
        if (m_isActive == false) //check if not active
        {
            if((Singleton<OInputMgr>.Instance.isTouchDown() == true) && //check if touch down,if finger is on the screen

            GetComponent<Collider2D>().OverlapPoint( (Vector2)TouchPos ) == true)//also check if the touch overlaps the slider
            {
               m_isActive = true;
            }
        }
        else //when active
        {
            if(Singleton<OInputMgr>.Instance.isTouchUp() == true)
            {
                m_isActive = false;
            }
        }
    }

    //Set the parent value

    private void UpdateSlideValue()
    {
        //active
        if (m_isActive == true)
        {
            //set the value of x
            m_parent.SetValue(TouchPos.x);
            //force saving
            SpinnyCar.Instance.SaveTuner();
        }
    }
}
