/*
 * Walks the client library through one session against a running back end, printing each step's
 * result. It points the only connection at the URL from the first argument, or at localhost port
 * 5080, then pings and logs in. After that it adds and queries Language entries, lists mandates,
 * creates a directory, uploads a text file into it, reads the file back and logs out. Everything
 * after the login is skipped when the login fails.
 */
using com.galnotia.sw.model.client.system;
using com.galnotia.sw.model.core.system;
using com.galnotia.sw.model.local.morpheus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace com.galnotia.sw.client.proxy.standard.example
{
    /// <summary>
    /// The library's example, run beside the back end's stand-in; its URL is the first argument.
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] Args)
        {
            // Only the scheme, host and port of the URL are passed on, so any path in it is
            // dropped.
            Uri Url = new Uri(Args.Length > 0 ? Args[0] : "http://localhost:5080");
            await Server.SetConnectionsAsync(new List<ClientConnection> { new ClientConnection { Protocol = Url.Scheme, Hostname = Url.Host, Port = Url.Port } });
            Console.WriteLine($"Ping: {await Server.PingAsync()}");
            bool LoggedIn = await Server.LoginAsync(new Credential { Username = "admin", Password = "admin" });
            Console.WriteLine($"Login: {LoggedIn}");
            if (!LoggedIn) return;

            // core.system.Language names a different type from the model Language that AddAsync is
            // given.
            core.system.Language Languages = new core.system.Language();
            Console.WriteLine($"Add English: {await Languages.AddAsync(new Language { Name = "English" })}");
            Console.WriteLine($"Add German: {await Languages.AddAsync(new Language { Name = "German" })}");
            Console.WriteLine($"Languages: {string.Join(", ", (await Languages.GetAllAsync()).Select(x => x.Name))}");
            Console.WriteLine($"Languages starting with G: {string.Join(", ", (await Languages.GetAsync(x => x.Name.StartsWith("G"))).Select(x => x.Name))}");
            Console.WriteLine($"Mandates: {string.Join(", ", (await new Server().GetMandateAsync()).Select(x => x.Name))}");

            // The Id is set here, so the same value can serve as the upload's DirectoryId without
            // reading the added directory back.
            Directory Directory = new Directory { Id = Guid.NewGuid(), Name = "Letters" };
            Console.WriteLine($"Add directory: {await new local.morpheus.Directory().AddAsync(Directory)}");
            local.morpheus.Dox Doxs = new local.morpheus.Dox();
            // The text is UTF-8 encoded here and decoded the same way when it is read back below.
            Dox Uploaded = await Doxs.UploadFileAsync(Encoding.UTF8.GetBytes("Hello from the example"), "hello.txt", new DoxInput { DirectoryId = Directory.Id });
            DoxFile File = await Doxs.GetFileOriginalByDoxIdAsync(Uploaded.Id);
            Console.WriteLine($"Read back {File.FileName}: {Encoding.UTF8.GetString(File.Data)}");
            Console.WriteLine($"Logout: {await Server.LogoutAsync()}");
        }
    }
}
