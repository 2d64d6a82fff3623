// The backend stand-in: the handicap parking card (get, add with two photos, change plate, delete).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using SelriTor.APIServices.APIModels;

namespace SelriTor.Server
{
    public static class HandicapEndpoints
    {
        public static void Map(WebApplication app)
        {
            app.Post<UserDashboardApiRequest>("api/HandicapCard/GetCardForUser", (c, r) => Current(c, r.LoginUserRoleId));

            app.Post<EditCardModel>("api/HandicapCard/UpdateLicenseOnCard", (c, r) =>
            {
                var card = Current(c, r.userDashboardApiRequest?.LoginUserRoleId);
                if (card == null || card.Id != r.card?.Id || string.IsNullOrWhiteSpace(r.card.ValidForLicensePlate))
                {
                    return new UpdateLicenseResponse { Success = false, DMVVehicleInfo = "error" };
                }
                card.ValidForLicensePlate = Store.Plate(r.card.ValidForLicensePlate);
                card.DMVInfo = c.S.DmvOf(card.ValidForLicensePlate);
                return new UpdateLicenseResponse { Success = true, DMVVehicleInfo = card.DMVInfo };
            });

            app.Post<EditCardModel>("api/HandicapCard/DeleteCard", (c, r) =>
            {
                var card = Current(c, r.userDashboardApiRequest?.LoginUserRoleId);
                if (card == null || card.Id != r.card?.Id)
                {
                    return false;
                }
                card.Status = 4;
                card.DeletedDate = DateTime.Now;
                return true;
            });

            // Multipart: part "data" is the EditCardModel as JSON, the two parts "file" the photos.
            app.MapPost("/api/HandicapCard/AddCard", async (HttpContext http, Store store) =>
            {
                var form = await http.Request.ReadFormAsync();
                var files = form.Files.GetFiles("file").Where(f => f.Length > 0).ToList();
                lock (store)
                {
                    var user = store.UserOfToken(ServerApp.BearerOf(http));
                    if (user == null)
                    {
                        return Results.StatusCode(401);
                    }
                    var c = new Call(store, user, null, null);
                    var model = JsonConvert.DeserializeObject<EditCardModel>(form["data"].ToString() is { Length: > 0 } data ? data : "{}");
                    ApiResponse reply;
                    if (files.Count < 2)
                    {
                        reply = new ApiResponse { Success = false, StatusCode = 3 };
                    }
                    else if (Current(c, model.userDashboardApiRequest?.LoginUserRoleId) != null)
                    {
                        reply = new ApiResponse { Success = false, StatusCode = 2 };
                    }
                    else if (model.card == null || string.IsNullOrWhiteSpace(model.card.CardIdentity))
                    {
                        reply = new ApiResponse { Success = false, StatusCode = 0 };
                    }
                    else
                    {
                        string roleId = c.Role(model.userDashboardApiRequest?.LoginUserRoleId).UserRoleId;
                        string plate = Store.Plate(model.card.ValidForLicensePlate);
                        store.HandicapCards.Add(new HandicapCardModel
                        {
                            Id = store.NextId(),
                            CardIdentity = model.card.CardIdentity,
                            ValidTo = model.card.ValidTo,
                            RegisteredDate = DateTime.Now,
                            ImgOneName = files[0].FileName,
                            ImgTwoName = files[1].FileName,
                            ValidForLicensePlate = plate,
                            DMVInfo = string.IsNullOrEmpty(plate) ? null : store.DmvOf(plate),
                            Status = 1,
                            UserRoleId = Guid.Parse(roleId)
                        });
                        reply = new ApiResponse { Success = true, StatusCode = 1 };
                    }
                    return Results.Content(ServerApp.ToJson(reply), "application/json");
                }
            }).DisableAntiforgery();
        }

        /// <summary>The role's card that is not deleted, or null.</summary>
        static HandicapCardModel Current(Call c, string userRoleId)
        {
            string roleId = c.Role(userRoleId).UserRoleId;
            return c.S.HandicapCards.FirstOrDefault(k => k.UserRoleId.ToString() == roleId && k.Status != 4);
        }
    }
}
