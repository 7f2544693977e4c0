/*
 * While the car is alive, each physics step turns arrow keys or a touch into torque on the car's
 * Rigidbody2D.
 */
using UnityEngine;

[RequireComponent(typeof(Car))]
public class CarControlLeftRight : MonoBehaviour 
{
    //input = torque, in nm
    public float m_spinTorque;

    //instance of the car controls
    private Car m_car;
    
    public void Reset() 
    {       
    }	

    public void Start()
    {   
        m_car = GetComponent<Car>();

    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        if( m_car.IsAlive == false )
        {
            return;
        }

        // Left arrow wins when both keys are held, and touch is read only when no arrow is down.
        if ( Input.GetKey( KeyCode.LeftArrow ) )
        {
            AddSpin( false );
        }
        else if ( Input.GetKey( KeyCode.RightArrow ) )
        {
            AddSpin( true );
        }
        else if( Singleton<OInputMgr>.Instance.isTouch() == true )
        {
            // A touch on the right half means clockwise; e.g. x=800 on a 1280-wide screen exceeds
            // 640, giving true.
            bool addTorqueLeft = Singleton<OInputMgr>.Instance.getTouchScreenPos().x > Screen.width*0.5f;
            AddSpin( addTorqueLeft );
        }
    }

    public void AddSpin( bool clockwise )
    {
        // Clockwise uses negative torque because positive 2D torque turns counterclockwise.
        GetComponent<Rigidbody2D>().AddTorque( clockwise? -m_spinTorque : m_spinTorque );
    }

}
