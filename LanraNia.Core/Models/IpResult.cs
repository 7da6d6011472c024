namespace LanraNia.Core.Models
{
    /// <summary>
    /// Ip result.
    /// </summary>
    public class IpResult
    {
        /// <summary>
        /// Gets or sets the ip.
        /// </summary>
        /// <value>The ip.</value>
        public string Ip { get; set; }
    }
}
