using com.galnotia.sw.model;
using com.galnotia.sw.model.core.data;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text.Json;

namespace BackEnd
{
    /// <summary>
    /// The back end stand-in's routes that every entity proxy calls, over one list of its model type.
    /// </summary>
    public static class EntityRoutes
    {
        public static void Map<T>(RouteGroupBuilder Api, string AppUrl, Store Store) where T : BaseClass
        {
            List<T> Items = Store.Of<T>();
            RouteGroupBuilder Group = Api.MapGroup(AppUrl);
            Group.MapGet("/get/all", () => Items);
            Group.MapGet("/get/{id}", (Guid Id) => Items.FirstOrDefault(x => x.Id == Id) is T Item ? Results.Ok(Item) : Results.NotFound());
            Group.MapPost("/get", (Expression Expression) => Page(Filter(Items, Expression), Expression).ToList());
            Group.MapPost("/get/query", (Expression Expression) => Page(Filter(Items, Expression), Expression).ToList());
            Group.MapPost("/get/one", (Expression Expression) => Results.Text(JsonSerializer.Serialize(Filter(Items, Expression).FirstOrDefault()), "application/json"));
            Group.MapPost("/add", (T Entity) => Add(Items, new List<T> { Entity }));
            Group.MapPost("/add/range", (List<T> Entitys) => Add(Items, Entitys));
            Group.MapPost("/update", (T Entity) => Update(Items, new List<T> { Entity }));
            Group.MapPost("/update/range", (List<T> Entitys) => Update(Items, Entitys));
            Group.MapPost("/remove", (Expression Expression) =>
            {
                HashSet<T> Matched = Filter(Items, Expression).ToHashSet();
                return Items.RemoveAll(Matched.Contains) > 0 ? Results.Ok() : Results.NotFound();
            });
            Group.MapPost("/remove/{id}", (Guid Id) => Items.RemoveAll(x => x.Id == Id) > 0 ? Results.Ok() : Results.NotFound());
            Group.MapPost("/remove/range", (List<T> Entitys) =>
            {
                Items.RemoveAll(x => Entitys.Any(y => y.Id == x.Id));
                return Results.Ok();
            });
            Group.MapPost("/remove/all", () => Items.Clear());
        }

        /// <summary>
        /// The items for which the expression text holds; both Types are parsed alike.
        /// </summary>
        public static IEnumerable<T> Filter<T>(List<T> Items, Expression Expression)
        {
            return Items.Where(DynamicExpressionParser.ParseLambda<T, bool>(ParsingConfig.Default, false, Expression.ExpressionString).Compile()).ToList();
        }

        private static IEnumerable<T> Page<T>(IEnumerable<T> Items, Expression Expression)
        {
            return Expression.PageSize > 0 ? Items.Skip(Expression.Page * Expression.PageSize).Take(Expression.PageSize) : Items;
        }

        private static IResult Add<T>(List<T> Items, List<T> Entitys) where T : BaseClass
        {
            if (Entitys.Any(x => Items.Any(y => y.Id == x.Id && x.Id != Guid.Empty))) return Results.Conflict();
            foreach (T Entity in Entitys)
            {
                if (Entity.Id == Guid.Empty) Entity.Id = Guid.NewGuid();
                Items.Add(Entity);
            }
            return Results.Ok();
        }

        private static IResult Update<T>(List<T> Items, List<T> Entitys) where T : BaseClass
        {
            if (!Entitys.All(x => Items.Any(y => y.Id == x.Id))) return Results.NotFound();
            foreach (T Entity in Entitys)
                Items[Items.FindIndex(x => x.Id == Entity.Id)] = Entity;
            return Results.Ok();
        }
    }
}
