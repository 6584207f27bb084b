// Stand-in for the cross-promotion ad server: a small HTTP/1.1 proxy-style server on 127.0.0.1 that serves ad.json and the ad images from a folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class AdServer
{
    public static TcpListener Start(string folder, int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(() => AcceptLoop(listener, folder));
        return listener;
    }

    private static async Task AcceptLoop(TcpListener listener, string folder)
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; } // listener stopped
            _ = Task.Run(() => Serve(client, folder));
        }
    }

    private static void Serve(TcpClient client, string folder)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                string requestLine = ReadHeaders(stream);
                int status = 404;
                byte[] body = new byte[0];
                string type = "text/plain";
                string path = PathOf(requestLine);
                string file = null;
                if (path == "/") file = "ad.json";
                else if (path != null && path.StartsWith("/upload/reklamlar/", StringComparison.Ordinal))
                {
                    string name = path.Substring("/upload/reklamlar/".Length);
                    if (name.Length > 0 && name.IndexOf('/') < 0 && name.IndexOf('\\') < 0 && name != "." && name != "..") file = name;
                }
                if (file != null && File.Exists(Path.Combine(folder, file)))
                {
                    status = 200;
                    body = File.ReadAllBytes(Path.Combine(folder, file));
                    type = file.EndsWith(".json", StringComparison.OrdinalIgnoreCase) ? "application/json" : "image/png";
                }
                string head = "HTTP/1.1 " + (status == 200 ? "200 OK" : "404 Not Found") + "\r\n" +
                              "Content-Type: " + type + "\r\n" +
                              "Content-Length: " + body.Length + "\r\n" +
                              "Connection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(body, 0, body.Length);
                stream.Flush();
            }
            catch (Exception) { }
        }
    }

    // Reads the request up to the blank line and returns its first line.
    private static string ReadHeaders(NetworkStream stream)
    {
        var sb = new StringBuilder();
        int b;
        while ((b = stream.ReadByte()) >= 0 && sb.Length < 65536)
        {
            sb.Append((char)b);
            if (sb.Length >= 4 && sb.ToString(sb.Length - 4, 4) == "\r\n\r\n") break;
        }
        string text = sb.ToString();
        int end = text.IndexOf("\r\n", StringComparison.Ordinal);
        return end < 0 ? text : text.Substring(0, end);
    }

    // Path of the request target, without query; accepts absolute-form and origin-form.
    private static string PathOf(string requestLine)
    {
        string[] parts = requestLine.Split(' ');
        if (parts.Length < 3 || parts[0] != "GET") return null;
        string target = parts[1];
        if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
        {
            int slash = target.IndexOf('/', "http://".Length);
            target = slash < 0 ? "/" : target.Substring(slash);
        }
        if (!target.StartsWith("/", StringComparison.Ordinal)) return null;
        int q = target.IndexOfAny(new[] { '?', '#' });
        if (q >= 0) target = target.Substring(0, q);
        return Uri.UnescapeDataString(target);
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
        TcpListener listener = Start(AppContext.BaseDirectory, port);
        Console.WriteLine("ads server on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Thread.Sleep(Timeout.Infinite);
    }
}
