/*
 * Checks three helpers directly, with no phone. These are JSON file round trips and their errors,
 * linear value mapping, and RequestService posting to a local HttpListener that answers one
 * request and is then stopped.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using LanraNia.Core.Helpers;
using LanraNia.Core.Net.Utils;
using LanraNia.Core.UI.Services;
using Xunit;

namespace TrackMe.Tests
{
    public class LibraryTests
    {
        public class Sample
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void JsonFileSavesAndLoadsAnObject()
        {
            var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "sample.json");
            JsonFile.Create<Sample>(path, new Sample { Name = "walk", Count = 3 });

            var loaded = JsonFile.Load<Sample>(path);

            Assert.Equal("walk", loaded.Name);
            Assert.Equal(3, loaded.Count);
            Assert.Throws<FileNotFoundException>(() => JsonFile.Load<Sample>(path + ".missing"));
            // A value that isn't a Sample throws InvalidCastException. The next line shows that
            // the file from the earlier Create is still readable as it was.
            Assert.Throws<InvalidCastException>(() => JsonFile.Create<Sample>(path, (object)"walk"));
            Assert.Equal("walk", JsonFile.Load<Sample>(path).Name);
            // Create doesn't make missing folders, so a missing parent gives
            // DirectoryNotFoundException.
            Assert.Throws<DirectoryNotFoundException>(() => JsonFile.Create<Sample>(Path.Combine(path + ".missing", "sample.json"), new Sample()));
        }

        [Fact]
        public void MapValueMapsLinearlyAndRejectsAnEmptySourceRange()
        {
            // 5 is halfway through 0..10, so the result is 100 + 0.5 × 100 = 150. 15 maps to 250,
            // beyond the target range, because the result is not clamped.
            Assert.Equal(150m, ValueHelper.MapValue(5, 0, 10, 100, 200));
            Assert.Equal(250m, ValueHelper.MapValue(15, 0, 10, 100, 200));
            // A source range from 1 to 1 has width 0, and dividing by it throws.
            Assert.Throws<DivideByZeroException>(() => ValueHelper.MapValue(5, 1, 1, 100, 200));
        }

        [Fact]
        public async Task RequestServicePostsJsonWithTheKeyAndReportsFailures()
        {
            var port = TestPhone.FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var service = new RequestService($"http://127.0.0.1:{port}/api/", "secret");

            // Post isn't awaited until the listener has taken the request and answered 202.
            var posting = service.Post(new { Subject = "Hello" }, "feedback");
            var context = await listener.GetContextAsync();
            var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
            context.Response.StatusCode = 202;
            context.Response.Close();
            var response = await posting;

            // The path is the base URL's /api/ with "feedback" appended, and the key arrives in
            // the AuthKeyHeader header.
            Assert.Equal("/api/feedback", context.Request.Url.AbsolutePath);
            Assert.Equal("secret", context.Request.Headers[RequestService.AuthKeyHeader]);
            Assert.Equal("{\"Subject\":\"Hello\"}", body);
            Assert.Equal(HttpStatusCode.Accepted, response.StatusCode);
            Assert.Null(response.Exception);

            listener.Stop();
            var failed = await service.Post(new { Subject = "Hello" }, "feedback");
            // Against a stopped listener, the failure is returned in Exception rather than thrown.
            Assert.NotNull(failed.Exception);
        }
    }
}
