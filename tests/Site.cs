using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// Starts the site once for all tests (../start.sh: fresh database from db/) and stops it after.
public class SiteFixture : IDisposable
{
    public static readonly string Root = FindRoot();
    public const string Url = "http://127.0.0.1:8080/";

    public SiteFixture()
    {
        var output = Run("start.sh");
        if (!output.Contains("The site runs at")) throw new Exception("start.sh failed:\n" + output);
        // The first request starts the application; Application_Start sends any first address but
        // the site-settings page to a member's second-level shop page, so open the settings page first.
        new Browser().Get("admin/YX_AdminWeb.aspx");
    }

    public void Dispose() => Run("start.sh stop");

    static string Run(string args)
    {
        var psi = new ProcessStartInfo("bash", args) { WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true };
        using var p = Process.Start(psi);
        var err = p.StandardError.ReadToEndAsync();
        var text = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return text + err.Result;
    }

    static string FindRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "YXShop.csproj"))) dir = dir.Parent;
        return dir.FullName;
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

// A browser: keeps cookies, follows redirects, posts WebForms forms back with their hidden fields.
public class Browser
{
    readonly HttpClient http;
    public readonly CookieContainer Cookies = new CookieContainer();
    public string Html { get; private set; }
    public Uri Address { get; private set; }
    public HttpResponseMessage Response { get; private set; }

    public Browser()
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true }) { BaseAddress = new Uri(SiteFixture.Url) };
    }

    public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

    // Follows a link of the current page: the page goes along as the Referer.
    public string Click(string path) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Address, path)) { Headers = { Referrer = Address } });

    // Posts the current page's form: every field as the page holds it, changed by `fields`;
    // `button` is the name of the submit button clicked, or the control posting back (__EVENTTARGET);
    // `formIndex` is the index of the form whose action is posted to.
    public string Post(Dictionary<string, string> fields, string button = null, bool eventTarget = false, Dictionary<string, (string name, byte[] data)> files = null, int formIndex = 0)
    {
        var form = FormFields(Html);
        foreach (var f in fields) form[f.Key] = f.Value;
        if (button != null)
        {
            if (eventTarget) form["__EVENTTARGET"] = button;
            else form[button] = form.TryGetValue(button, out var v) && v != null ? v : button;
        }
        var forms = Regex.Matches(Html, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase);
        var action = forms.Count > formIndex ? forms[formIndex].Groups[1].Value : "";
        var target = new Uri(Address, WebUtility.HtmlDecode(action));
        HttpContent content;
        if (files == null) content = new FormUrlEncodedContent(form.Select(kv => new KeyValuePair<string, string>(kv.Key, kv.Value ?? "")));
        else
        {
            var multi = new MultipartFormDataContent();
            foreach (var kv in form) multi.Add(new StringContent(kv.Value ?? ""), kv.Key);
            foreach (var kv in files) multi.Add(new ByteArrayContent(kv.Value.data), kv.Key, kv.Value.name);
            content = multi;
        }
        return Send(new HttpRequestMessage(HttpMethod.Post, target) { Content = content });
    }

    string Send(HttpRequestMessage request)
    {
        Response = http.Send(request);
        Address = Response.RequestMessage.RequestUri;
        Html = Response.Content.ReadAsStringAsync().Result;
        return Html;
    }

    // The fields a browser would send: inputs (not buttons, checked boxes only), selects, textareas.
    public static Dictionary<string, string> FormFields(string html)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
        {
            string Attr(string a) { var x = Regex.Match(m.Value, "\\s" + a + "=\"([^\"]*)\"", RegexOptions.IgnoreCase); return x.Success ? WebUtility.HtmlDecode(x.Groups[1].Value) : null; }
            var name = Attr("name"); var type = (Attr("type") ?? "text").ToLower();
            if (name == null || type == "submit" || type == "button" || type == "image" || type == "file") continue;
            if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, "\\schecked", RegexOptions.IgnoreCase)) continue;
            form[name] = Attr("value") ?? (type == "checkbox" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            var options = Regex.Matches(m.Groups[2].Value, "<option([^>]*)>", RegexOptions.IgnoreCase).Cast<Match>().ToList();
            var chosen = options.FirstOrDefault(o => Regex.IsMatch(o.Value, "selected", RegexOptions.IgnoreCase)) ?? options.FirstOrDefault();
            if (chosen != null) form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(Regex.Match(chosen.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }
        foreach (Match m in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(m.Groups[2].Value);
        return form;
    }
}

// The database behind the stand-in, read and written directly in PostgreSQL (database yx).
public static class Sql
{
    static readonly string Conn = "Host=127.0.0.1;Username=postgres;Database=yx;Port=" + (Environment.GetEnvironmentVariable("YX_PGPORT") ?? "5433");

    // Values are passed as @p0, @p1, ...
    public static object Scalar(string sql, params object[] args) => Run(sql, args, c => c.ExecuteScalar());

    public static int Exec(string sql, params object[] args) => (int)Run(sql, args, c => c.ExecuteNonQuery());

    static object Run(string sql, object[] args, Func<Npgsql.NpgsqlCommand, object> how)
    {
        using var con = new Npgsql.NpgsqlConnection(Conn);
        con.Open();
        using var cmd = new Npgsql.NpgsqlCommand(sql, con);
        for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("p" + i, args[i]);
        return how(cmd);
    }
}
