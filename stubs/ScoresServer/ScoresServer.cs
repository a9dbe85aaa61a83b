/*
 * Scores server stand-in: the game's own server can't be had, so this plain program takes its
 * place on 127.0.0.1. It keeps each posted player (by id: playername, record) in memory and answers
 * a post whose token matches its own with TOP;TIME;RANK: up to ten name:record pairs, highest record
 * first, joined by commas; the server's Unix time in seconds; the poster's place in the whole list
 * (1 = best). A post with another token gets an HTTP error (403).
 * Run: dotnet run --project stubs/ScoresServer -- --port 8080 --token local-token
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public sealed class ScoresServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string token;
    readonly List<(string id, string name, int record)> players = new List<(string, string, int)>();

    public ScoresServer(int port, string token)
    {
        this.token = token;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        int port = 8080;
        string token = "local-token";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--token") token = args[i + 1];
        }
        using var server = new ScoresServer(port, token);
        Console.WriteLine("Scores server on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (HttpListenerException) { return; }
            catch (ObjectDisposedException) { return; }
            var form = new Dictionary<string, string>();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
            }
            string reply = null;
            if (form.TryGetValue("token", out string posted) && posted == token) reply = Answer(form);
            else context.Response.StatusCode = 403;
            byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "wrong token");
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    // Requests are served one at a time, on the one serving thread.
    string Answer(Dictionary<string, string> form)
    {
        string id = form.GetValueOrDefault("id", "");
        int.TryParse(form.GetValueOrDefault("record", "0"), out int record);
        int at = players.FindIndex(p => p.id == id);
        var player = (id, form.GetValueOrDefault("playername", ""), record);
        if (at >= 0) players[at] = player;
        else players.Add(player);
        var ranked = players.OrderByDescending(p => p.record).ToList();
        string top = string.Join(",", ranked.Take(10).Select(p => p.name + ":" + p.record));
        int rank = ranked.FindIndex(p => p.id == id) + 1;
        return top + ";" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ";" + rank;
    }

    public void Dispose() { listener.Close(); }
}
