using UnityEngine;

/// <summary>
/// TrackableEventHandler implements this and registers through RegisterTrackableEventHandler.
/// </summary>
public interface ITrackableEventHandler
{
    /// <summary>
    /// Called when the tracking state changes.
    /// </summary>
    void OnTrackableStateChanged(
        TrackableBehaviour.Status previousStatus,
        TrackableBehaviour.Status newStatus);
}
