/*
 * Base view model holding state shared by pages: an ads toggle persisted in Preferences with a
 * derived height and margin, a busy flag and message with a busy popup, a title, app name and
 * version strings, and vibration helpers. Setters raise property-change notifications so bound
 * views refresh.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Essentials;
using Xamarin.Forms;

using LanraNia.Core.UI.Popup.Helpers;
using LanraNia.Core.UI.Popup.Pages;
using LanraNia.Core.UI.Popup.Services;
using LanraNia.Core.UI.Popup.Views;

namespace LanraNia.Core.UI.ViewModels
{
    public class CoreViewModel : ExtendedNotifyPropertyChanged
    {
        /// <summary>
        /// Holds the popup from the latest ShowBusyPopup call so CloseBusyPopup can close it; it is
        /// null until then.
        /// </summary>
        private BusyPopup _BusyPopup;

        private bool _IsBusy;
        private string _BusyMessage;

        private string title = string.Empty;

        private double _VibrateTime;

        #region TEST COMMANDS ***************************************************************
        #region Command: TestPopupCommand
        /// <summary>
        /// Returns a command that tests the popup messaging
        /// </summary>
        public ICommand TestPopupCommand
        {
            // A new Command is built on every read, so each binding gets its own instance.
            get { return new Command(TestPopup); }
        }

        /// <summary>
        /// shows a test popup message
        /// </summary>
        private void TestPopup(object obj)
        {
            PopupMessage.ShowMessage("This is a test popup message");
        }
        #endregion
        #endregion *****************************************************************************

        #region Ads Settings Provider ***********************************************************
        /// <summary>
        /// 80 while ads are shown, else 0.
        /// </summary>
        public decimal AdsHeight => ShowAds ? 80 : 0;

        public Thickness AdsMargin
        {
            get
            {
                if (!ShowAds)
                    return new Thickness(0);

                return new Thickness(0, 10);
            }
        }

        public bool ShowAds
        {
            get
            {
                // Defaults to true when the key was never saved, so ads show on first run.
                return Preferences.Get(nameof(ShowAds), true);
            }
            set
            {
                Preferences.Set(nameof(ShowAds), value);

                OnPropertyChanged(nameof(ShowAds));
                // AdsHeight and AdsMargin are computed from ShowAds with no backing fields, so
                // they must be notified here or bound layouts keep stale sizes.
                OnPropertyChanged(nameof(AdsHeight));
                OnPropertyChanged(nameof(AdsMargin));
            }
        }
        #endregion ******************************************************************************

        #region IsBusy Activity Indicator *******************************************************
        /// <summary>
        /// Used to toggle the activity indicator in various sections of the application' UI
        /// </summary>
        public bool IsBusy
        {
            get { return _IsBusy; }
            set
            {
                _IsBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Used to adjust the messaging on the BusyPopup
        /// </summary>
        public string BusyMessage
        {
            get { return _BusyMessage; }
            set
            {
                _BusyMessage = value;
                OnPropertyChanged(nameof(BusyMessage));
            }
        }

        /// <summary>
        /// Called when starting a process that takes time
        /// </summary>
        /// <param name="message"></param>
        public void Busy(string message = ". . .")
        {
            IsBusy = true;
            BusyMessage = message;
        }

        /// <summary>
        /// Called when ending a process that takes time
        /// </summary>
        public void NotBusy()
        {
            IsBusy = false;
            BusyMessage = "";
        }

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        public double VibrateTime
        {
            get { return _VibrateTime; }
            set
            {
                _VibrateTime = value;
                OnPropertyChanged(nameof(VibrateTime));
            }
        }

        public string Version { get { return "v" + AppInfo.VersionString; } }

        /// <summary>
        /// Strips platform suffixes from the app name, for example 'Notes.Android' or 'Notes.iOS'
        /// becomes 'Notes'.
        /// </summary>
        public string AppName { get { return AppInfo.Name.Replace(".Android", "").Replace(".iOS", "") ?? ""; } }

        /// <summary>
        /// Device vibration
        /// </summary>
        public void Vibrate()
        {
            // Every exception, including unsupported hardware, is swallowed so a vibration failure
            // never reaches the caller.
            try { Vibration.Vibrate(); }
            catch (FeatureNotSupportedException) { }
            catch (Exception) { }
        }

        /// <summary>
        /// Device vibration for single tap button
        /// </summary>
        public void ButtonTapFeedback()
        {
            // 50 is the duration in milliseconds, a short pulse for taps; failures are swallowed
            // as in Vibrate.
            try { Vibration.Vibrate(50); }
            catch (FeatureNotSupportedException) { }
            catch (Exception) { }
        }

        public void ShowBusyPopup()
        {
            // The popup binds to this view model to show BusyMessage; each call creates a new
            // popup and replaces the field.
            _BusyPopup = new BusyPopup { BindingContext = this };
            // PushAsync is not awaited, so this returns before the animated push completes.
            PopupNavigation.Instance.PushAsync(_BusyPopup, true);
        }

        public void CloseBusyPopup()
        {
            // Needs ShowBusyPopup to have run first, and closes only the most recent popup it
            // created.
            _BusyPopup.Close();
        }

        /// <summary>
        /// The IsBusy flag will be enabled for whatever method is within a RunMethod call
        /// </summary>
        public async Task RunMethod(Task action)
        {
            // RunMethod does not start the task; it only awaits it, so the busy flag covers just
            // the remaining wait.
            IsBusy = true;
            try
            {
                await action;
            }
            finally
            {
                // Runs even when the task faults, so the flag is cleared while the exception still
                // reaches the caller.
                IsBusy = false;
            }
        }
        #endregion *****************************************************************************
    }
}
