/*
 * Maps each ODragAndDrop state to an empty virtual handler, so a subclass on the same object
 * reacts to state changes by overriding only the handlers it needs. LOCKED has no entry, so
 * changing to it calls nothing. The base class builds this map in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class ODragAndDropListener : OStateMachineTransitionListener<ODragAndDrop.State> {

    protected override IDictionary<ODragAndDrop.State, Action> Initialize() {
        var dict = new Dictionary<ODragAndDrop.State, Action>();
        dict.Add(ODragAndDrop.State.IDLE, OnIdle);
        dict.Add(ODragAndDrop.State.DRAGSTARTING, OnDragStarting);
        dict.Add(ODragAndDrop.State.DRAGSTART, OnDragStart);
        dict.Add(ODragAndDrop.State.DRAGMOVING, OnDragMoving);
        dict.Add(ODragAndDrop.State.DRAGIDLE, OnDragIdle);
        dict.Add(ODragAndDrop.State.DRAGRELEASED, OnDragReleased);
        return dict;
    }

    public virtual void OnIdle() { }

    public virtual void OnDragStarting() { }

    public virtual void OnDragStart() { }

    public virtual void OnDragIdle() { }

    public virtual void OnDragMoving() { }

    public virtual void OnDragReleased() { }

}
