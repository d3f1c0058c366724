// Stand-in for the platform API the app talks to: accounts, tokens, health status, medical codes, news, info, rumours and web pages, in memory.
using System.Security.Cryptography;
using System.Text.Json;

namespace PlatformServer;

public static class Server
{
    private const string CodeAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var config = builder.Configuration;
        var maintenance = config.GetValue("MaintenanceMode", false);
        var maintenanceMessage = config["MaintenanceMessage"] ?? "The service is under maintenance. Please try again later.";
        var minVersion = Normalize(Version.Parse(config["MinAppVersion"] ?? "1.0.0"));
        var storeLink = config["StoreLink"] ?? "https://store.example/covi";
        var tokenLifetime = TimeSpan.FromSeconds(config.GetValue("TokenLifetimeSeconds", 3600));

        var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")), JsonSerializerOptions.Web)!;
        var accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        var sessions = new Dictionary<string, Session>();
        var codes = new Dictionary<string, Code>();
        var gate = new SemaphoreSlim(1, 1);

        var app = builder.Build();

        app.Use(async (ctx, next) =>
        {
            if (ctx.Request.Path.StartsWithSegments("/api"))
            {
                if (maintenance)
                {
                    await Error(503, maintenanceMessage).ExecuteAsync(ctx);
                    return;
                }
                var version = Version.TryParse(ctx.Request.Headers["X-App-Version"].ToString(), out var v) ? Normalize(v) : new Version(0, 0, 0, 0);
                if (version < minVersion)
                {
                    await Results.Json(new { message = "This version of the app is no longer supported. Please update it.", storeLink }, statusCode: 426).ExecuteAsync(ctx);
                    return;
                }
            }
            await next(ctx);
        });

        var api = app.MapGroup("/api").AddEndpointFilter(async (ctx, next) =>
        {
            await gate.WaitAsync();
            try
            {
                return await next(ctx);
            }
            finally
            {
                gate.Release();
            }
        });

        var authed = api.MapGroup("").AddEndpointFilter(async (ctx, next) =>
        {
            var header = ctx.HttpContext.Request.Headers.Authorization.ToString();
            var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header[7..].Trim() : "";
            if (!sessions.TryGetValue(token, out var session) || session.Expires <= DateTimeOffset.UtcNow)
            {
                sessions.Remove(token);
                return Error(401, "Session expired");
            }
            ctx.HttpContext.Items[nameof(Account)] = session.Account;
            return await next(ctx);
        });

        Account NewAccount(string? userName, string? password)
        {
            var account = new Account { UserName = userName, IsAnonymous = userName == null, StatusId = seed.DefaultStatusId, StatusChangeDate = DateTimeOffset.UtcNow };
            if (password != null)
            {
                account.Salt = RandomNumberGenerator.GetBytes(16);
                account.Hash = Hash(password, account.Salt);
            }
            return account;
        }

