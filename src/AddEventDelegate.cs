/*
 * Holds an inspector-editable list of event delegates and runs them all through
 * EventDelegate.Execute when StartEvent is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddEventDelegate : MonoBehaviour
{
    public List<EventDelegate> _event = new List<EventDelegate>();
	
	void Start ()
	{

	}

    public void StartEvent()
    {
        EventDelegate.Execute(_event);
    }
}
