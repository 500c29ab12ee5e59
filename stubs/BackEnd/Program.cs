// A stand-in for the back end server, which cannot be had: in memory, no database, renders no
// PDF, sends no mail. Start: dotnet run --project stubs/BackEnd -- --urls http://localhost:5080
using com.galnotia.sw.model.core.system;
using com.galnotia.sw.model.local.hannibal;
using com.galnotia.sw.model.local.morpheus;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using System;
using System.Threading;

namespace BackEnd
{
    public static class Program
    {
        public static void Main(string[] Args)
        {
            Create(Args).Run();
        }

        /// <summary>
        /// Builds the stand-in; setting Token is the token that ping expects.
        /// </summary>
        public static WebApplication Create(string[] Args)
        {
            WebApplication App = WebApplication.CreateBuilder(Args).Build();
            Store Store = new Store(System.IO.Path.Combine(AppContext.BaseDirectory, "users.json"));
            SemaphoreSlim OneAtATime = new SemaphoreSlim(1);

            // The first path segment is the session id; only ping and login go without a live one.
            App.Use(async (Context, Next) =>
            {
                string[] Parts = Context.Request.Path.Value.TrimStart('/').Split('/', 2);
                string Route = Parts.Length > 1 ? Parts[1] : string.Empty;
                bool Open = Route.StartsWith("sw/core/system/session/ping/") || Route == "sw/core/system/session/login";
                await OneAtATime.WaitAsync();
                try
                {
                    if (Open || (Guid.TryParse(Parts[0], out Guid Id) && Store.Sessions.ContainsKey(Id)))
                        await Next();
                    else
                        Context.Response.StatusCode = 401;
                }
                finally
                {
                    OneAtATime.Release();
                }
            });

            RouteGroupBuilder Api = App.MapGroup("/{session}");
            SessionRoutes.Map(Api.MapGroup("/sw/core/system/session"), Store, App.Configuration.GetValue("Token", Guid.Empty));
            EntityRoutes.Map<ItemIndex>(Api, "/sw/core/system/itemindex", Store);
            EntityRoutes.Map<Language>(Api, "/sw/core/system/language", Store);
            EntityRoutes.Map<Report>(Api, "/sw/local/hannibal/report", Store);
            EntityRoutes.Map<Directory>(Api, "/sw/local/morpheus/directory", Store);
            EntityRoutes.Map<Dox>(Api, "/sw/local/morpheus/dox", Store);
            EntityRoutes.Map<DoxAttribute>(Api, "/sw/local/morpheus/doxattribute", Store);
            EntityRoutes.Map<DoxIndex>(Api, "/sw/local/morpheus/doxindex", Store);
            EntityRoutes.Map<DoxQueued>(Api, "/sw/local/morpheus/doxqueued", Store);
            EntityRoutes.Map<DoxStatus>(Api, "/sw/local/morpheus/doxstatus", Store);
            EntityRoutes.Map<DoxType>(Api, "/sw/local/morpheus/doxtype", Store);
            DirectoryRoutes.Map(Api.MapGroup("/sw/local/morpheus/directory"), Store);
            DoxRoutes.Map(Api.MapGroup("/sw/local/morpheus/dox"), Store);
            return App;
        }
    }
}
