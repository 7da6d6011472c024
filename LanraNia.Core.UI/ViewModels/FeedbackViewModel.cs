/*
 * Backs a feedback form: it exposes Subject, Description, Email and a fixed list of six feedback
 * options, and sends a FeedbackModel through Request when SendFeedbackCommand runs. Sending checks
 * input and connectivity, waits a second, gathers device, app and IP details, posts them, and
 * clears the form only on a 200 OK response. Each outcome shows one popup from PopUpMessages, and
 * NotBusy runs after every branch and after the catch, clearing the busy state set at the start.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Input;

using Xamarin.Essentials;
using Xamarin.Forms;

using LanraNia.Core.UI.Models;
using LanraNia.Core.UI.Services;
using LanraNia.Core.UI.Resources;

namespace LanraNia.Core.UI.ViewModels
{
    public class FeedbackViewModel : CoreViewModel
    {
        #region Private Properties **************************************************************
        public string _Subject;
        public string _Description;
        public string _Email;
        public List<string> _FeedbackList;
        #endregion ******************************************************************************

        #region Commands ************************************************************************
        #region Command: SendFeedbackCommand
        /// <summary>
        /// Returns a command that sends the feedback message to the web server
        /// This is primarily used as a backup feedback service on the app home screens
        /// </summary>
        public ICommand SendFeedbackCommand
        {
            // A new Command is built on every read; it calls SendFeedback, which starts
            // SendFeedbackAsync without awaiting it.
            get { return new Command(SendFeedback); }
        }
        #endregion
        #endregion ******************************************************************************

        #region Contructor ***********************************************************************
        public FeedbackViewModel()
        {
            // Filled once per instance from the Feedback resource strings.
            FeedbackList = new List<string>()
            {
                Feedback.Option1,
                Feedback.Option2,
                Feedback.Option3,
                Feedback.Option4,
                Feedback.Option5,
                Feedback.Option6
            };
        }
        #endregion ******************************************************************************

        #region Feedback ************************************************************************
        /// <summary>
        /// intermediary for this routine, unfortunately, this routine is called from a Command and will never get the attention from the UI, so we needed the async support
        /// </summary>
        void SendFeedback() { SendFeedbackAsync(); }

        /// <summary>
        /// This routines is async because the command above does not have the ability to use async/await and in order to use IsBusy
        /// </summary>
        public async void SendFeedbackAsync()
        {
            try
            {
                // Set before validation, so even the missing-info path shows the sending message
                // until NotBusy.
                Busy(Feedback.SendingFeedback);

                // Email is not checked, so feedback can be sent without one.
                if (!String.IsNullOrEmpty(this.Subject) && !String.IsNullOrEmpty(this.Description))
                {
                    // Only full internet access passes; Local, ConstrainedInternet, None and
                    // Unknown all lead to the NoInternet popup.
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        // Waits one second before building the payload, so the busy message stays
                        // up at least that long.
                        await System.Threading.Tasks.Task.Delay(1000);

                        // DeviceId reads the 'GeneratedDeviceId' preference and is empty when none
                        // was stored; the IP lookup is awaited inside this initializer, so its
                        // failure lands in the catch.
                        FeedbackModel feedback = new FeedbackModel() 
                        { 
                            DeviceId = Preferences.Get("GeneratedDeviceId", String.Empty), 
                            Platform = Device.RuntimePlatform, 
                            PackageName = AppInfo.PackageName, 
                            DeviceModel = DeviceInfo.Model, 
                            Manufacturer = DeviceInfo.Manufacturer, 
                            DeviceName = DeviceInfo.Name, 
                            Version = DeviceInfo.VersionString, 
                            Idiom = Device.Idiom.ToString(), 
                            DeviceType = 
                            DeviceInfo.DeviceType.ToString(), 
                            IpAddress = await LanraNia.Core.Helpers.NetworkHelper.GetIpAddress(), 
                            Subject = this.Subject, 
                            Description = this.Description, 
                            Email = this.Email 
                        };
                        // A new Request, and with it a new RequestService, is created for each
                        // send.
                        Request request = new Request();
                        // Any status other than 200 OK, including other 2xx codes such as 201,
                        // counts as failure and leaves the form filled.
                        if ((await request.SendFeedback(feedback)).StatusCode == HttpStatusCode.OK)
                        {
                            await PopUpMessages.FeedbackSent();
                            // Cleared only after the success popup is awaited, so every failure
                            // path keeps the text for another try.
                            Subject = String.Empty;
                            Description = String.Empty;
                            Email = String.Empty;
                        }
                        else { await PopUpMessages.FeedbackFailed(); }
                    }
                    else { await PopUpMessages.NoInternet(); }
                }
                else { await PopUpMessages.MissingInfo(); }
            }
            catch (Exception)
            {
                // Any exception inside the try, from the IP lookup, the POST or a popup, lands
                // here and turns into the generic error popup.
                await PopUpMessages.Exception();
            }

            NotBusy();
        }
        #endregion ******************************************************************************

        #region Public Properties ***************************************************************
        public string Subject
        {
            get { return _Subject; }
            set
            {
                _Subject = value;
                OnPropertyChanged(nameof(Subject));
            }
        }

        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public string Email
        {
            get { return _Email; }
            set
            {
                _Email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        /// <summary>
        /// Holds the six options set in the constructor; replacing the list notifies bindings, but
        /// changing its items does not.
        /// </summary>
        public List<string> FeedbackList
        {
            get { return _FeedbackList; }
            set
            {
                _FeedbackList = value;
                OnPropertyChanged(nameof(FeedbackList));
            }
        }
        #endregion ******************************************************************************
    }
}
