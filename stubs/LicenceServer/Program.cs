// Stands in for the product's licence (registration) server that RegisterClientBll asks
// (appSettings "LicenceServerURL"). It answers every check, registration and registration-code
// request with refusal code 1, so the install stays unregistered.
// Usage: dotnet LicenceServerStandIn.dll [--port 8031]
using System.Net;
using System.Text;

int port = 8031;
for (int i = 0; i < args.Length - 1; i++)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1]);
}

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"licence server stand-in on 127.0.0.1:{port} (refuses every request)");
while (true)
{
    HttpListenerContext context = listener.GetContext();
    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
    {
        reader.ReadToEnd();
    }
    byte[] answer = Encoding.UTF8.GetBytes("1");
    context.Response.ContentType = "text/plain; charset=utf-8";
    context.Response.ContentLength64 = answer.Length;
    context.Response.OutputStream.Write(answer, 0, answer.Length);
    context.Response.Close();
}
