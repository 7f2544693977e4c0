/*
 * Drops the linked FallingBlock when an object tagged "spinnycar-car" enters this trigger, and
 * resets the block each time the trap is enabled.
 */
using UnityEngine;

public class BlockTrap : MonoBehaviour {

    public FallingBlock m_block;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "spinnycar-car")
        {
            m_block.Drop();
        }
    }

    private void OnEnable()
    {
        m_block.Reset();
    }
}
