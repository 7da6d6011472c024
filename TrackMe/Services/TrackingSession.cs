using System;
using System.Collections.Generic;
using TrackMe.Models;

namespace TrackMe.Services
{
    /// <summary>
    /// One outing: what it was, and every marker recorded on it, GPS fixes included.
    /// </summary>
    public class TrackingSession
    {
        public DateTime StartTime { get; set; } = DateTime.Now;
        public string Description { get; set; }
        public MarkerType Activity { get; set; }
        public List<Marker> Markers { get; set; } = new List<Marker>();
    }
}
