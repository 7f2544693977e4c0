using UnityEngine;

public class Sign : MonoBehaviour
{
    //array state of the sign
    public GameObject[] m_signStates;

    //label to display distance
    public OLabel m_distanceLabel;

	/// <summary>
	/// Unity creates MonoBehaviours itself, so this constructor does no setup.
	/// </summary>
	public Sign()
	{
		
	}

    //label in string
    public string Label
    {
        //get the distance from the label
        get{return m_distanceLabel.m_text;}
        set 
        {
            //update the value
            m_distanceLabel.UpdateLabel(value);
        }
    }

    //sets the state of the sign , whether it is blank,complete or halfway
    public void SetSignState(int selected)
    {
        
        // Exactly one state object stays active; an index outside the array hides them all.
        for (int i = 0; i < m_signStates.Length; ++i)
        {
            //yes or no
            m_signStates[i].SetActive(i == selected);
        }
        
    }

	private void Start ()
	{
        
	}
    private void Update ()
    {
        
    }
}
