/*
 * Keeps a login session and a list of server connections in a global cache, and sends HTTP
 * requests to the first of those connections that does not throw. LoginAsync first calls
 * LogoutAsync, then asks core.system.Session for a session id and stores it, so later URLs can
 * carry that id. Each HTTP helper checks the cache, walks ClientConnections in order and builds
 * the address with ResolveUrlAsync. It creates a new HttpClient for each attempt and returns on
 * the first response it gets; only an exception moves it on to the next connection. Failures are
 * caught and come back as false, null or default rather than as exceptions, so callers must check
 * the result.
 */
using static com.galnotia.sw.core.system.Cache;
using com.galnotia.sw.model.client.system;
using com.galnotia.sw.model.local.morpheus;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace com.galnotia.sw.client.proxy.standard
{
    public class Server
    {
        #region constructors
        /// <summary>
        /// Runs once, before the type is first used, so the cache holding Session and
        /// ClientConnections exists before any member reads it.
        /// </summary>
        static Server()
        {
            system.CacheGlobal.Init();
        }
        /// <summary>
        /// Creating an instance only checks the cache; all state is static and shared by every
        /// instance.
        /// </summary>
        public Server()
        {
            system.CacheGlobal.Check();
        }
        #endregion

        #region properties
        /// <summary>
        /// Reads the cache on every access, so a session stored by SetSessionAsync is seen at once.
        /// It is null until one has been stored.
        /// </summary>
        public static Session Session
        {
            get => Keys.Get<CacheGlobal>().Session;
        }
        /// <summary>
        /// Format string applied to the session id and the connection token when ResolveUrlAsync
        /// builds a URL.
        /// </summary>
        public static string MediaGuidFormat
        {
            get => Keys.Get<CacheGlobal>().MediaGuidFormat;
        }
        /// <summary>
        /// Media type set as Content-Type on the JSON and string bodies of the POST helpers.
        /// </summary>
        public static string MediaTypeHeader
        {
            get => Keys.Get<CacheGlobal>().MediaTypeHeader;
        }
        /// <summary>
        /// The helpers try these connections in list order, and the first one that does not throw
        /// decides the result.
        /// </summary>
        public static List<ClientConnection> ClientConnections
        {
            get => Keys.Get<CacheGlobal>().ClientConnections;
        }
        #endregion

        #region login and logout
        /// <summary>
        /// Any exception from the core ping, including a network failure, is reported as false.
        /// </summary>
        public static async Task<bool> PingAsync()
        {
            try
            {
                return await new core.system.Session().PingAsync();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Returns true only when the core login gives a non-empty Guid and that Guid has been
        /// stored as the authenticated session.
        /// </summary>
        public static async Task<bool> LoginAsync(Credential Credential)
        {
            try
            {
                // The logout result is ignored, so a first login with no cached session still goes
                // ahead.
                await LogoutAsync();
                Guid Result = await new core.system.Session().LoginAsync(Credential);
                // The core login reports failure as Guid.Empty; throwing here sends control to the
                // catch, which returns false.
                if (Result == Guid.Empty)
                    throw new Exception("Error in login");

                // Replaces the whole cached session, so IsRegistered starts out unset after every
                // login.
                await SetSessionAsync(new Session() { Id = Result, IsAuthenticated = true });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Returns false without calling the server when no authenticated session is cached. A
        /// successful logout does not clear the cached Session; the next login replaces it.
        /// </summary>
        public static async Task<bool> LogoutAsync()
        {
            try
            {
                if (Session == null || !Session.IsAuthenticated)
                    throw new Exception("No valid Session found");

                if (!await new core.system.Session().LogoutAsync())
                    throw new Exception("Error in logout");

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {

            }
        }
        #endregion

        #region session functions
        /// <summary>
        /// Instance method, but it checks the static shared Session, so the check depends on
        /// whatever login happened last.
        /// </summary>
        public async Task<bool> ChangePasswordAsync(string PasswordCurrent, string PasswordNew)
        {
            try
            {
                if (Session == null || !Session.IsAuthenticated)
                    throw new Exception("No valid Session found");

                if (!await new core.system.Session().ChangePasswordAsync(PasswordCurrent, PasswordNew))
                    throw new Exception("Error in change password");

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {

            }
        }
        /// <summary>
        /// On success it marks the cached session object as registered, so any later reader of
        /// Server.Session sees IsRegistered set.
        /// </summary>
        public async Task<bool> RegisterMandateAsync(Guid MandateId)
        {
            try
            {
                if (Session == null || !Session.IsAuthenticated)
                    throw new Exception("No valid Session found");

                if (!await new core.system.Session().RegisterMandateAsync(MandateId))
                    throw new Exception("Error in register mandate");

                // Session returns the object held in the cache, so this sets the flag on the
                // cached session itself.
                Session.IsRegistered = true;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Returns null both when no session is authenticated and when the core call throws, so
        /// null is not the same as an empty list of mandates.
        /// </summary>
        public async Task<List<Mandate>> GetMandateAsync()
        {
            try
            {
                if (Session == null || !Session.IsAuthenticated)
                    throw new Exception("No valid Session found");

                return await new core.system.Session().GetMandateAsync();
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {

            }
        }
        #endregion

        #region setter
        /// <summary>
        /// A null session, or one whose Id is Guid.Empty, leaves the cached session as it is, yet
        /// the method still returns true. It contains no await, so the returned task is already
        /// complete.
        /// </summary>
        public static async Task<bool> SetSessionAsync(Session Session)
        {
            try
            {
                if (Session != null && Session?.Id != null && Session?.Id != Guid.Empty)
                    Keys.Get<CacheGlobal>().Session = Session;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {

            }
        }
        /// <summary>
        /// A null or empty list leaves the cached connections as they are and still returns true.
        /// The list is stored by reference, so later changes the caller makes to it show up in the
        /// requests.
        /// </summary>
        public static async Task<bool> SetConnectionsAsync(List<ClientConnection> ClientConnections)
        {
            try
            {
                if (ClientConnections != null && ClientConnections?.Count > 0)
                {
                    Keys.Get<CacheGlobal>().ClientConnections = ClientConnections;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {

            }
        }
        #endregion

        #region app url
        /// <summary>
        /// Normalises an app path to one leading slash and no trailing slash, and returns an empty
        /// string for null or whitespace input. Example: " \apps\demo\ " trims to "\apps\demo\",
        /// loses its leading backslash, gains "/" and loses its trailing backslash, giving
        /// "/apps\demo". Inner backslashes are kept.
        /// </summary>
        public static async Task<string> ResolveAppUrlAsync(string AppUrl)
        {
            return await Task.Run(() =>
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(AppUrl))
                        throw new Exception("Error at input parameter(s)");

                    AppUrl = AppUrl.Trim();

                    // Only one leading backslash is removed, and only one trailing slash or
                    // backslash is removed below. So "//x//" becomes "//x/", and "/" alone becomes
                    // an empty string.
                    if (AppUrl.StartsWith("\\"))
                        AppUrl = AppUrl.Remove(0, 1);

                    if (!AppUrl.StartsWith("/"))
                        AppUrl = "/" + AppUrl;

                    if (AppUrl.EndsWith("/") || AppUrl.EndsWith("\\"))
                        AppUrl = AppUrl.Remove(AppUrl.Length - 1, 1);

                    return AppUrl;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
                finally
                {

                }
            });
        }
        #endregion

        #region help methods
        private static async Task<string> ResolveUrlAsync(string MethodUrl, ClientConnection ClientConnection, bool NoSessionId)
        {
            try
            {
                if (!await system.CacheGlobal.CheckAsync())
                {
                    throw new Exception("Could not initialize CacheGlobal");
                }

                if (string.IsNullOrWhiteSpace(MethodUrl) || ClientConnection == null)
                    throw new Exception("Error at input parameter(s)");

                // The method path gets the same single-character trimming as ResolveAppUrlAsync,
                // so "api/items/" becomes "/api/items" and "/" becomes empty.
                MethodUrl = MethodUrl.Trim();

                if (MethodUrl.StartsWith("\\"))
                    MethodUrl = MethodUrl.Remove(0, 1);

                if (!MethodUrl.StartsWith("/"))
                    MethodUrl = "/" + MethodUrl;

                if (MethodUrl.EndsWith("/") || MethodUrl.EndsWith("\\"))
                    MethodUrl = MethodUrl.Remove(MethodUrl.Length - 1, 1);

                string Url = string.Format("{0}://{1}:{2}{3}{4}",
                    ClientConnection.Protocol,
                    ClientConnection.Hostname,
                    ClientConnection.Port,
                    NoSessionId ? string.Empty : "/" + Session.Id.ToString(MediaGuidFormat),
                    MethodUrl);

                // The placeholder is replaced in the whole assembled URL, so it may appear in the
                // method path, and it is filled with this connection's token.
                Url = Url.Replace("##TOKEN##", ClientConnection.Token.ToString(MediaGuidFormat));
                // The Uri round trip returns the absolute, escaped form of the URL and throws on a
                // malformed one, which is caught below.
                return new Uri(Url).AbsoluteUri;
            }
            catch (Exception)
            {
                return string.Empty;
            }
            finally
            {

            }
        }
        #endregion

        #region http functions
        /// <summary>
        /// Gets MethodUrl and deserialises the JSON body into TE. It returns default(TE) when the
        /// cache check fails, when there are no connections, when the status is not 200 or when
        /// every connection throws.
        /// </summary>
        public static async Task<TE> DoHttpGetAsync<TE>(string MethodUrl, bool NoSessionId = false)
        {
            try
            {
                if (!await system.CacheGlobal.CheckAsync())
                {
                    throw new Exception("Could not initialize CacheGlobal");
                }

                // A null ClientConnections makes foreach throw, and the outer catch turns that
                // into default(TE).
                foreach (var ClientConnection in ClientConnections)
                {
                    try
                    {
                        using (HttpClient HttpClient = new HttpClient())
                        {
                            // new TimeSpan(0, 10, 0) is 0 hours, 10 minutes, 0 seconds; a request
                            // that runs longer throws and falls through to the next connection.
                            HttpClient.Timeout = new TimeSpan(0, 10, 0);

                            HttpResponseMessage Result = await HttpClient.GetAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId));
                            // A non-200 answer returns at once and does not try the remaining
                            // connections. Only thrown exceptions move on to the next one.
                            if (Result.StatusCode != HttpStatusCode.OK)
                                return default(TE);

                            return JsonConvert.DeserializeObject<TE>(await Result.Content.ReadAsStringAsync());
                        }
                    }
                    catch (Exception Ex)
                    {
                        // Any exception in this attempt, such as a connect failure, a timeout or a
                        // JSON that does not fit TE, moves on to the next connection.
                        continue;
                    }
                    finally
                    {

                    }
                }

                // Reached only when the list is empty or every connection threw; the catch below
                // turns this into default(TE).
                throw new Exception("Could not find any valid ClientConnection");
            }
            catch (Exception Ex)
            {
                return default(TE);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Returns true only for a 200 from the first connection that answers. Any other status is
        /// false and does not try the next connection.
        /// </summary>
        public static async Task<bool> DoHttpGetBooleanAsync(string MethodUrl, bool NoSessionId = false)
        {
            try
            {
                if (!await system.CacheGlobal.CheckAsync())
                {
                    throw new Exception("Could not initialize CacheGlobal");
                }

                foreach (var ClientConnection in ClientConnections)
                {
                    try
                    {
                        using (HttpClient HttpClient = new HttpClient())
                        {
                            HttpClient.Timeout = new TimeSpan(0, 10, 0);

                            HttpResponseMessage Result = await HttpClient.GetAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId));
                            return Result.StatusCode == HttpStatusCode.OK;
                        }
                    }
                    catch (Exception Ex)
                    {
                        continue;
                    }
                    finally
                    {

                    }
                }

                throw new Exception("Could not find any valid ClientConnection");
            }
            catch (Exception Ex)
            {
                return false;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Posts Data as JSON and reports whether the first answering connection returned 200. A
        /// null Data posts with no body at all.
        /// </summary>
        public static async Task<bool> DoHttpPostBooleanAsync(string MethodUrl, object Data, bool NoSessionId = false)
        {
            try
            {
                if (!await system.CacheGlobal.CheckAsync())
                {
                    throw new Exception("Could not initialize CacheGlobal");
                }

                foreach (var ClientConnection in ClientConnections)
                {
                    try
                    {
                        using (HttpClient HttpClient = new HttpClient())
                        {
                            HttpClient.Timeout = new TimeSpan(0, 10, 0);

                            if (Data == null)
                            {
                                HttpResponseMessage Result = await HttpClient.PostAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId), null);
                                return Result.StatusCode == HttpStatusCode.OK;
                            }

                            using (StringContent StringContent = new StringContent(JsonConvert.SerializeObject(Data)))
                            {
                                // If MediaTypeHeader is not a valid media type, this constructor
                                // throws. Every connection then fails the same way and the result
                                // is false.
                                StringContent.Headers.ContentType = new MediaTypeHeaderValue(MediaTypeHeader);

                                HttpResponseMessage Result = await HttpClient.PostAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId), StringContent);
                                return Result.StatusCode == HttpStatusCode.OK;
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        continue;
                    }
                    finally
                    {

                    }
                }

                throw new Exception("Could not find any valid ClientConnection");
            }
            catch (Exception Ex)
            {
                return false;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Sends Data as the body unchanged, with no JSON serialisation, and deserialises the reply
        /// into TE. The status code is not checked, so an error reply whose body parses as TE is
        /// returned like a success.
        /// </summary>
        public static async Task<TE> DoHttpPostSimpleAsync<TE>(string MethodUrl, string Data, bool NoSessionId = false)
        {
            try
            {
                if (!await system.CacheGlobal.CheckAsync())
                {
                    throw new Exception("Could not initialize CacheGlobal");
                }

                foreach (var ClientConnection in ClientConnections)
                {
                    try
                    {
                        using (HttpClient HttpClient = new HttpClient())
                        {
                            HttpClient.Timeout = new TimeSpan(0, 10, 0);

                            // A null Data posts without a body and without the Content-Type
                            // header.
                            if (Data == null)
                            {
                                HttpResponseMessage Result = await HttpClient.PostAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId), null);

                                string ResultContent = await Result.Content.ReadAsStringAsync();
                                return JsonConvert.DeserializeObject<TE>(ResultContent);
                            }

                            using (StringContent StringContent = new StringContent(Data))
                            {
                                StringContent.Headers.ContentType = new MediaTypeHeaderValue(MediaTypeHeader);

                                HttpResponseMessage Result = await HttpClient.PostAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId), StringContent);
                                string ResultContent = await Result.Content.ReadAsStringAsync();
                                return JsonConvert.DeserializeObject<TE>(ResultContent);
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        // A reply body that cannot be read as TE throws here and is retried on the
                        // next connection, not returned.
                        continue;
                    }
                    finally
                    {

                    }
                }

                throw new Exception("Could not find any valid ClientConnection");
            }
            catch (Exception Ex)
            {
                return default(TE);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Same flow as DoHttpPostSimpleAsync, but Data is serialised to JSON first. The status is
        /// again not checked before the body is deserialised.
        /// </summary>
        public static async Task<TE> DoHttpPostGenericAsync<TE>(string MethodUrl, object Data, bool NoSessionId = false)
        {
            try
            {
                if (!await system.CacheGlobal.CheckAsync())
                {
                    throw new Exception("Could not initialize CacheGlobal");
                }

                foreach (var ClientConnection in ClientConnections)
                {
                    try
                    {
                        using (HttpClient HttpClient = new HttpClient())
                        {
                            HttpClient.Timeout = new TimeSpan(0, 10, 0);

                            if (Data == null)
                            {
                                HttpResponseMessage Result = await HttpClient.PostAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId), null);

                                string ResultContent = await Result.Content.ReadAsStringAsync();
                                return JsonConvert.DeserializeObject<TE>(ResultContent);
                            }

                            using (StringContent StringContent = new StringContent(JsonConvert.SerializeObject(Data)))
                            {
                                StringContent.Headers.ContentType = new MediaTypeHeaderValue(MediaTypeHeader);

                                HttpResponseMessage Result = await HttpClient.PostAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId), StringContent);
                                string ResultContent = await Result.Content.ReadAsStringAsync();
                                return JsonConvert.DeserializeObject<TE>(ResultContent);
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        continue;
                    }
                    finally
                    {

                    }
                }

                throw new Exception("Could not find any valid ClientConnection");
            }
            catch (Exception Ex)
            {
                return default(TE);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Uploads a file as multipart form data and deserialises the reply into TE, whatever the
        /// status code.
        /// </summary>
        public static async Task<TE> DoHttpPostFileAsync<TE>(string MethodUrl, byte[] DataFile, string DataFileName, object Data = null, string DataName = "", bool NoSessionId = false)
        {
            try
            {
                if (!await system.CacheGlobal.CheckAsync())
                {
                    throw new Exception("Could not initialize CacheGlobal");
                }

                foreach (var ClientConnection in ClientConnections)
                {
                    try
                    {
                        using (HttpClient HttpClient = new HttpClient())
                        {
                            HttpClient.Timeout = new TimeSpan(0, 10, 0);

                            // A missing file, an empty file or a blank file name returns
                            // default(TE) before any request is sent. This is checked inside the
                            // loop, so it only runs when at least one connection exists.
                            if (DataFile == null || DataFile?.Length == 0 || string.IsNullOrWhiteSpace(DataFileName))
                                return default(TE);

                            using (MultipartFormDataContent MultipartFormDataContent = new MultipartFormDataContent())
                            {
                                // The name is sent twice, once as a text part named FileName and
                                // once as the file part's file name, under the part name File.
                                MultipartFormDataContent.Add(new StringContent(DataFileName), "FileName");
                                MultipartFormDataContent.Add(new ByteArrayContent(DataFile), "File", DataFileName);

                                // The extra JSON part is added only when both Data and DataName
                                // are given; a missing DataName silently drops Data.
                                if (Data != null && !string.IsNullOrWhiteSpace(DataName))
                                    MultipartFormDataContent.Add(new StringContent(JsonConvert.SerializeObject(Data)), DataName);

                                HttpResponseMessage Result = await HttpClient.PostAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId), MultipartFormDataContent);
                                string ResultContent = await Result.Content.ReadAsStringAsync();
                                return JsonConvert.DeserializeObject<TE>(ResultContent);
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        continue;
                    }
                    finally
                    {

                    }
                }

                throw new Exception("Could not find any valid ClientConnection");
            }
            catch (Exception Ex)
            {
                return default(TE);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Same multipart upload as DoHttpPostFileAsync, but it returns whether the first
        /// connection that answers replied with 200.
        /// </summary>
        public static async Task<bool> DoHttpPostFileBooleanAsync(string MethodUrl, byte[] DataFile, string DataFileName, object Data = null, string DataName = "", bool NoSessionId = false)
        {
            try
            {
                if (!await system.CacheGlobal.CheckAsync())
                {
                    throw new Exception("Could not initialize CacheGlobal");
                }

                foreach (var ClientConnection in ClientConnections)
                {
                    try
                    {
                        using (HttpClient HttpClient = new HttpClient())
                        {
                            HttpClient.Timeout = new TimeSpan(0, 10, 0);

                            if (DataFile == null || DataFile?.Length == 0 || string.IsNullOrWhiteSpace(DataFileName))
                                return false;


                            using (MultipartFormDataContent MultipartFormDataContent = new MultipartFormDataContent())
                            {
                                if (!string.IsNullOrWhiteSpace(DataFileName))
                                    MultipartFormDataContent.Add(new StringContent(DataFileName), "FileName");

                                MultipartFormDataContent.Add(new ByteArrayContent(DataFile), "File", DataFileName);

                                if (Data != null && !string.IsNullOrWhiteSpace(DataName))
                                    MultipartFormDataContent.Add(new StringContent(JsonConvert.SerializeObject(Data)), DataName);

                                HttpResponseMessage Result = await HttpClient.PostAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId), MultipartFormDataContent);
                                // A non-200 answer returns false at once; later connections are
                                // not tried.
                                return Result.StatusCode == HttpStatusCode.OK;
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        continue;
                    }
                    finally
                    {

                    }
                }

                throw new Exception("Could not find any valid ClientConnection");
            }
            catch (Exception Ex)
            {
                return false;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Uploads a file together with a DoxInput and a list of ids as multipart parts, and
        /// deserialises the reply into TE without checking the status.
        /// </summary>
        public static async Task<TE> DoHttpPostFileBooleanDynamicDataAsync<TE>(string MethodUrl, byte[] DataFile, string DataFileName, DoxInput DoxInput, List<Guid> CompareIndexIds, bool NoSessionId = false)
        {
            try
            {
                if (!await system.CacheGlobal.CheckAsync())
                {
                    throw new Exception("Could not initialize CacheGlobal");
                }

                foreach (var ClientConnection in ClientConnections)
                {
                    try
                    {
                        // No Timeout is set here, so HttpClient's default timeout applies instead
                        // of the 10 minutes used by the other helpers.
                        using (HttpClient HttpClient = new HttpClient())
                        {
                            if (DataFile == null || DataFile?.Length == 0 || string.IsNullOrWhiteSpace(DataFileName))
                                return default(TE);

                            using (MultipartFormDataContent MultipartFormDataContent = new MultipartFormDataContent())
                            {
                                MultipartFormDataContent.Add(new StringContent(DataFileName), "FileName");
                                MultipartFormDataContent.Add(new ByteArrayContent(DataFile), "File", DataFileName);
                                // DOXINPUT and INDEXIDS are always added; a null DoxInput or a
                                // null list is serialised by Json.NET as the text "null".
                                MultipartFormDataContent.Add(new StringContent(JsonConvert.SerializeObject(DoxInput)), "DOXINPUT");
                                MultipartFormDataContent.Add(new StringContent(JsonConvert.SerializeObject(CompareIndexIds)), "INDEXIDS");

                                HttpResponseMessage Result = await HttpClient.PostAsync(await ResolveUrlAsync(MethodUrl, ClientConnection, NoSessionId), MultipartFormDataContent);
                                string ResultContent = await Result.Content.ReadAsStringAsync();
                                return JsonConvert.DeserializeObject<TE>(ResultContent);
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        // Any failure in this attempt, including a reply body that does not parse
                        // as TE, tries the next connection.
                        continue;
                    }
                    finally
                    {

                    }
                }

                throw new Exception("Could not find any valid ClientConnection");
            }
            catch (Exception Ex)
            {
                return default(TE);
            }
            finally
            {

            }
        }
        #endregion
    }
}
