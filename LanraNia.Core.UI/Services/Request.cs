/*
 * Wraps a RequestService created per instance, pointed at the FEEDBACK_API_URL environment
 * variable or a fallback address, and posts feedback to its 'feedback' route.
 */
using LanraNia.Core.Models;
using LanraNia.Core.UI.Models;
using System;
using System.Threading.Tasks;

namespace LanraNia.Core.UI.Services
{
    public class Request
    {
        private RequestService _api;
        private string _BaseAddressString = Environment.GetEnvironmentVariable("FEEDBACK_API_URL") ?? "https://feedback-api.example/api/";
        private string _TempAuthKey = "YOUR_AUTH_KEY";

        public Request()
        {
            _api = new RequestService(_BaseAddressString, _TempAuthKey);
        }

        public async Task<ResponseModel> SendFeedback(FeedbackModel feedback)
        {
            // Callers treat the response as success only when its StatusCode is 200 OK.
            return await _api.Post<FeedbackModel>(feedback, "feedback");
        }
    }
}