        object SignIn(Account account)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            sessions[token] = new Session(account, DateTimeOffset.UtcNow + tokenLifetime);
            return new { token, userName = account.UserName, isAnonymous = account.IsAnonymous, roles = account.Roles.ToArray() };
        }

        object HealthStatus(Account account)
        {
            var status = seed.Statuses.First(s => s.Id == account.StatusId);
            return new { name = status.Name, severity = status.Severity, changeDate = account.StatusChangeDate, durationDays = status.DurationDays, advice = status.Advice, moreInfoLink = status.MoreInfoLink };
        }

        api.MapPost("/accounts/register", async (HttpRequest request) =>
        {
            var body = await Body<Credentials>(request);
            var userName = body?.UserName?.Trim();
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(body!.Password))
            {
                return Error(400, "User name and password are required");
            }
            if (accounts.ContainsKey(userName))
            {
                return Error(409, "This user name is already taken");
            }
            var account = NewAccount(userName, body.Password);
            accounts[userName] = account;
            return Results.Ok(SignIn(account));
        });

        api.MapPost("/accounts/login", async (HttpRequest request) =>
        {
            var body = await Body<Credentials>(request);
            if (body?.UserName == null || body.Password == null || !accounts.TryGetValue(body.UserName.Trim(), out var account)
                || !CryptographicOperations.FixedTimeEquals(Hash(body.Password, account.Salt), account.Hash))
            {
                return Error(400, "Wrong user name or password");
            }
            return Results.Ok(SignIn(account));
        });

        api.MapPost("/accounts/anonymous", () => Results.Ok(SignIn(NewAccount(null, null))));

        authed.MapDelete("/accounts/me", (HttpContext ctx) =>
        {
            var account = Me(ctx);
            if (account.UserName != null)
            {
                accounts.Remove(account.UserName);
            }
            foreach (var token in sessions.Where(s => s.Value.Account == account).Select(s => s.Key).ToList())
            {
                sessions.Remove(token);
            }
            return Results.NoContent();
        });

        authed.MapGet("/profile", (HttpContext ctx) =>
        {
            var account = Me(ctx);
            return Results.Ok(new { userName = account.UserName, isAnonymous = account.IsAnonymous, roles = account.Roles.ToArray(), healthStatus = HealthStatus(account) });
        });

        authed.MapPost("/medical/register", async (HttpContext ctx) =>
        {
            var id = (await Body<MedicalRegistration>(ctx.Request))?.HealthSecurityId?.Trim();
            if (string.IsNullOrEmpty(id))
            {
                return Error(400, "Health security id is required");
            }
            if (!seed.KnownHealthSecurityIds.Contains(id, StringComparer.OrdinalIgnoreCase))
            {
                return Error(400, "Unknown health security id");
            }
            var account = Me(ctx);
            if (!account.Roles.Contains("medical"))
            {
                account.Roles.Add("medical");
            }
            return Results.Ok(new { roles = account.Roles.ToArray() });
        });

        authed.MapGet("/medical/statuses", () => Results.Ok(seed.Statuses.Select(s => new { id = s.Id, name = s.Name })));

        authed.MapPost("/medical/codes", async (HttpContext ctx) =>
        {
            var body = await Body<CodeRequest>(ctx.Request);
            if (!Me(ctx).Roles.Contains("medical"))
            {
                return Error(403, "Only medical staff can issue codes");
            }
            var status = seed.Statuses.FirstOrDefault(s => s.Id == body?.StatusId);
            if (status == null)
            {
                return Error(400, "Unknown status");
            }
            string code;
            do
            {
                code = RandomNumberGenerator.GetString(CodeAlphabet, 8);
            }
            while (codes.ContainsKey(code));
            codes[code] = new Code(status.Id, body!.StatusChangeDate ?? DateTimeOffset.UtcNow);
            return Results.Ok(new { code, statusName = status.Name });
        });

        authed.MapPost("/codes/apply", async (HttpContext ctx) =>
        {
            var text = (await Body<ApplyCodeRequest>(ctx.Request))?.Code?.Trim().ToUpperInvariant();
            if (string.IsNullOrEmpty(text))
            {
                return Error(400, "A code is required");
            }
            if (!codes.TryGetValue(text, out var code) || code.Used)
            {
                return Error(400, "This code is not valid");
            }
            code.Used = true;
            var account = Me(ctx);
            account.StatusId = code.StatusId;
            account.StatusChangeDate = code.ChangeDate;
            return Results.Ok(HealthStatus(account));
        });

        authed.MapGet("/news/filters", () => Results.Ok(seed.Filters));

        authed.MapPost("/news/articles", async (HttpRequest request) =>
        {
            var chosen = (await Body<ArticlesRequest>(request))?.Filters ?? new Dictionary<string, List<string>>();
            var articles = seed.Articles.Where(a => seed.Filters.All(f =>
            {
                var options = chosen.TryGetValue(f.Id, out var c) && c != null ? c : f.Options.Where(o => o.IsDefault).Select(o => o.Id).ToList();
                return options.Count == 0 || (a.Filters.TryGetValue(f.Id, out var own) && own.Intersect(options).Any());
            }));
            return Results.Ok(articles.Select(a => new { id = a.Id, source = a.Source, title = a.Title, summary = a.Summary, imageLink = a.ImageLink, videoLink = a.VideoLink }));
        });

        authed.MapGet("/news/articles/{id}", (string id) =>
        {
            var a = seed.Articles.FirstOrDefault(x => x.Id == id);
            return a == null
                ? Error(404, "Article not found")
                : Results.Ok(new { id = a.Id, source = a.Source, title = a.Title, summary = a.Summary, body = a.Body, imageLink = a.ImageLink, videoLink = a.VideoLink });
        });

        api.MapGet("/info/about-us", () => Results.Ok(seed.AboutUs));
        api.MapGet("/info/privacy-policy", () => Results.Ok(seed.PrivacyPolicy));

        authed.MapGet("/rumours", (HttpContext ctx) => Me(ctx).IsAnonymous
            ? Error(403, "Rumours are available to registered users only")
            : Results.Ok(seed.Rumours));

        app.MapGet("/pages/{name}", (string name) => seed.Pages.TryGetValue(name, out var html)
            ? Results.Content(html, "text/html")
            : Results.NotFound());

        return app;
    }

    private static IResult Error(int status, string message) => Results.Json(new { message }, statusCode: status);

    private static Account Me(HttpContext ctx) => (Account)ctx.Items[nameof(Account)]!;

    private static byte[] Hash(string password, byte[] salt) => Rfc2898DeriveBytes.Pbkdf2(password, salt, 100_000, HashAlgorithmName.SHA256, 32);

    private static Version Normalize(Version v) => new(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));

    private static async Task<T?> Body<T>(HttpRequest request) where T : class
    {
        try
        {
            return await JsonSerializer.DeserializeAsync<T>(request.Body, JsonSerializerOptions.Web);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private sealed class Account
    {
        public string? UserName { get; init; }
        public byte[] Salt { get; set; } = [];
        public byte[] Hash { get; set; } = [];
        public List<string> Roles { get; } = [];
        public bool IsAnonymous { get; init; }
        public string StatusId { get; set; } = "";
        public DateTimeOffset StatusChangeDate { get; set; }
    }

    private sealed record Session(Account Account, DateTimeOffset Expires);

    private sealed record Code(string StatusId, DateTimeOffset ChangeDate)
    {
        public bool Used { get; set; }
    }

    private sealed record Credentials(string? UserName, string? Password);
    private sealed record MedicalRegistration(string? HealthSecurityId);
    private sealed record CodeRequest(string? StatusId, DateTimeOffset? StatusChangeDate);
    private sealed record ApplyCodeRequest(string? Code);
    private sealed record ArticlesRequest(Dictionary<string, List<string>>? Filters);

    private sealed record Seed(string DefaultStatusId, List<Status> Statuses, List<string> KnownHealthSecurityIds, List<Filter> Filters,
        List<Article> Articles, InfoPage AboutUs, InfoPage PrivacyPolicy, List<Rumour> Rumours, Dictionary<string, string> Pages);
    private sealed record Status(string Id, string Name, string Severity, int? DurationDays, string Advice, string? MoreInfoLink);
    private sealed record Filter(string Id, string Name, bool MultiSelect, List<FilterOption> Options);
    private sealed record FilterOption(string Id, string Name, bool IsDefault);
    private sealed record Article(string Id, string Source, string Title, string Summary, string Body, string ImageLink, string? VideoLink,
        Dictionary<string, List<string>> Filters);
    private sealed record InfoPage(string Title, string LogoLink, string Text);
    private sealed record Rumour(string Title, string Text);
}
