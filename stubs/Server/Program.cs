// The backend stand-in: an in-memory stand-in of the app's server (see Store.cs), started with
// dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Xamarin.Forms;

SelriTor.Server.ServerApp.Create(args).Run();

namespace SelriTor.Server
{
    public static class ServerApp
    {
        /// <summary>
        /// Builds the server over the store loaded from seedPath (default: seed.json beside the
        /// program). The store is app.Services.GetRequiredService&lt;Store&gt;() or app.Store().
        /// </summary>
        public static WebApplication Create(string[] args, string seedPath = null)
        {
            var builder = WebApplication.CreateBuilder(args);
            var store = Server.Store.Load(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            AccountEndpoints.Map(app);
            VehicleEndpoints.Map(app);
            AgreementEndpoints.Map(app);
            GuestParkingEndpoints.Map(app);
            PaymentEndpoints.Map(app);
            BookingEndpoints.Map(app);
            ChargingEndpoints.Map(app);
            HandicapEndpoints.Map(app);
            GateEndpoints.Map(app);
            RentSpaceEndpoints.Map(app);
            return app;
        }

        public static Store Store(this WebApplication app)
        {
            return app.Services.GetRequiredService<Store>();
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new ModelContractResolver() };

        /// <summary>
        /// Serves a JSON POST: the body is read with Newtonsoft as the client writes it, the
        /// handler runs on the store under its lock, and its result is the JSON reply. Without a
        /// valid bearer token the answer is 401, unless the path is anonymous.
        /// </summary>
        public static void Post<TReq>(this WebApplication app, string path, Func<Call, TReq, object> handler, bool anonymous = false)
        {
            app.MapPost("/" + path, async (HttpContext http, Store store) =>
            {
                string body = await new StreamReader(http.Request.Body).ReadToEndAsync();
                string token = BearerOf(http);
                lock (store)
                {
                    var user = store.UserOfToken(token);
                    if (user == null && !anonymous)
                    {
                        return Results.StatusCode(401);
                    }
                    var request = JsonConvert.DeserializeObject<TReq>(body);
                    var reply = handler(new Call(store, user, token, http.Request.Scheme + "://" + http.Request.Host + "/"), request);
                    return Results.Content(JsonConvert.SerializeObject(reply, settings), "application/json");
                }
            });
        }

        public static string BearerOf(HttpContext http)
        {
            string header = http.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ") ? header.Substring(7).Trim() : null;
        }

        public static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value, settings);
        }

        /// <summary>
        /// Leaves out what the models inherit from Xamarin.Forms (BindableObject's own members).
        /// </summary>
        class ModelContractResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                return base.CreateProperties(type, memberSerialization).Where(p => p.DeclaringType.Assembly != typeof(BindableObject).Assembly).ToList();
            }
        }
    }

    /// <summary>
    /// One request: the store, the signed-in user (null on anonymous paths) and the token.
    /// </summary>
    public class Call
    {
        public Call(Store store, User user, string token, string baseUrl)
        {
            S = store;
            User = user;
            Token = token;
            BaseUrl = baseUrl;
        }

        public Store S { get; }
        public User User { get; }
        public string Token { get; }
        /// <summary>This server's address, ending with "/".</summary>
        public string BaseUrl { get; }

        /// <summary>
        /// The role the request acts as: the one it names if it is the user's, else the user's first.
        /// </summary>
        public Role Role(string userRoleId)
        {
            return User.Roles.FirstOrDefault(r => r.UserRoleId == userRoleId) ?? User.Roles[0];
        }
    }
}
