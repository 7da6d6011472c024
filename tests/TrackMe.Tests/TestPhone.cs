using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using TrackMe.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrackMe.Tests
{
    /// <summary>
    /// Starts the app through the host's own start, in a fresh data folder.
    /// </summary>
    public static class TestPhone
    {
        public static Phone Start(string theme = null)
        {
            Environment.SetEnvironmentVariable("TRACKME_DATA", Directory.CreateTempSubdirectory("trackme").FullName);
            Environment.SetEnvironmentVariable("TRACKME_THEME", theme);
            Environment.SetEnvironmentVariable("TRACKME_CAMERA_PHOTO", null);
            return Phone.Start();
        }

        /// <summary>
        /// Types each command as a user would, reading the screen first; returns the last screen.
        /// </summary>
        public static string Run(this Phone phone, params string[] commands)
        {
            foreach (var command in commands)
            {
                phone.Screen();
                phone.Execute(command);
            }

            return phone.Screen();
        }

        /// <summary>
        /// Acts on the numbered element whose line holds text, e.g. Do("tap", "button: Start").
        /// </summary>
        public static string Do(this Phone phone, string command, string text, string typed = null)
        {
            var line = phone.Screen().Split('\n').First(l => l.Contains(text) && l.Contains("["));
            var number = Regex.Match(line, @"\[(\d+)\]").Groups[1].Value;
            phone.Execute(typed == null ? $"{command} {number}" : $"{command} {number} {typed}");
            return phone.Screen();
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts a program of stubs/ (built with the tests, in their configuration).
        /// </summary>
        public static Process StartStub(string name, string arguments, string prefix = "")
        {
            var output = new DirectoryInfo(AppContext.BaseDirectory);
            var folder = output;
            while (!File.Exists(Path.Combine(folder.FullName, "TrackMe.slnx")))
                folder = folder.Parent;
            var program = Path.Combine(folder.FullName, "stubs", name, "bin", output.Parent.Name, output.Name, name + ".dll");

            var start = new ProcessStartInfo("bash", $"-c \"{prefix} dotnet {program} {arguments}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            return Process.Start(start);
        }
    }
}
