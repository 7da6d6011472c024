/*
 * Drives tracking through the phone. A helper starts a Walk outing. The tests follow GPS fixes and
 * markers on the live map, the rules for choosing an activity, the refusal of back and a failed
 * save, and which marker taps actually add a marker to the session.
 */
using System.IO;
using System.Linq;
using TrackMe.Models;
using TrackMe.Services;
using Xunit;

namespace TrackMe.Tests
{
    public class TrackingTests
    {
        /// <summary>
        /// Leaves the phone on the tracking page with a running Walk outing named by description.
        /// </summary>
        private static Host.Phone StartTracking(string description = "Morning walk")
        {
            var phone = TestPhone.Start();
            phone.Do("tap", "tap: Track");
            phone.Do("type", "entry (Description)", description);
            phone.Do("tap", "image button: Walk");
            phone.Do("tap", "button: Start");
            return phone;
        }

        [Fact]
        public void TracksAnOutingWithMarkersOnTheLiveMap()
        {
            var phone = StartTracking();
            // Sends three fixes; the page shows the last one to six decimals.
            var screen = phone.Run("gps 52.1 4.3", "gps 52.2 4.4", "gps 52.3 4.5");
            Assert.Contains("Morning walk", screen);
            Assert.Contains("52.300000, 4.500000", screen);

            phone.Do("tap", "image button: Info");
            phone.Do("type", "editor", "Old oak");
            phone.Do("tap", "button: Done");
            phone.Do("tap", "image button: Fish");

            // The live map centres on the last fix and lists only the Info and Fish markers, both
            // at the fix where they were added. No Default pin appears.
            var map = phone.Do("tap", "tap: View map");
            Assert.Contains("map centre: 52.3, 4.5", map);
            Assert.Contains("pin 1: Info at 52.3, 4.5", map);
            Assert.Contains("pin 2: Fish at 52.3, 4.5", map);
            Assert.DoesNotContain("Default", map);

            Assert.Contains("map centre: 52.4, 4.6", phone.Run("gps 52.4 4.6"));
            phone.Do("tap", "image button: glyph #FF000000");
            // After the glyph button drawn in #FF000000 is tapped, a new fix no longer moves the
            // map centre, which stays at 52.4, 4.6.
            Assert.Contains("map centre: 52.4, 4.6", phone.Run("gps 52.5 4.7"));

            var pin = phone.Run("pin 1");
            Assert.Contains("=== PinInfoPage", pin);
            Assert.Contains("Old oak", pin);
            Assert.Contains("52.300000, 4.500000", pin);

            phone.Do("tap", "button: Close");
            phone.Do("tap", "button: < Back");
            phone.Do("tap", "button: Stop");
            Assert.Contains("button: Start", phone.Screen());
            // Stop saves exactly one file to the history folder, and back then returns to the
            // start page.
            Assert.Single(Directory.GetFiles(TrackingService.HistoryFolder));
            Assert.Contains("tap: Quick Track", phone.Run("back"));
        }

        [Fact]
        public void OneActivityIsActiveAndQuickTrackSkipsTheChoice()
        {
            var phone = TestPhone.Start();
            var screen = phone.Do("tap", "tap: Track");
            // Until a description is typed, neither the activity buttons nor Start are shown.
            Assert.DoesNotContain("image button: Walk", screen);
            Assert.DoesNotContain("button: Start", screen);

            phone.Do("type", "entry (Description)", "Ride");
            phone.Do("tap", "image button: Walk");
            screen = phone.Do("tap", "image button: Bike");
            Assert.Contains("image button: Bike active", screen);
            Assert.DoesNotContain("Walk active", screen);
            Assert.Contains("button: Start", screen);

            // A description of only a space hides the activity buttons again.
            Assert.DoesNotContain("image button: Walk", phone.Do("type", "entry (Description)", " "));

            phone.Run("back");
            screen = phone.Do("tap", "tap: Quick Track");
            Assert.Contains("button: Start", screen);
            // Quick Track goes straight to Start with no description entry.
            Assert.DoesNotContain("entry (Description)", screen);
        }

        [Fact]
        public void BackIsRefusedWhileTrackingAndAnUnsavedOutingStaysOpen()
        {
            var phone = StartTracking();

            Assert.Contains("button: Stop", phone.Run("back"));

            // The save file's name comes from the session's start time in yyyyMMdd-HHmmss-fff
            // form. A folder with that name makes Stop fail with the exception popup, and the
            // outing stays open.
            var file = Path.Combine(TrackingService.HistoryFolder, $"{TrackingService.Current.TrackingSession.StartTime:yyyyMMdd-HHmmss-fff}.json");
            Directory.CreateDirectory(file);
            Assert.Contains("There was an Application Exception", phone.Do("tap", "button: Stop"));
            Assert.Contains("button: Stop", phone.Do("tap", "button: OK"));

            Directory.Delete(file);
            phone.Do("tap", "button: Stop");
            Assert.True(File.Exists(file));
            // With the folder gone, Stop writes the file and back is allowed again.
            Assert.Contains("tap: Quick Track", phone.Run("back"));
        }

        [Fact]
        public void EachMarkerKindIsAddedOnlyWhenCompleted()
        {
            var phone = StartTracking();
            // markers is the session's own list, which the checks below read again after it has
            // grown.
            var markers = TrackingService.Current.TrackingSession.Markers;
            phone.Run("gps 1.5 2.5");
            phone.Do("tap", "image button: Info");
            phone.Do("type", "editor", "skipped");
            phone.Do("tap", "button: Cancel");
            phone.Do("tap", "image button: Info");
            Assert.Contains("Morning walk", phone.Run("back"));
            phone.Do("tap", "image button: Camera");
            // Cancel and back from the Info editor add nothing. Camera adds nothing either while
            // TRACKME_CAMERA_PHOTO is unset, which TestPhone.Start ensures. Only the Default
            // marker is there.
            Assert.Equal(new[] { MarkerType.Default }, markers.Select(m => m.MarkerType));

            var photo = Path.Combine(Directory.CreateTempSubdirectory().FullName, "photo.jpg");
            File.WriteAllText(photo, "jpeg");
            // With the variable pointing at a photo file, Camera adds a marker whose ImagePath
            // leads to a file with the photo's contents.
            System.Environment.SetEnvironmentVariable("TRACKME_CAMERA_PHOTO", photo);
            phone.Do("tap", "image button: Camera");
            phone.Do("tap", "image button: Fish");

            Assert.Equal(new[] { MarkerType.Default, MarkerType.Camera, MarkerType.Fish }, markers.Select(m => m.MarkerType));
            Assert.Equal("jpeg", File.ReadAllText(markers[1].ImagePath));
            // Fish is placed at the current fix, longitude 2.5.
            Assert.Equal(2.5, markers[2].Position.Longitude);
            phone.Do("tap", "button: Stop");
        }
    }
}
