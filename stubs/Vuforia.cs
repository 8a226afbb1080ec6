// Stand-in for Vuforia's image targets: no camera or tracker runs here; the host reports each target's
// new status through TrackableBehaviour.OnTrackerUpdate, which tells the registered handlers.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        Status status = Status.NOT_FOUND;

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

        /// <summary>The tracker's report of this target's new status.</summary>
        public void OnTrackerUpdate(Status newStatus)
        {
            Status previousStatus = status;
            status = newStatus;
            handlers.ForEach(h => h.OnTrackableStateChanged(previousStatus, newStatus));
        }
    }
}
