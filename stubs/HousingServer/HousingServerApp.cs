// Stands in for the housing web API, Microsoft Graph and the sign-in service, on one address.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.AspNetCore.StaticFiles;

namespace HousingServer
{
    public static class HousingServerApp
    {
        // A 2x2 PNG, the profile photo of every employee that has one.
        static readonly byte[] Photo = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGOQi1oARAwQCgAcpgRhDbYChgAAAABJRU5ErkJggg==");

        /// <summary>
        /// Builds the server. "--data PATH" (or HOUSING_DATA) replaces the data.json beside the
        /// assembly; "--files DIR" (or HOUSING_FILES) is where posted attachments are kept.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.ConfigureHttpJsonOptions(o =>
            {
                o.SerializerOptions.PropertyNamingPolicy = null;
                o.SerializerOptions.PropertyNameCaseInsensitive = true;
                o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
            });
            var config = builder.Configuration;
            var dataPath = config["data"] ?? Environment.GetEnvironmentVariable("HOUSING_DATA")
                ?? Path.Combine(AppContext.BaseDirectory, "data.json");
            var filesDir = config["files"] ?? Environment.GetEnvironmentVariable("HOUSING_FILES")
                ?? Path.Combine(Path.GetTempPath(), "HousingServer", "Files");
            Directory.CreateDirectory(filesDir);
            var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(dataPath),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

            var app = builder.Build();
            var store = new Store(data);
            var tokens = new ConcurrentDictionary<string, Employee>();

            // The app joins "/Files/NAME" to a base address that may end in "/".
            app.Use((context, next) =>
            {
                var path = context.Request.Path.Value ?? "";
                if (path.Contains("//"))
                {
                    while (path.Contains("//"))
                        path = path.Replace("//", "/");
                    context.Request.Path = path;
                }
                return next(context);
            });
            app.UseRouting();

            // Housing web API.
            app.MapGet("/api/app/version", () => Results.Text(data.StoreVersion));
            app.MapGet("/api/employees/arabic", (string postalCode = null, string site = null) =>
            {
                var e = data.Employees.FirstOrDefault(x => x.PostalCode == postalCode);
                return e == null ? Results.NotFound()
                    : Results.Json(new { ArName = e.ArName, ArDepartment = e.ArDepartment, ArPosition = e.ArPosition });
            });
            app.MapGet("/api/housing/units", () => data.HousingUnits);
            app.MapGet("/api/services/units", () => data.ServiceUnits);
            app.MapGet("/api/phonedirectory", () => data.PhoneDirectory);

            app.MapGet("/api/services/requests", () => store.Snapshot(store.Services));
            app.MapPost("/api/services/requests", (ServicePost post) =>
            {
                if (post?.housingSer == null)
                    return Results.Text("The request has no service details.", statusCode: 400);
                var r = post.housingSer;
                if (post.file != null && post.file.Length > 0)
                {
                    var name = Guid.NewGuid().ToString("N") + "_" + SafeName(post.fileName ?? r.FileName ?? "file");
                    File.WriteAllBytes(Path.Combine(filesDir, name), post.file);
                    r.FileName = post.fileName ?? r.FileName;
                    r.FilePath = @"D:\home\site\wwwroot\Files\" + name;
                }
                return store.Add(store.Services, r, post.unitName);
            });
            app.MapPost("/api/services/requests/{requestId:int}/{type}", (int requestId, string type) =>
                store.Decide(store.Services, requestId, type));

            app.MapGet("/api/housing/requests", () => store.Snapshot(store.Housing));
            app.MapPost("/api/housing/requests", (HousingPost post) =>
            {
                if (post?.housingReg == null)
                    return Results.Text("The request has no housing details.", statusCode: 400);
                return store.Add(store.Housing, post.housingReg, post.unitName);
            });
            app.MapPost("/api/housing/requests/{requestId:int}/{type}", (int requestId, string type) =>
                store.Decide(store.Housing, requestId, type));

            app.MapPost("/api/offers", (Offer offer) =>
            {
                lock (store) store.Offers.Add(offer);
                return Results.Ok();
            });
            app.MapGet("/api/offers", () => store.Snapshot(store.Offers));
            app.MapPost("/api/contactus", (ContactMessage message) =>
            {
                lock (store) store.Messages.Add(message);
                return true;
            });
            app.MapGet("/api/messages", () => store.Snapshot(store.Messages));

            app.MapGet("/Files/{name}", (string name) =>
            {
                var path = Path.Combine(filesDir, Path.GetFileName(name));
                if (Path.GetFileName(name) != name || !File.Exists(path))
                    return Results.NotFound();
                if (!new FileExtensionContentTypeProvider().TryGetContentType(name, out var type))
                    type = "application/octet-stream";
                return Results.File(path, type);
            });

