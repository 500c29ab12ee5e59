/*
 * Exercises the Directory and Dox proxies against the in-process back end: saving and releasing a
 * grid order, and uploading, reading, searching, re-indexing and mailing files. Each test logs in
 * and makes a fresh directory, so grid counts only see the files of that directory. New Guids for
 * ids, index keys and a text marker keep the searches from matching rows left by other tests.
 */
using com.galnotia.sw.model.local.morpheus;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace com.galnotia.sw.client.proxy.standard.tests
{
    [Collection("Server")]
    public class DoxTests
    {
        private readonly BackEndFixture Fixture;

        public DoxTests(BackEndFixture Fixture)
        {
            this.Fixture = Fixture;
        }

        /// <summary>
        /// Adds a directory through the proxy and returns the object that was sent, whose Id the
        /// later calls use.
        /// </summary>
        private static async Task<Directory> AddDirectoryAsync()
        {
            Directory Directory = new Directory { Id = Guid.NewGuid(), Name = "invoices" };
            Assert.True(await new local.morpheus.Directory().AddAsync(Directory));
            return Directory;
        }

        [Fact]
        public async Task GridShowsTheSavedOrderUntilReleased()
        {
            await Fixture.LoginAsync();
            Directory Directory = await AddDirectoryAsync();
            local.morpheus.Directory Directorys = new local.morpheus.Directory();
            List<Guid> Order = new List<Guid> { Guid.NewGuid(), Guid.NewGuid() };

            Assert.True(await Directorys.GridSortSaveByIndexIdsAsync(Order, Directory.Id));
            Assert.Equal(Order, (await new local.morpheus.Dox().GetGridByDirectoryIdAsync(Directory.Id)).IndexIds);
            Assert.True(await Directorys.GridSortReleaseAsync(Directory.Id));
            // Releasing drops the saved order, so the grid gives an empty IndexIds list again.
            Assert.Empty((await new local.morpheus.Dox().GetGridByDirectoryIdAsync(Directory.Id)).IndexIds);
            // Saving an order for a directory that does not exist gives false.
            Assert.False(await Directorys.GridSortSaveByIndexIdsAsync(Order, Guid.NewGuid()));
        }

        [Fact]
        public async Task FilesAreUploadedReadSearchedIndexedAndMailed()
        {
            await Fixture.LoginAsync();
            Directory Directory = await AddDirectoryAsync();
            local.morpheus.Dox Doxs = new local.morpheus.Dox();
            Guid Number = Guid.NewGuid();
            string Marker = Guid.NewGuid().ToString();
            DoxInput Input = new DoxInput { DirectoryId = Directory.Id, DoxIndexs = new List<DoxIndex> { new DoxIndex { ItemIndexId = Number, Value = "42" } } };

            Dox Invoice = await Doxs.UploadFileAsync(Encoding.UTF8.GetBytes($"Invoice 42 {Marker}"), "invoice.txt", Input);
            Assert.Equal(Directory.Id, Invoice.DirectoryId);
            // Without a DoxInput the file gets no directory, so DirectoryId stays Guid.Empty.
            Dox Scan = await Doxs.UploadFileAsync(Encoding.UTF8.GetBytes($"%PDF-1.4 {Marker}"), "scan.pdf");
            Assert.Equal(Guid.Empty, Scan.DirectoryId);
            // An empty file is refused with null, so only the invoice lands in the directory's
            // grid.
            Assert.Null(await Doxs.UploadFileAsync(new byte[0], "empty.txt", Input));
            Assert.Single((await Doxs.GetGridByDirectoryIdAsync(Directory.Id)).Doxs);

            Assert.Equal("invoice.txt", (await Doxs.GetFileOriginalByDoxIdAsync(Invoice.Id)).FileName);
            Assert.Equal("scan.pdf", (await Doxs.GetFilePreviewPdfByDoxIdAsync(Scan.Id)).FileName);
            Assert.NotNull(await Doxs.GetFilePreview64PdfByDoxIdAsync(Scan.Id));
            // The scan, named .pdf, has a PDF preview; the plain text invoice has none.
            Assert.Null(await Doxs.GetFilePreviewPdfByDoxIdAsync(Invoice.Id));
            // Both terms must match. The scan holds the marker but not the word invoice, and the
            // upper-case term still finds the invoice, so the search ignores case.
            Assert.Equal(Invoice.Id, Assert.Single(await Doxs.SearchFilesFullTextAsync(new List<string> { Marker, "INVOICE" })).Id);
            Assert.Equal(2, (await Doxs.SearchFilesGridFullTextAsync(new List<string> { Marker })).Count);

            Assert.True(await Doxs.UpdateFileAsync(Encoding.UTF8.GetBytes("Invoice 42, second"), Invoice.Id));
            Assert.Equal("Invoice 42, second", Encoding.UTF8.GetString((await Doxs.GetFileOriginalByDoxIdAsync(Invoice.Id)).Data));
            // The Number index still holds 42, which matches the invoice, so this call updates
            // that Dox in place and keeps its Id.
            Assert.Equal(Invoice.Id, (await Doxs.UpdateFileByIndexsAsync(Encoding.UTF8.GetBytes("Invoice 42, third"), "invoice3.txt", Input, new List<Guid> { Number })).Id);
            Assert.Equal("invoice3.txt", (await Doxs.GetFileOriginalByDoxIdAsync(Invoice.Id)).FileName);
            Input.DoxIndexs[0].Value = "43";
            // With the value changed to 43 nothing matches, so a second Dox is created in the same
            // directory.
            Dox Other = await Doxs.UpdateFileByIndexsAsync(Encoding.UTF8.GetBytes("Invoice 43"), "invoice43.txt", Input, new List<Guid> { Number });
            Assert.NotEqual(Invoice.Id, Other.Id);
            Assert.Equal(2, (await Doxs.GetGridByDirectoryIdAsync(Directory.Id)).Doxs.Count);

            Guid Customer = Guid.NewGuid();
            // One call sets both indexes on both files: Number becomes 50 and a new Customer index
            // is added.
            Assert.True(await Doxs.UpdateRangeIndexsAsync(new DoxsIndexs
            {
                DoxIds = new List<Guid> { Invoice.Id, Other.Id },
                DoxIndexs = new List<DoxIndex> { new DoxIndex { ItemIndexId = Number, Value = "50" }, new DoxIndex { ItemIndexId = Customer, Value = "ACME" } }
            }));
            IList<DoxIndex> Rows = await new local.morpheus.DoxIndex().GetAsync(x => x.DoxId == Other.Id);
            // The check assumes that the rows come back in the order in which the indexes were
            // given.
            Assert.Equal(new[] { "50", "ACME" }, new[] { Rows[0].Value, Rows[1].Value });

            Assert.True(await Doxs.EmailFilesAsync(new DoxEmail { DoxIds = new List<Guid> { Invoice.Id, Scan.Id }, To = "office@example.org", Subject = "Invoices" }));
            // A single unknown id makes the whole mail call fail.
            Assert.False(await Doxs.EmailFilesAsync(new DoxEmail { DoxIds = new List<Guid> { Guid.NewGuid() }, To = "office@example.org", Subject = "Invoices" }));
        }
    }
}
