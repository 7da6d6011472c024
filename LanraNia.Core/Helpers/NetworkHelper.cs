/*
 * Asks an HTTP JSON service for the public IP address it sees and returns that address, or an
 * empty string when the response body is empty.
 */
using System.Net.Http;
using System.Threading.Tasks;
using LanraNia.Core.Models;
using Newtonsoft.Json;

namespace LanraNia.Core.Helpers
{
    public static class NetworkHelper
    {
        /// <summary>
        /// Gets the ip address.
        /// </summary>
        /// <returns>The ip address.</returns>
        public static async Task<string> GetIpAddress()
        {
            string ip = string.Empty;

            using (var client = new HttpClient())
            {
                // The IP_LOOKUP_URL environment variable, when set, replaces the default ipify
                // endpoint.
                var response = await (await client.GetAsync(System.Environment.GetEnvironmentVariable("IP_LOOKUP_URL") ?? "https://api.ipify.org/?format=json"))?.Content?.ReadAsStringAsync();

                if (!string.IsNullOrEmpty(response))
                {
                    var ipResult = JsonConvert.DeserializeObject<IpResult>(response);

                    // This can set ip to null when the JSON holds no ip value.
                    ip = ipResult?.Ip;
                }

                return ip;
            }
        }
    }
}
