using System;
using Xamarin.Essentials;

namespace TrackMe.Helpers
{
    /// <summary>
    /// Wraps Xamarin.Essentials calls so an unsupported device or a platform error is swallowed
    /// instead of crashing the caller.
    /// </summary>
    public static class VibrationHelper
    {
        /// <summary>
        /// time is passed straight to Vibration.Vibrate; failures are ignored and never rethrown.
        /// </summary>
        public static void Vibrate(double time)
        {
            try
            {
                Vibration.Vibrate(time);
            }
            catch (FeatureNotSupportedException)
            {
                // Feature not supported on device
            }
            catch (Exception)
            {
                // Other error has occurred.
            }
        }

        /// <summary>
        /// Called from button taps, so any exception is dropped to keep the tap handler from
        /// throwing.
        /// </summary>
        public static void HapticFeedback(HapticFeedbackType feedbackType)
        {
            try
            {
                Xamarin.Essentials.HapticFeedback.Perform(feedbackType);
            }
            catch (FeatureNotSupportedException)
            {
                // Feature not supported on device
            }
            catch (Exception)
            {
                // Other error has occurred.
            }
        }
    }
}
