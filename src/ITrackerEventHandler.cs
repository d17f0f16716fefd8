using UnityEngine;

/// <summary>
/// Implement this to react each time tracker results are refreshed.
/// </summary>
public interface ITrackerEventHandler
{
    /// <summary>
    /// Called each time the tracker updates the trackable objects in the world
    /// </summary>
    void OnTrackablesUpdated();
}
