/*
 * An empty MonoBehaviour whose constructor, Start and Update do nothing.
 */
using UnityEngine;
public class CarConfig : MonoBehaviour
{
    public CarConfig()
    {    
    }

    public void Start()
    {  
    }

    void Update()
    {   
    }
}
