using com.galnotia.sw.model.local.morpheus;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace BackEnd
{
    /// <summary>
    /// The back end stand-in's Dox routes: upload, files, previews, full-text search, indexes and e-mail.
    /// </summary>
    public static class DoxRoutes
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        public static void Map(RouteGroupBuilder Group, Store Store)
        {
            List<Dox> Doxs = Store.Of<Dox>();
            List<DoxIndex> DoxIndexs = Store.Of<DoxIndex>();

            Group.MapPost("/upload/file", async (HttpRequest Request) =>
            {
                IFormCollection Form = await Request.ReadFormAsync();
                return await AddAsync(Store, Form, Read<DoxInput>(Form, "DoxInput"));
            });
            Group.MapPost("/update/file/{id}", async (Guid Id, HttpRequest Request) =>
            {
                if (!Doxs.Any(x => x.Id == Id)) return Results.NotFound();
                Store.Files[Id] = await ReadFileAsync(await Request.ReadFormAsync());
                return Results.Ok();
            });
            // The Dox in DoxInput's directory whose values for every compared ItemIndex equal
            // DoxInput's gets the new file; without one, the file becomes a new Dox.
            Group.MapPost("/update/file/byindexs", async (HttpRequest Request) =>
            {
                IFormCollection Form = await Request.ReadFormAsync();
                DoxInput DoxInput = Read<DoxInput>(Form, "DOXINPUT");
                List<Guid> IndexIds = Read<List<Guid>>(Form, "INDEXIDS");
                Dox Match = Doxs.FirstOrDefault(x => x.DirectoryId == DoxInput.DirectoryId && IndexIds.All(IndexId =>
                    DoxIndexs.FirstOrDefault(y => y.DoxId == x.Id && y.ItemIndexId == IndexId)?.Value == DoxInput.DoxIndexs?.FirstOrDefault(y => y.ItemIndexId == IndexId)?.Value));
                if (Match == null) return await AddAsync(Store, Form, DoxInput);
                Match.FileName = Form["FileName"];
                Store.Files[Match.Id] = await ReadFileAsync(Form);
                return Match;
            });
            Group.MapGet("/get/grid/{directoryId}", (Guid DirectoryId) => new DoxViewGrid
            {
                DirectoryId = DirectoryId,
                IndexIds = Store.SortOrders.GetValueOrDefault(DirectoryId, new List<Guid>()),
                Doxs = Doxs.Where(x => x.DirectoryId == DirectoryId).ToList()
            });
            Group.MapGet("/get/file/original/{id}", (Guid Id) => FileOf(Store, Id, false));
            Group.MapGet("/get/file/preview/pdf/{id}", (Guid Id) => FileOf(Store, Id, true));
            Group.MapGet("/get/file/preview64/pdf/{id}", (Guid Id) => FileOf(Store, Id, true));
            Group.MapPost("/search/files/fulltexts", (List<string> Texts) => Search(Store, Texts));
            Group.MapPost("/search/files/grid/fulltexts", (List<string> Texts) => Search(Store, Texts));
            Group.MapPost("/update/range/indexs", (DoxsIndexs DoxsIndexs) =>
            {
                if (!DoxsIndexs.DoxIds.All(Id => Doxs.Any(x => x.Id == Id))) return Results.NotFound();
                foreach (Guid DoxId in DoxsIndexs.DoxIds)
                    SetIndexs(DoxIndexs, DoxId, DoxsIndexs.DoxIndexs);
                return Results.Ok();
            });
            Group.MapPost("/email/files", (DoxEmail DoxEmail) =>
            {
                if (string.IsNullOrWhiteSpace(DoxEmail.To) || DoxEmail.DoxIds == null || !DoxEmail.DoxIds.All(Id => Doxs.Any(x => x.Id == Id))) return Results.BadRequest();
                Store.Outbox.Add(DoxEmail);
                Console.WriteLine($"E-mail to {DoxEmail.To}: {DoxEmail.Subject}, {DoxEmail.DoxIds.Count} file(s)");
                return Results.Ok();
            });
        }

        private static T Read<T>(IFormCollection Form, string Name)
        {
            return Form.ContainsKey(Name) ? JsonSerializer.Deserialize<T>(Form[Name].ToString(), Options) : default(T);
        }

        private static async Task<byte[]> ReadFileAsync(IFormCollection Form)
        {
            using (MemoryStream Stream = new MemoryStream())
            {
                await Form.Files["File"].CopyToAsync(Stream);
                return Stream.ToArray();
            }
        }

        /// <summary>
        /// A new Dox in DoxInput's directory, with DoxInput's values as its DoxIndex rows.
        /// </summary>
        private static async Task<Dox> AddAsync(Store Store, IFormCollection Form, DoxInput DoxInput)
        {
            Dox Dox = new Dox { Id = Guid.NewGuid(), DirectoryId = DoxInput?.DirectoryId ?? Guid.Empty, FileName = Form["FileName"] };
            Store.Files[Dox.Id] = await ReadFileAsync(Form);
            Store.Of<Dox>().Add(Dox);
            SetIndexs(Store.Of<DoxIndex>(), Dox.Id, DoxInput?.DoxIndexs ?? new List<DoxIndex>());
            return Dox;
        }

        /// <summary>
        /// Sets the Dox's value of each given ItemIndex, adding the rows that are missing.
        /// </summary>
        private static void SetIndexs(List<DoxIndex> DoxIndexs, Guid DoxId, List<DoxIndex> Given)
        {
            foreach (DoxIndex Value in Given)
            {
                DoxIndex Row = DoxIndexs.FirstOrDefault(x => x.DoxId == DoxId && x.ItemIndexId == Value.ItemIndexId);
                if (Row == null)
                    DoxIndexs.Add(Row = new DoxIndex { Id = Guid.NewGuid(), DoxId = DoxId, ItemIndexId = Value.ItemIndexId });
                Row.Value = Value.Value;
            }
        }

        private static IResult FileOf(Store Store, Guid Id, bool PdfOnly)
        {
            if (!Store.Files.TryGetValue(Id, out byte[] Data) || (PdfOnly && !Data.AsSpan().StartsWith("%PDF"u8)))
                return Results.NotFound();
            return Results.Ok(new DoxFile { FileName = Store.Of<Dox>().First(x => x.Id == Id).FileName, Data = Data });
        }

        private static List<Dox> Search(Store Store, List<string> Texts)
        {
            return Store.Of<Dox>().Where(x => Store.Files.TryGetValue(x.Id, out byte[] Data)
                && Texts.All(Text => Encoding.UTF8.GetString(Data).Contains(Text, StringComparison.OrdinalIgnoreCase))).ToList();
        }
    }
}
