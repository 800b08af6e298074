// Stand-in for the online backup server: listens on loopback, keeps the last body PUT to it in a file
// and gives it back on GET. Usage: BackupServer PORT [FILE]
using System;
using System.IO;
using System.Net;
using System.Threading;

/// <summary>
/// Start returns the live listener while a background thread serves requests one by one; any
/// non-PUT method reads the file, and gets 404 before the file exists.
/// </summary>
public static class BackupServer
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args.Length > 1 ? args[1] : "backup.json");
        Console.WriteLine("Backup server on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string file)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                using (context.Response)
                {
                    if (context.Request.HttpMethod == "PUT")
                    {
                        using (var reader = new StreamReader(context.Request.InputStream)) File.WriteAllText(file, reader.ReadToEnd());
                    }
                    else if (File.Exists(file))
                    {
                        byte[] body = File.ReadAllBytes(file);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else context.Response.StatusCode = 404;
                }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }
}
