/*
 * Event data saying whether the call to action was clicked, whether the view completed, and the
 * time watched against the total duration.
 */
using System;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
    public bool WasCallToActionClicked {get; set;}
    public bool IsCompletedView { get; set;  }
    public double TimeWatched { get; set; }
    public double TotalDuration { get; set; }
}
