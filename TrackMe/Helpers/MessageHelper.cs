/*
 * Declares an internal class whose only member is an empty constructor.
 */
namespace TrackMe.Helpers
{
    class MessageHelper
    {
        public MessageHelper()
        {
        }
    }
}
