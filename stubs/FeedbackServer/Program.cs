// Stand-in for the feedback web service and the IP-lookup service (stubs/, see README), on
// 127.0.0.1. Usage: FeedbackServer PORT FILE
//   POST .../feedback  takes a FeedbackModel as JSON: 401 without the AuthKey header, 400 without
//                      Subject and Description, else appends it as one JSON line to FILE and
//                      answers 200.
//   GET  anything      answers {"ip":"<the caller's address>"}.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

var port = int.Parse(args[0]);
var file = args[1];
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"listening on http://127.0.0.1:{port}/");

while (true)
{
    var context = listener.GetContext();
    var request = context.Request;
    var response = context.Response;
    string body = "";

    if (request.HttpMethod == "GET")
    {
        body = JsonSerializer.Serialize(new { ip = request.RemoteEndPoint.Address.ToString() });
    }
    else if (request.HttpMethod == "POST" && request.Url.AbsolutePath.TrimEnd('/').EndsWith("/feedback"))
    {
        using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
        var json = reader.ReadToEnd();
        if (string.IsNullOrEmpty(request.Headers["AuthKey"]))
            response.StatusCode = 401;
        else if (!IsFeedback(json))
            response.StatusCode = 400;
        else
            File.AppendAllText(file, JsonSerializer.Serialize(JsonDocument.Parse(json).RootElement) + Environment.NewLine);
    }
    else
    {
        response.StatusCode = 404;
    }

    var bytes = Encoding.UTF8.GetBytes(body);
    response.ContentType = "application/json";
    response.OutputStream.Write(bytes);
    response.Close();
    Console.WriteLine($"{request.HttpMethod} {request.Url.AbsolutePath} {response.StatusCode}");
}

static bool IsFeedback(string json)
{
    try
    {
        var root = JsonDocument.Parse(json).RootElement;
        return root.ValueKind == JsonValueKind.Object
            && root.TryGetProperty("Subject", out var subject) && !string.IsNullOrEmpty(subject.GetString())
            && root.TryGetProperty("Description", out var description) && !string.IsNullOrEmpty(description.GetString());
    }
    catch (Exception)
    {
        return false;
    }
}
