/*
 * Each frame, sets 2D gravity from this object's z rotation, so tilting it tilts gravity.
 */
using UnityEngine;

public class GravityCam : MonoBehaviour
{
    //gravity constant
    private const float GRAVITY = 9.81f;

    private void Start()
    {
        
    }

    private void Update()
    {   
        var angle = gameObject.transform.eulerAngles.z;
        // For example, 90 degrees gives (9.81, 0).
        Physics2D.gravity = new Vector3 (Mathf.Sin (angle * Mathf.Deg2Rad) * GRAVITY, Mathf.Cos (angle * Mathf.Deg2Rad) * -GRAVITY ,0);
    }
}
