/*
 * Runs the feedback page against a stub server. xUnit builds a new instance for each test, so the
 * constructor starts a stub on a free port and points both service URLs at it, and Dispose kills
 * the stub and clears the URLs. One test sends a complete form and reads the stub's record file.
 * One checks the two failure popups, and one runs the host with no network.
 */
using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TrackMe.Tests
{
    public class FeedbackTests : IDisposable
    {
        private readonly int _Port = TestPhone.FreePort();
        private readonly string _File = Path.Combine(Directory.CreateTempSubdirectory().FullName, "feedback.jsonl");
        private readonly Process _Server;

        public FeedbackTests()
        {
            _Server = TestPhone.StartStub("FeedbackServer", $"{_Port} {_File}");
            // Reading the stub's first output line holds the constructor until the stub has
            // printed something, so no test posts before it is up.
            _Server.StandardOutput.ReadLine();
            Environment.SetEnvironmentVariable("FEEDBACK_API_URL", $"http://127.0.0.1:{_Port}/api/");
            // The IP lookup goes to the same stub, which is why the saved record's IpAddress is
            // expected to be 127.0.0.1.
            Environment.SetEnvironmentVariable("IP_LOOKUP_URL", $"http://127.0.0.1:{_Port}/?format=json");
        }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree, which includes the dotnet process that bash
            // started. Clearing the variables keeps later tests from reaching a dead port.
            _Server.Kill(true);
            Environment.SetEnvironmentVariable("FEEDBACK_API_URL", null);
            Environment.SetEnvironmentVariable("IP_LOOKUP_URL", null);
        }

        private static Host.Phone OpenFeedback(string description)
        {
            var phone = TestPhone.Start();
            phone.Run("open 4");
            phone.Do("tap", "picker Subject");
            phone.Do("tap", "item: Question");
            phone.Do("type", "editor", description);
            return phone;
        }

        [Fact]
        public void SendsFeedbackToTheService()
        {
            var phone = TestPhone.Start();
            phone.Run("open 4");
            Assert.Contains("Missing Information!", phone.Do("tap", "button: Send feedback"));
            phone.Do("tap", "button: OK");

            phone.Do("tap", "picker Subject");
            // Closing the picker without a choice leaves Subject empty, so its line ends right
            // after the colon.
            Assert.Contains("picker Subject: \n", phone.Do("tap", "button: Close"));
            phone.Do("tap", "picker Subject");
            phone.Do("tap", "item: Question");
            phone.Do("type", "editor", "How do I export a track?");
            phone.Do("type", "entry (E-mail", "me@example.org");

            var sent = phone.Do("tap", "button: Send feedback");
            Assert.Contains("Feedback sent!", sent);
            var cleared = phone.Do("tap", "button: OK");
            Assert.Contains("picker Subject: \n", cleared);
            Assert.Contains("editor (Tell us more...): \n", cleared);

            // Assert.Single requires exactly one line in the file, that is, one JSON record for
            // the one successful send.
            var feedback = JObject.Parse(Assert.Single(File.ReadAllLines(_File)));
            Assert.Equal("Question", (string)feedback["Subject"]);
            Assert.Equal("How do I export a track?", (string)feedback["Description"]);
            Assert.Equal("me@example.org", (string)feedback["Email"]);
            Assert.Equal("127.0.0.1", (string)feedback["IpAddress"]);
            Assert.Equal("Android", (string)feedback["Platform"]);
            Assert.Equal(Environment.MachineName, (string)feedback["DeviceName"]);
            Assert.False(string.IsNullOrEmpty((string)feedback["DeviceId"]));
        }

        [Fact]
        public void AFailedSendKeepsTheText()
        {
            // A path the stub doesn't serve gets a failing answer, which shows the feedback-failed
            // popup. Killing the stub below makes the send throw instead, which shows the general
            // exception popup. Both keep the typed text.
            Environment.SetEnvironmentVariable("FEEDBACK_API_URL", $"http://127.0.0.1:{_Port}/missing");
            var phone = OpenFeedback("Rejected");
            var failed = phone.Do("tap", "button: Send feedback");
            Assert.Contains("please try sending your feedback again", failed);
            Assert.Contains("Rejected", phone.Do("tap", "button: OK"));

            _Server.Kill(true);
            _Server.WaitForExit();
            var thrown = phone.Do("tap", "button: Send feedback");
            Assert.Contains("please try your action again", thrown);
            Assert.Contains("Rejected", phone.Do("tap", "button: OK"));
            Assert.False(File.Exists(_File));
        }

        [Fact]
        public void WithoutANetworkItSaysSo()
        {
            Environment.SetEnvironmentVariable("TRACKME_DATA", Directory.CreateTempSubdirectory("trackme").FullName);
            // The host runs as its own process under unshare -rn, in a new network namespace with
            // no usable network, and inherits the fresh TRACKME_DATA set above. Its input opens
            // page 4, fills the form by element number and taps element 4, Send feedback.
            var host = TestPhone.StartStub("TrackMe.Host", "", "unshare -rn");
            host.StandardInput.Write("open 4\ntap 1\ntap 3\ntype 2 Offline\ntap 4\nquit\n");
            host.StandardInput.Close();
            var output = host.StandardOutput.ReadToEnd();

            Assert.Contains("This device is not connected to the internet!", output);
        }
    }
}