            // Microsoft Graph, for the user of the bearer token.
            Employee UserOf(HttpRequest request)
            {
                // Any bearer value issued by /signin/token here is accepted for as long as the
                // process runs, and expires_in is never enforced. Microsoft Graph instead
                // validates signed access tokens and rejects expired ones.
                var parts = request.Headers.Authorization.ToString().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                return parts.Length == 2 && parts[0].Equals("bearer", StringComparison.OrdinalIgnoreCase)
                    && tokens.TryGetValue(parts[1], out var user) ? user : null;
            }
            app.MapGet("/beta/me", (HttpRequest request) =>
            {
                var e = UserOf(request);
                if (e == null)
                    return Results.Unauthorized();
                var ext = e.ExtensionAttributes ?? new List<string>();
                // Unlike Microsoft Graph, where userPrincipalName is its own property, it is
                // filled with the mail here. onPremisesExtensionAttributes carries only
                // extensionAttribute1 to 3, taken from the first three list entries, rather than
                // Graph's fifteen.
                return Results.Json(new
                {
                    id = e.Id, displayName = e.DisplayName, givenName = e.GivenName, surname = e.Surname,
                    mail = e.Mail, userPrincipalName = e.Mail, jobTitle = e.JobTitle, department = e.Department,
                    companyName = e.CompanyName, mobilePhone = e.MobilePhone, officeLocation = e.OfficeLocation,
                    postalCode = e.PostalCode,
                    onPremisesExtensionAttributes = new
                    {
                        extensionAttribute1 = ext.ElementAtOrDefault(0),
                        extensionAttribute2 = ext.ElementAtOrDefault(1),
                        extensionAttribute3 = ext.ElementAtOrDefault(2),
                    },
                });
            });
            app.MapGet("/v1.0/me/manager", (HttpRequest request) =>
            {
                var e = UserOf(request);
                if (e == null)
                    return Results.Unauthorized();
                var m = data.Employees.FirstOrDefault(x => Same(x.Mail, e.Manager));
                // Only id, displayName and mail are returned, fewer properties than the user
                // object Graph gives for a manager. A missing manager gets 404, as in Graph.
                return m == null ? Results.NotFound() : Results.Json(new { id = m.Id, displayName = m.DisplayName, mail = m.Mail });
            });
            app.MapGet("/v1.0/groups/{id}/members", (string id, HttpRequest request) =>
            {
                if (UserOf(request) == null)
                    return Results.Unauthorized();
                // The group id in the route is ignored, so every id gets the same PushGroup list,
                // whereas Graph returns that group's members. Entries carry only mail and
                // displayName, and no paging link is ever added.
                var members = data.PushGroup.Select(mail => new
                {
                    mail,
                    displayName = data.Employees.FirstOrDefault(x => Same(x.Mail, mail))?.DisplayName,
                });
                return Results.Json(new { value = members });
            });
            app.MapGet("/beta/me/photo/$value", (HttpRequest request) =>
            {
                var e = UserOf(request);
                if (e == null)
                    return Results.Unauthorized();
                // Every employee with HasPhoto gets the same fixed image, unlike Graph, which
                // returns the photo stored for that user. Employees without a photo get 404, as
                // Graph gives for a user with no photo.
                return e.HasPhoto ? Results.Bytes(Photo, "image/png") : Results.NotFound();
            });

            // Sign-in service.
            app.MapPost("/signin/token", async (HttpRequest request) =>
            {
                string account = null;
                if (request.HasFormContentType)
                    account = (await request.ReadFormAsync())["account"];
                else if (request.HasJsonContentType())
                    account = (await request.ReadFromJsonAsync<SignIn>())?.Account;
                var e = data.Employees.FirstOrDefault(x => Same(x.Mail, account?.Trim()));
                if (e == null)
                    return Results.Json(new { error = "unknown account" }, statusCode: 400);
                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
                tokens[token] = e;
                return Results.Json(new { access_token = token, expires_in = 3600, account = e.Mail });
            });

