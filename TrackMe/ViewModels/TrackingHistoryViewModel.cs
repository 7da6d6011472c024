/*
 * Lists the saved outing files and acts on them. LoadHistory rebuilds the list from the history
 * folder. A tap loads a file's JSON into a TrackingSession and opens it on a MapPage. Delete
 * removes the file and then reloads, so the list matches the folder again.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using LanraNia.Core.Net.Utils;
using LanraNia.Core.UI.ViewModels;
using TrackMe.Services;
using TrackMe.Views;
using Xamarin.Forms;

namespace TrackMe.ViewModels
{
    /// <summary>
    /// The saved outings, newest first; a tap opens one on the map, Delete removes its file.
    /// </summary>
    public class TrackingHistoryViewModel : CoreViewModel
    {
        public ObservableCollection<FileInfo> HistoryTracks { get; } = new ObservableCollection<FileInfo>();

        public ICommand HistoryFileTappedCommand => new Command<FileInfo>(async file =>
        {
            // The file is read on each tap, so the map always shows the file's current content.
            var trackingSession = JsonFile.Load<TrackingSession>(file.FullName);
            await Application.Current.MainPage.Navigation.PushModalAsync(new MapPage(trackingSession), false);
        });

        public ICommand DeleteHistoryFileCommand => new Command<FileInfo>(file =>
        {
            file.Delete();
            // A full reload follows each delete rather than removing just one entry.
            LoadHistory();
        });

        public void LoadHistory()
        {
            // Cleared first, so a missing folder leaves an empty list instead of stale entries.
            HistoryTracks.Clear();

            var folder = new DirectoryInfo(TrackingService.HistoryFolder);
            if (!folder.Exists)
                return;

            // Newest first by creation time. The name breaks ties, and because Stop names files by
            // start time, a descending name also means the later start comes first.
            foreach (var file in folder.GetFiles("*.json").OrderByDescending(f => f.CreationTime).ThenByDescending(f => f.Name))
                HistoryTracks.Add(file);
        }
    }
}
