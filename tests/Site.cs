using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The running site (CAP_URL, default http://127.0.0.1:8080) and its database.</summary>
static class Site
{
    static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("CAP_URL") ?? "http://127.0.0.1:8080"), Timeout = TimeSpan.FromMinutes(3) };
    const string Db = "Host=127.0.0.1;Database=cap;Username=cap;Password=cap";
    static readonly Dictionary<string, string> Proxies = new Dictionary<string, string>();

    /// <summary>GETs a page: it must compile and render.</summary>
    public static string Page(string path)
    {
        var response = Http.GetAsync(path).Result;
        string html = response.Content.ReadAsStringAsync().Result;
        Assert.True(response.IsSuccessStatusCode, path + " answered " + (int)response.StatusCode + ": " + html);
        Assert.DoesNotContain("Compilation Error", html);
        return html;
    }

    /// <summary>POSTs a form (an upload, say) and returns the answer's text.</summary>
    public static string Post(string path, HttpContent content)
    {
        var response = Http.PostAsync(path, content).Result;
        Assert.True(response.IsSuccessStatusCode, path + " answered " + (int)response.StatusCode);
        return response.Content.ReadAsStringAsync().Result;
    }

    /// <summary>Calls an Ajax method of the type the page registers, as its proxy script does; returns the answer.</summary>
    public static JsonElement Call(string page, string type, string method, object args)
    {
        if (!Proxies.TryGetValue(page + type, out string url))
            Proxies[page + type] = url = Regex.Match(Page(page), "src=\"(/ajax/" + type + ",[^\"]+)\"").Groups[1].Value;
        var response = Http.PostAsync(url + "?method=" + method, new StringContent(JsonSerializer.Serialize(args), Encoding.UTF8, "application/json")).Result;
        return JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
    }

    /// <summary>The value of a call that must succeed, as text.</summary>
    public static string Value(string page, string type, string method, object args)
    {
        JsonElement answer = Call(page, type, method, args);
        Assert.True(answer.GetProperty("error").ValueKind == JsonValueKind.Null, answer.ToString());
        JsonElement value = answer.GetProperty("value");
        return value.ValueKind == JsonValueKind.String ? value.GetString() : value.ToString();
    }

    public static object Scalar(string sql)
    {
        using var conn = new NpgsqlConnection(Db);
        conn.Open();
        return new NpgsqlCommand(sql, conn).ExecuteScalar();
    }

    /// <summary>Runs the checks with the change made in the database, and undoes the change after them.</summary>
    public static void WithChange(string change, string undo, Action checks)
    {
        Scalar(change);
        try
        {
            checks();
        }
        finally
        {
            Scalar(undo);
        }
    }

    public static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;
}
