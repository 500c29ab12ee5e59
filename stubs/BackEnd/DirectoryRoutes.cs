using com.galnotia.sw.model.local.morpheus;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BackEnd
{
    /// <summary>
    /// The back end stand-in's directory routes: saving and releasing the order of its grid.
    /// </summary>
    public static class DirectoryRoutes
    {
        public static void Map(RouteGroupBuilder Group, Store Store)
        {
            List<Directory> Directorys = Store.Of<Directory>();
            Group.MapPost("/grid/sort/save/indexids/{directoryId}", (Guid DirectoryId, List<Guid> IndexIds) =>
            {
                if (!Directorys.Any(x => x.Id == DirectoryId)) return Results.NotFound();
                Store.SortOrders[DirectoryId] = IndexIds;
                return Results.Ok();
            });
            Group.MapGet("/grid/sort/release/{directoryId}", (Guid DirectoryId) =>
            {
                if (!Directorys.Any(x => x.Id == DirectoryId)) return Results.NotFound();
                Store.SortOrders.Remove(DirectoryId);
                return Results.Ok();
            });
        }
    }
}
