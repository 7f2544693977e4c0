/*
 * Base for components whose subclass supplies a state-to-Action map in Start; CallFor runs the
 * action for the given state. Before Start, and for states with no entry, CallFor does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class OStateMachineTransitionListener<T> : MonoBehaviour where T : struct {

    protected IDictionary<T, Action> m_functionDictionary;

    protected abstract IDictionary<T, Action> Initialize();


	public virtual void Start() {
        m_functionDictionary = Initialize() ?? new Dictionary<T, Action>();
	}

    public void CallFor(T state) {
        if(m_functionDictionary == null) { return; }
        if (m_functionDictionary.ContainsKey(state)) {
            m_functionDictionary[state]();
        }
    }

}
