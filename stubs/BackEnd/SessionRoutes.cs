using com.galnotia.sw.model.client.system;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Routing;
using System;
using System.Linq;

namespace BackEnd
{
    /// <summary>
    /// The back end stand-in's session routes: ping, login, logout, change password and mandates.
    /// </summary>
    public static class SessionRoutes
    {
        public static void Map(RouteGroupBuilder Group, Store Store, Guid Token)
        {
            Group.MapGet("/ping/{given}", (Guid Given) => Given == Token ? Results.Ok() : Results.StatusCode(403));
            Group.MapPost("/login", (Credential Credential) =>
            {
                User User = Store.Users.FirstOrDefault(x => x.Username == Credential.Username && x.Password == Credential.Password);
                if (User == null) return Guid.Empty;
                Guid Id = Guid.NewGuid();
                Store.Sessions[Id] = User;
                return Id;
            });
            Group.MapPost("/logout/{id}", (Guid Id) => Store.Sessions.Remove(Id) ? Results.Ok() : Results.NotFound());
            Group.MapGet("/changepassword/{id}/{current}/{new}", (HttpContext Context, Guid Id) =>
            {
                // Route values keep an escaped slash, so both passwords are unescaped from the raw path.
                string[] Segments = Context.Features.Get<IHttpRequestFeature>().RawTarget.Split('?')[0].Split('/');
                string Current = Uri.UnescapeDataString(Segments[^2]), New = Uri.UnescapeDataString(Segments[^1]);
                if (!Store.Sessions.TryGetValue(Id, out User User) || User.Password != Current) return Results.StatusCode(403);
                User.Password = New;
                return Results.Ok();
            });
            Group.MapGet("/register/mandate/{id}/{mandateId}", (Guid Id, Guid MandateId) =>
                Store.Sessions.TryGetValue(Id, out User User) && User.Mandates.Any(x => x.Id == MandateId) ? Results.Ok() : Results.NotFound());
            Group.MapGet("/get/mandate/{id}", (Guid Id) =>
                Store.Sessions.TryGetValue(Id, out User User) ? Results.Ok(User.Mandates) : Results.NotFound());
        }
    }
}
