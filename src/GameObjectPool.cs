/*
 * Creates a fixed number of inactive prefab copies as children of this object on Start, then lends
 * them out and takes them back. m_all lists every copy the pool made and m_available the ones not
 * lent out, so an object is in use when it is in the first list but not the second. Nothing is
 * created after Start.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPool : MonoBehaviour
{
    public GameObject m_prefab;
    public int m_quantity = 10;
    public List<GameObject> m_available = new List<GameObject>();
    public List<GameObject> m_all = new List<GameObject>();
    public bool m_isDeleteOriginalPrefab;

    public bool IsInUse(GameObject obj)
    {
        return m_all.Contains(obj) && !m_available.Contains(obj);
    }

    void Start()
    {
        // create the pool, non dynamic allocation of memory
        for (int i = 0; i < m_quantity; i++)
        {
            GameObject obj = Instantiate(m_prefab);
            obj.transform.parent = gameObject.transform;
            obj.AddComponent<PooledGameObject>().m_pool = this;
            
            obj.SetActive(false);
            m_available.Add(obj);
            m_all.Add(obj);
        }

        if (m_isDeleteOriginalPrefab)
        {
            Destroy(m_prefab);
            m_prefab = null;
        }
    }

    public GameObject GetInstance()
    {
        if (m_available.Count > 0)
        {
            // Takes the front entry, which is still inactive, so the caller must activate it; null
            // comes back once every copy is lent out.
            GameObject obj = m_available[0];
            m_available.RemoveAt(0);
            return obj;
        }
        else
        {
            return null;
        }
    }

    public void ReturnInstance(GameObject instance)
    {
        // Objects the pool did not make, or that are already back, are ignored, so a double return
        // never lists an object twice.
        if (m_all.Contains(instance) && !m_available.Contains(instance))
        {
            m_available.Add(instance);
            instance.SetActive(false);
        }
    }

    public void ReturnAll()
    {
        foreach (GameObject inst in m_all)
            ReturnInstance(inst);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
