/*
 * Links an object to the pool that made it; ReturnToPool hands it back and returns false only when
 * no pool is set.
 */
using UnityEngine;

public class PooledGameObject : MonoBehaviour
{
    public GameObjectPool m_pool;

    #region Public functions

    public bool ReturnToPool()
    {
        if (m_pool == null)
        {
            return false;
        }

        m_pool.ReturnInstance(gameObject);
        return true;
    }

    #endregion

    #region MonoBehavious functions

    void Start()
    {
    }

    void Update()
    {
    }

    #endregion
}
