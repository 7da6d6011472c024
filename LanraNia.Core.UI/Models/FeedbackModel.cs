/*
 * Data object posted to the feedback endpoint, carrying app and device identification, the
 * sender's IP address, and the user's subject, description and email.
 */
namespace LanraNia.Core.UI.Models
{
    public class FeedbackModel
    {
        public string DeviceId { get; set; }
        public string Platform { get; set; }
        public string PackageName { get; set; }

        // device and software versions
        public string DeviceModel { get; set; }
        public string Manufacturer { get; set; }
        public string DeviceName { get; set; }
        public string Version { get; set; }

        public string Idiom { get; set; }
        public string DeviceType { get; set; }

        /// <summary>
        /// Filled from NetworkHelper.GetIpAddress when the form is sent.
        /// </summary>
        public string IpAddress { get; set; }

        // feedback info
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Email { get; set; }
    }
}
