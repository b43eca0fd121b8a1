// Stand-in for the game's community web server: serves the levels, solutions and users of a seed
// data file (seed.json beside it) on 127.0.0.1, in the reply format the game parses (fields
// separated by '\0', a reply ending with '\0'), blank placeholder images, a one-time key, and the
// publishing of a solution encrypted with that key. Start: dotnet run --project stubs/CommunityServer -- PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class CommunityServer
{
    public class User { public int id { get; set; } public string name { get; set; } public string picture { get; set; } }
    public class Level
    {
        public int id { get; set; } public string title { get; set; } public string desc { get; set; } public string level { get; set; }
        public double rating { get; set; } public int plays { get; set; } public int userId { get; set; } public long time { get; set; }
    }
    public class Solution
    {
        public int id { get; set; } public string title { get; set; } public string solution { get; set; } public double rating { get; set; }
        public int plays { get; set; } public int stateCount { get; set; } public int userId { get; set; } public int chapter { get; set; }
        public int level { get; set; } public long time { get; set; }
    }
    public class Seed { public List<User> users { get; set; } public List<Level> levels { get; set; } public List<Solution> solutions { get; set; } }

    const int PAGE = 10;
    /// <summary>The user a published solution is credited to.</summary>
    public const int PlayerId = 1;
    // a 1x1 white PNG
    static readonly byte[] Blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/x8AAwMCAO+ip1sAAAAASUVORK5CYII=");

    readonly Seed data;
    readonly HashSet<string> keys = new HashSet<string>();
    readonly HttpListener listener = new HttpListener();
    public int Port { get; }
    /// <summary>The paths asked, in order.</summary>
    public readonly List<string> Requests = new List<string>();

    public CommunityServer(int port, string seedFile = null)
    {
        Port = port;
        seedFile ??= Path.Combine(AppContext.BaseDirectory, "seed.json");
        data = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedFile));
        data.users.Add(new User { id = PlayerId, name = Environment.GetEnvironmentVariable("PLAYER_NAME") ?? "Player", picture = "http://community.example/images/users/1.jpg" });
    }

    public static int Main(string[] args)
    {
        var server = new CommunityServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
        server.Start();
        Console.WriteLine($"community server on http://127.0.0.1:{server.Port}/ (Ctrl+C stops)");
        Task.Delay(-1).Wait();
        return 0;
    }

    public void Start()
    {
        listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch { break; }
                Handle(ctx);
            }
        });
    }

    public void Stop() => listener.Close();

    void Handle(HttpListenerContext ctx)
    {
        int status = 200;
        byte[] body;
        try
        {
            body = Reply(ctx.Request) ?? throw new KeyNotFoundException();
        }
        catch (KeyNotFoundException) { status = 404; body = Encoding.UTF8.GetBytes("not found"); }
        catch (Exception) { status = 400; body = Encoding.UTF8.GetBytes("bad request"); }
        ctx.Response.StatusCode = status;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }

    static string Fields(params object[] fields) =>
        string.Concat(fields.Select(f => Convert.ToString(f, System.Globalization.CultureInfo.InvariantCulture) + "\0"));

    User UserOf(int id) => data.users.FirstOrDefault(u => u.id == id) ?? new User { id = id, name = "?", picture = "" };

    byte[] Reply(HttpListenerRequest request)
    {
        var path = request.Url.AbsolutePath;
        lock (Requests) Requests.Add(path);
        if (path.EndsWith(".jpg")) return Blank;
        int at = path.IndexOf("/ajax/");
        if (at < 0) return null;
        var parts = path.Substring(at + 6).Split('/');
        var args = parts.Length > 1 ? parts[1].Split(',') : new string[0];
        string text;
        lock (data)
        {
            switch (parts[0])
            {
                case "listing": text = Listing(args[0], int.Parse(args[1]), int.Parse(args[2])); break;
                case "getlevel": text = GetLevel(int.Parse(args[0])); break;
                case "solutionlisting": text = SolutionListing(args[0], int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3])); break;
                case "getsolution": text = GetSolution(int.Parse(args[0])); break;
                case "init": text = NewKey(); break;
                case "publishsolution": text = Publish(request); break;
                default: return null;
            }
        }
        return Encoding.UTF8.GetBytes(text);
    }

    string Listing(string sort, int page, int userId)
    {
        var levels = data.levels.Where(l => userId == 0 || l.userId == userId);
        levels = sort switch
        {
            "time" => levels.OrderByDescending(l => l.time),
            "score" => levels.OrderByDescending(l => l.rating),
            "popularity" => levels.OrderByDescending(l => l.plays),
            _ => throw new ArgumentException(sort)
        };
        var list = levels.ToList();
        var sb = new StringBuilder(Fields(list.Count));
        foreach (var l in list.Skip(page * PAGE).Take(PAGE))
        {
            var u = UserOf(l.userId);
            sb.Append(Fields(l.id, l.title, l.desc, l.rating, l.plays, u.id, u.name, u.picture));
        }
        return sb.ToString();
    }

    string GetLevel(int id)
    {
        var l = data.levels.FirstOrDefault(x => x.id == id) ?? throw new KeyNotFoundException();
        l.plays++;
        var u = UserOf(l.userId);
        return Fields(l.id, l.title, l.desc, l.level, l.rating, l.plays, u.id, u.name);
    }

    string SolutionListing(string sort, int page, int chapter, int level)
    {
        var solutions = data.solutions.Where(s => s.chapter == chapter && s.level == level);
        solutions = sort switch
        {
            "time" => solutions.OrderByDescending(s => s.time),
            "score" => solutions.OrderByDescending(s => s.rating),
            "complexity" => solutions.OrderBy(s => s.stateCount),
            _ => throw new ArgumentException(sort)
        };
        var list = solutions.ToList();
        var sb = new StringBuilder(Fields(list.Count));
        foreach (var s in list.Skip(page * PAGE).Take(PAGE))
        {
            var u = UserOf(s.userId);
            sb.Append(Fields(s.id, s.title, s.rating, s.stateCount, u.id, u.name, u.picture));
        }
        return sb.ToString();
    }

    string GetSolution(int id)
    {
        var s = data.solutions.FirstOrDefault(x => x.id == id) ?? throw new KeyNotFoundException();
        s.plays++;
        var u = UserOf(s.userId);
        return Fields(s.id, s.title, s.solution, s.rating, s.plays, u.id, u.name);
    }

    string NewKey()
    {
        var key = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
        keys.Add(key);
        return key;
    }

    /// <summary>Decrypts with one of the keys given out (MyEncrypt's scheme: AES-CBC keyed by the
    /// SHA-256 of the key, the IV before the cipher text, Base64) and keeps the solution.</summary>
    string Publish(HttpListenerRequest request)
    {
        var form = new StreamReader(request.InputStream).ReadToEnd();
        var field = form.Split('&').Select(p => p.Split('=', 2)).First(p => p[0] == "data")[1];
        var cipher = Convert.FromBase64String(WebUtility.UrlDecode(field));
        string plain = null;
        foreach (var key in keys.ToArray())
        {
            try
            {
                using var aes = Aes.Create();
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
                plain = Encoding.UTF8.GetString(aes.DecryptCbc(cipher.AsSpan(16), cipher.AsSpan(0, 16)));
                keys.Remove(key);
                break;
            }
            catch (CryptographicException) { }
        }
        if (plain == null) throw new ArgumentException("no key opens it");
        var f = plain.Split('\0');
        string title = f[0], solution = f[1];
        int chapter = int.Parse(f[3]), level = int.Parse(f[4]);
        if (data.solutions.Any(s => s.chapter == chapter && s.level == level && s.solution == solution)) return "NO4";
        var added = new Solution
        {
            id = data.solutions.Max(s => s.id) + 1, title = title, solution = solution, chapter = chapter, level = level,
            userId = PlayerId, time = long.Parse(f[2]), stateCount = CountStates(solution)
        };
        data.solutions.Add(added);
        return "OK\n" + added.id;
    }

    /// <summary>States in a solution: one type byte each in its second block.</summary>
    static int CountStates(string solution)
    {
        var r = new BinaryReader(new MemoryStream(Convert.FromBase64String(solution.Split('\n')[1])));
        int count = 0;
        void State()
        {
            if (r.ReadByte() == 255) r.ReadByte();
            count++;
            for (int i = 0; i < 4; i++)
            {
                int dest = r.ReadUInt16();
                if (dest == 0) continue;
                if (dest - 1 >= count) State();
                r.ReadByte();
            }
        }
        while (r.ReadUInt16() != 0) State();
        return count;
    }
}
