/*
 * Subclasses the Forms button so each click also requests long-press haptic feedback through
 * VibrationHelper, which swallows any error it raises.
 */
using System;
using TrackMe.Helpers;
using Xamarin.Forms;
using XF = Xamarin.Forms;

namespace TrackMe.Controls
{
    public class Button : XF.Button
    {
        public Button()
        {
            Clicked += Button_Clicked;
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            VibrationHelper.HapticFeedback(Xamarin.Essentials.HapticFeedbackType.LongPress);
        }
    }
}
