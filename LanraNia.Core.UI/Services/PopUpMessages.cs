/*
 * Static helpers that each show one titled popup for billing, feedback, connectivity or error
 * situations, with title and message text taken from the PopupMessage resources. Most methods
 * route through DisplayMessage, which adds the OK button label, so awaiting any of them waits for
 * the popup call to finish.
 */
using System;
using System.Threading.Tasks;

using LanraNia.Core.UI.Resources;

namespace LanraNia.Core.UI.Services
{
    public static class PopUpMessages
    {
        #region Billing and Feedback Pop Up Messages ********************************************
        #region Unsuccessful Billing Charge
        public static async Task BillingUnsuccessful()
        {
            await DisplayMessage(PopupMessage.BillingUnssuccessful_Title, PopupMessage.BillingUnssuccessful_Message);
        }
        #endregion

        #region Successful Billing Charge
        public static async Task BillingSuccessful()
        {
            await DisplayMessage(PopupMessage.BillingSuccessful_Title, PopupMessage.BillingSuccessful_Message);
        }
        #endregion

        #region Feedback Send Success
        public static async Task FeedbackSent()
        {
            // Shown after a 200 OK feedback response, before the form is cleared.
            await DisplayMessage(PopupMessage.FeedbackSuccessful_Title, PopupMessage.FeedbackSuccessful_Message);
        }
        #endregion

        #region Feedback Send Failure
        public static async Task FeedbackFailed()
        {
            // FeedbackViewModel shows this when the feedback POST returns any status other than
            // 200 OK.
            await DisplayMessage(PopupMessage.FeedbackUnsuccessful_Title, PopupMessage.FeedbackUnsuccessful_Message);
        }
        #endregion
        #endregion ******************************************************************************

        #region General Messaging ***************************************************************
        #region Generic App Error
        /// <summary>
        /// FeedbackViewModel shows this for any exception thrown while sending feedback.
        /// </summary>
        public static async Task Exception()
        {
            await DisplayMessage(PopupMessage.Exception_Title, PopupMessage.Exception_Message);
        }
        #endregion

        #region No Network
        /// <summary>
        /// Shown when Connectivity reports anything short of full internet access.
        /// </summary>
        public static async Task NoInternet()
        {
            await DisplayMessage(PopupMessage.NoInternet_Title, PopupMessage.NoInternet_Message);
        }
        #endregion

        #region Missing Information
        /// <summary>
        /// Shown when the feedback subject or description is empty.
        /// </summary>
        public static async Task MissingInfo()
        {
            await DisplayMessage(PopupMessage.MissingInfo_Title, PopupMessage.MissingInfo_Message);
        }
        #endregion

        #region Custom Message
        public static async Task CustomMessage(string message)
        {
        }
        #endregion

        #region Test Message
        /// <summary>
        /// Takes title and message directly instead of resource strings, so the text is shown
        /// exactly as passed.
        /// </summary>
        public static async Task TestMessage(string title, string message)
        {
            await DisplayMessage(title, message);
        }
        #endregion
        #endregion ******************************************************************************

        #region DisplayMessage ******************************************************************
        /// <summary>
        /// Handles all displaying of messages
        /// </summary>
        private static async Task DisplayMessage(string title, string message)
        {
            // The helper takes the message first and the title second, the reverse of this
            // method's parameters, then the button label.
            await Popup.Helpers.PopupMessage.ShowMessage(message, title, PopupMessage.Button_OK);
        }
        #endregion ******************************************************************************
    }
}
