/*
 * Covers saved outings in three ways. Through the phone, two outings are recorded, then listed,
 * opened and deleted. Directly through TrackingService, one session is saved and its file is
 * loaded back. Through the history view model, the list is loaded from a missing folder and then
 * from an empty one.
 */
using System.IO;
using System.Linq;
using LanraNia.Core.Net.Utils;
using TrackMe.Models;
using TrackMe.Services;
using TrackMe.ViewModels;
using Xamarin.Forms.GoogleMaps;
using Xunit;

namespace TrackMe.Tests
{
    public class HistoryTests
    {
        /// <summary>
        /// Records one Boat outing from the start page with one GPS fix and one Info marker holding
        /// the given text, then stops and goes back to the start page.
        /// </summary>
        private static void TrackOuting(Host.Phone phone, string description, string fix, string info)
        {
            phone.Do("tap", "tap: Track");
            phone.Do("type", "entry (Description)", description);
            phone.Do("tap", "image button: Boat");
            phone.Do("tap", "button: Start");
            phone.Run("gps " + fix);
            phone.Do("tap", "image button: Info");
            phone.Do("type", "editor", info);
            phone.Do("tap", "button: Done");
            phone.Do("tap", "button: Stop");
            phone.Run("back");
        }

        [Fact]
        public void ListsSavedOutingsNewestFirstOpensAndDeletesThem()
        {
            var phone = TestPhone.Start();
            Assert.DoesNotContain("swipe", phone.Run("open 2"));

            phone.Run("open 1");
            TrackOuting(phone, "Older", "52.25 4.125", "Harbour");
            TrackOuting(phone, "Newer", "10.5 20.75", "Beach");

            var history = phone.Run("open 2");
            // Only list entries carry "] tap: ". Because the list is newest first, entries[1] is
            // the older outing.
            var entries = history.Split('\n').Where(l => l.Contains("] tap: ")).ToList();
            Assert.Equal(2, entries.Count);

            // Substring(1, 1) takes the digit inside the brackets, so "[3] tap: ..." gives "3". It
            // reads one digit only.
            var map = phone.Run("tap " + entries[1].Trim().Substring(1, 1));
            Assert.Contains("map centre: 52.25, 4.125", map);
            // The saved outing shows a Default pin as well as the Info pin, both at its single
            // fix.
            Assert.Contains("pin 1: Default at 52.25, 4.125", map);
            Assert.Contains("pin 2: Info at 52.25, 4.125", map);
            var pin = phone.Run("pin 2");
            Assert.Contains("Harbour", pin);
            Assert.Contains("52.250000, 4.125000", pin);

            phone.Run("back", "back");
            // Swiping element 3, the older outing, removes it from the list and its file from the
            // history folder. The newer outing then becomes element 2.
            Assert.Single(phone.Run("swipe 3").Split('\n'), l => l.Contains("] tap: "));
            Assert.Single(Directory.GetFiles(TrackingService.HistoryFolder));
            Assert.Contains("map centre: 10.5, 20.75", phone.Run("tap 2"));
        }

        [Fact]
        public void ASavedOutingComesBackAsItWas()
        {
            TestPhone.Start();
            var tracking = TrackingService.Current;
            tracking.Start("Lake", MarkerType.Boat);
            tracking.AddMarker(MarkerType.Default, new Position(1.25, -2.5));
            tracking.AddMarker(MarkerType.Info, new Position(1.5, -2.75), info: "Jetty");
            tracking.AddMarker(MarkerType.Camera, new Position(-1.75, 3), imagePath: "/photos/jetty.jpg");

            // Stop returns the saved file's path, which JsonFile.Load reads back.
            var loaded = JsonFile.Load<TrackingSession>(tracking.Stop());

            Assert.Equal("Lake", loaded.Description);
            Assert.Equal(MarkerType.Boat, loaded.Activity);
            Assert.Equal(new[] { MarkerType.Default, MarkerType.Info, MarkerType.Camera }, loaded.Markers.Select(m => m.MarkerType));
            Assert.Equal(new[] { new Position(1.25, -2.5), new Position(1.5, -2.75), new Position(-1.75, 3) }, loaded.Markers.Select(m => m.Position));
            Assert.Equal("Jetty", loaded.Markers[1].Info);
            Assert.Equal("/photos/jetty.jpg", loaded.Markers[2].ImagePath);
        }

        [Fact]
        public void AnEmptyOrMissingHistoryFolderGivesAnEmptyList()
        {
            TestPhone.Start();
            var history = new TrackingHistoryViewModel();
            // On a fresh data folder the history folder doesn't exist yet, and LoadHistory still
            // yields an empty list. It does the same once the folder exists but is empty.
            history.LoadHistory();
            Assert.Empty(history.HistoryTracks);

            Directory.CreateDirectory(TrackingService.HistoryFolder);
            history.LoadHistory();
            Assert.Empty(history.HistoryTracks);
        }
    }
}
