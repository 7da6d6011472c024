using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using LanraNia.Core.Models;
using Newtonsoft.Json;

namespace LanraNia.Core.UI.Services
{
    /// <summary>
    /// Posts JSON to endpoints under one base address, with the auth key in the "AuthKey" header.
    /// </summary>
    public class RequestService
    {
        public const string AuthKeyHeader = "AuthKey";

        private readonly string _BaseAddress;
        private readonly string _AuthKey;

        public RequestService(string baseAddress, string authKey)
        {
            _BaseAddress = baseAddress;
            _AuthKey = authKey;
        }

        /// <summary>
        /// A request that can't be made comes back with Exception set instead of throwing.
        /// </summary>
        public async Task<ResponseModel> Post<T>(T data, string endpoint)
        {
            try
            {
                using (var client = new HttpClient())
                using (var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json"))
                {
                    client.DefaultRequestHeaders.Add(AuthKeyHeader, _AuthKey);
                    var response = await client.PostAsync(_BaseAddress + endpoint, content);

                    return new ResponseModel { StatusCode = response.StatusCode, ErrorCode = (int)response.StatusCode };
                }
            }
            catch (Exception ex)
            {
                return new ResponseModel { Exception = ex };
            }
        }
    }
}
