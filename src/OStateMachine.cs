using UnityEngine;

public abstract class OStateMachine<T> : MonoBehaviour where T : struct {

	// serialized for debugging purposes
	public T m_currentState;

	protected OStateMachineTransitionListener<T>[] _listeners;

	// Called before Start, only called once when initialization is required early.
	public virtual void Awake() {
		// A null listener list becomes an empty one, so ChangeState can loop over it without a
		// check.
		_listeners = InitializeListeners() ?? new OStateMachineTransitionListener<T>[] { };
	}

	// Called in Awake to define State listeners
	protected virtual OStateMachineTransitionListener<T>[] InitializeListeners() {
		return null;
	}

	/// <summary>
	/// Listeners fire even when the new state equals the current one.
	/// </summary>
	public void ChangeState(T toState) {
		m_currentState = toState;

		foreach (var listener in _listeners) {
			listener.CallFor(toState);
		}
	}

}
