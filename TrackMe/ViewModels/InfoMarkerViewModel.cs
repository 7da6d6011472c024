/*
 * Backs the page for writing an Info marker's text. The position and callback are captured when
 * the page is created. Done adds the marker to the current outing, calls back and closes, while
 * Cancel only closes. Closing pops the top modal page, which is expected to be this page.
 */
using System;
using System.Windows.Input;
using LanraNia.Core.UI.ViewModels;
using TrackMe.Models;
using TrackMe.Services;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace TrackMe.ViewModels
{
    /// <summary>
    /// Done adds an Info marker with the typed text and calls the action; Cancel adds none.
    /// </summary>
    public class InfoMarkerViewModel : CoreViewModel
    {
        private readonly Position _Position;
        /// <summary>
        /// Invoked only from Done, after the marker is added, so the caller can refresh and see the
        /// new marker.
        /// </summary>
        private readonly Action _ActionResult;
        private string _Info;

        public InfoMarkerViewModel(Position position, Action actionResult)
        {
            _Position = position;
            _ActionResult = actionResult;
        }

        public string Info
        {
            get { return _Info; }
            set { SetProperty(ref _Info, value); }
        }

        /// <summary>
        /// Builds a new Command on each read.
        /// </summary>
        public ICommand DoneCommand => new Command(Done);

        public ICommand CancelCommand => new Command(Close);

        private void Done()
        {
            // Info is null if nothing was typed, so the marker is added with no text. AddMarker
            // ignores the call when no outing is running.
            TrackingService.Current.AddMarker(MarkerType.Info, _Position, Info);
            _ActionResult?.Invoke();
            Close();
        }

        public async void Close()
        {
            await Application.Current.MainPage.Navigation.PopModalAsync(false);
        }
    }
}