            return app;
        }

        static bool Same(string a, string b) => !string.IsNullOrEmpty(a) && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        static string SafeName(string name) =>
            new string(Path.GetFileName(name).Select(c => char.IsAsciiLetterOrDigit(c) || c == '.' || c == '-' || c == '_' ? c : '_').ToArray());

        /// <summary>The requests, offers and messages received, with the employees' managers.</summary>
        sealed class Store
        {
            readonly Data data;
            public readonly List<ServiceRequest> Services = new();
            public readonly List<HousingRequest> Housing = new();
            public readonly List<Offer> Offers = new();
            public readonly List<ContactMessage> Messages = new();

            public Store(Data data) => this.data = data;

            public List<T> Snapshot<T>(List<T> list)
            {
                lock (this) return list.ToList();
            }

            /// <summary>The mail of the requester's manager, else the one the request names, never null.</summary>
            string ApproverOf(Request r)
            {
                if (!string.IsNullOrEmpty(r.WaitingFor))
                    return r.WaitingFor;
                var manager = data.Employees.FirstOrDefault(x => Same(x.Mail, r.WorkEmail))?.Manager;
                return !string.IsNullOrEmpty(manager) ? manager : r.ReportedTo ?? "";
            }

            /// <summary>Keeps a new request, pending and waiting for the requester's manager.</summary>
            public IResult Add<T>(List<T> list, T r, string unitName) where T : Request
            {
                lock (this)
                {
                    r.ID = list.Count + 1;
                    r.UnitName = unitName;
                    r.Status = "Pending";
                    r.WaitingFor = ApproverOf(r);
                    r.RejectionReason = "";
                    r.DateMade ??= DateTime.Now;
                    list.Add(r);
                }
                return Results.Text("Request saved successfully");
            }

            public IResult Decide<T>(List<T> list, int id, string type) where T : Request
            {
                var status = type?.ToLowerInvariant() switch { "accept" => "Accepted", "decline" => "Declined", _ => null };
                if (status == null)
                    return Results.BadRequest();
                lock (this)
                {
                    var i = list.FindIndex(r => r.ID == id);
                    if (i < 0)
                        return Results.NotFound();
                    var r = list[i];
                    var approver = ApproverOf(r);
                    var name = data.Employees.FirstOrDefault(x => Same(x.Mail, approver))?.DisplayName;
                    list[i] = (T)(r with { Status = status, WaitingFor = "", RejectionReason = status == "Declined" ? "Declined by " + (string.IsNullOrEmpty(name) ? approver : name) : r.RejectionReason ?? "" });
                }
                return Results.Ok();
            }
        }
    }

    /// <summary>What service and housing requests share.</summary>
    public abstract record Request
    {
        public int ID { get; set; }
        public string Site { get; set; }
        public string Employee { get; set; }
        public string EnglishName { get; set; }
        public string WorkEmail { get; set; }
        public string Department { get; set; }
        public string Position { get; set; }
        public string ReportedTo { get; set; }
        public int? UnitID { get; set; }
        public string UnitName { get; set; }
        public string Status { get; set; }
        public string WaitingFor { get; set; }
        public string RejectionReason { get; set; }
        public string MadeBy { get; set; }
        public DateTime? DateMade { get; set; }
    }

    public record ServiceRequest : Request
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string ServiceType { get; set; }
        public string Note { get; set; }
    }

    public record HousingRequest : Request
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Reason { get; set; }
    }

    public class ServicePost
    {
        public ServiceRequest housingSer { get; set; }
        public string unitName { get; set; }
        public byte[] file { get; set; }
        public string fileName { get; set; }
    }

    public class HousingPost
    {
        public HousingRequest housingReg { get; set; }
        public string unitName { get; set; }
    }

    public class Offer
    {
        public string OfferType { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
    }

    public class ContactMessage
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }

    public class SignIn
    {
        public string Account { get; set; }
    }

    public class Unit
    {
        public int ID { get; set; }
        public string Area_EN { get; set; }
        public string Area_AR { get; set; }
        public string BuildingNo { get; set; }
        public string ApartmentNo { get; set; }
        public string Space { get; set; }
        public string Guest { get; set; }
    }

    public class PhoneEntry
    {
        public string DisplayName { get; set; }
        public string JobTitle { get; set; }
        public string Department { get; set; }
        public string Company { get; set; }
        public string InternalPhone { get; set; }
        public string Mobile { get; set; }
    }

    public class Employee
    {
        public string Id { get; set; }
        public string Mail { get; set; }
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string Surname { get; set; }
        public string JobTitle { get; set; }
        public string Department { get; set; }
        public string CompanyName { get; set; }
        public string MobilePhone { get; set; }
        public string OfficeLocation { get; set; }
        /// <summary>The HR code.</summary>
        public string PostalCode { get; set; }
        /// <summary>The manager's mail, empty for none.</summary>
        public string Manager { get; set; }
        public bool HasPhoto { get; set; }
        public List<string> ExtensionAttributes { get; set; }
        public string ArName { get; set; }
        public string ArDepartment { get; set; }
        public string ArPosition { get; set; }
    }

    public class Data
    {
        public string StoreVersion { get; set; }
        public List<Employee> Employees { get; set; } = new();
        public List<string> PushGroup { get; set; } = new();
        public List<Unit> HousingUnits { get; set; } = new();
        public List<Unit> ServiceUnits { get; set; } = new();
        public List<PhoneEntry> PhoneDirectory { get; set; } = new();
    }
}
