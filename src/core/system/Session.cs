/*
 * Client-side calls to the session endpoint: ping, login, logout, password change, and mandate
 * registration and listing. Each method resolves the base path AppUrl through Server, appends its
 * own route, and hands the HTTP call to a Server helper. Logout, password change and both mandate
 * calls first require Server.Session to exist and be authenticated, then put its Id, formatted
 * with Server.MediaGuidFormat, in the route. No method lets an exception escape: failures come
 * back as false, Guid.Empty or null.
 */
using System;
using System.Collections.Generic;
using com.galnotia.sw.model;
using com.galnotia.sw.model.client.system;
using Newtonsoft.Json;

namespace com.galnotia.sw.client.proxy.standard.core.system
{
    public class Session
    {
        /// <summary>
        /// Relative base path; every method passes it to Server.ResolveAppUrlAsync before adding
        /// route segments.
        /// </summary>
        public string AppUrl => "/sw/core/system/session";

        public Session()
        {
        }

        public async System.Threading.Tasks.Task<bool> PingAsync()
        {
            try
            {
                var appUrl = await Server.ResolveAppUrlAsync(AppUrl);
                // The route ends in the literal segment ##TOKEN##, sent as written from here; any
                // failure, including URL resolution, yields false.
                return await Server.DoHttpGetBooleanAsync($"{appUrl}/ping/##TOKEN##");
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public async System.Threading.Tasks.Task<Guid> LoginAsync(Credential Credential)
        {
            try
            {
                var appUrl = await Server.ResolveAppUrlAsync(AppUrl);
                // Credential is serialized to JSON as the request body; because the catch returns
                // Guid.Empty, callers detect a failed login by comparing against Guid.Empty.
                return await Server.DoHttpPostSimpleAsync<Guid>($"{appUrl}/login", JsonConvert.SerializeObject(Credential));
            }
            catch (Exception)
            {
                return Guid.Empty;
            }
            finally
            {
            }
        }

        public async System.Threading.Tasks.Task<bool> LogoutAsync()
        {
            try
            {
                // The guard throws into the local catch, so a missing or unauthenticated session
                // returns false without any request being sent.
                if (Server.Session == null || !Server.Session.IsAuthenticated)
                {
                    throw new Exception("No valid Session found");
                }

                var appUrl = await Server.ResolveAppUrlAsync(AppUrl);
                // Posts with a null body; the session id in the path is the only data sent.
                return await Server.DoHttpPostBooleanAsync($"{appUrl}/logout/{Server.Session.Id.ToString(Server.MediaGuidFormat)}", null);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public async System.Threading.Tasks.Task<bool> ChangePasswordAsync(string PasswordCurrent, string PasswordNew)
        {
            try
            {
                if (Server.Session == null || !Server.Session.IsAuthenticated)
                {
                    throw new Exception("No valid Session found");
                }

                var appUrl = await Server.ResolveAppUrlAsync(AppUrl);
                // Both passwords go through Uri.EscapeDataString so reserved characters stay
                // inside their own path segment, e.g. "a/b" becomes "a%2Fb".
                return await Server.DoHttpGetBooleanAsync($"{appUrl}/changepassword/{Server.Session.Id.ToString(Server.MediaGuidFormat)}/{Uri.EscapeDataString(PasswordCurrent)}/{Uri.EscapeDataString(PasswordNew)}");
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public async System.Threading.Tasks.Task<bool> RegisterMandateAsync(Guid MandateId)
        {
            try
            {
                if (Server.Session == null || !Server.Session.IsAuthenticated)
                {
                    throw new Exception("No valid Session found");
                }

                var appUrl = await Server.ResolveAppUrlAsync(AppUrl);
                // MandateId uses the default Guid format, while the session id uses
                // Server.MediaGuidFormat.
                return await Server.DoHttpGetBooleanAsync($"{appUrl}/register/mandate/{Server.Session.Id.ToString(Server.MediaGuidFormat)}/{MandateId}");
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public async System.Threading.Tasks.Task<List<Mandate>> GetMandateAsync()
        {
            try
            {
                if (Server.Session == null || !Server.Session.IsAuthenticated)
                {
                    throw new Exception("No valid Session found");
                }

                var appUrl = await Server.ResolveAppUrlAsync(AppUrl);
                return await Server.DoHttpGetAsync<List<Mandate>>($"{appUrl}/get/mandate/{Server.Session.Id.ToString(Server.MediaGuidFormat)}");
            }
            catch (Exception)
            {
                // null marks failure, as distinct from any list the server returns.
                return null;
            }
            finally
            {
            }
        }
    }
}
