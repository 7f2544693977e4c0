/*
 * Sends its object back to its pool whenever the object is deactivated, if it has a
 * PooledGameObject.
 */
using UnityEngine;

public class ReturnToPoolOnDisable : MonoBehaviour
{
    public void OnDisable()
    {
        PooledGameObject pool = gameObject.GetComponent<PooledGameObject>();

        if (pool != null)
        {
            pool.ReturnToPool();
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
