using com.galnotia.sw.model.client.system;
using System.Collections.Generic;

namespace BackEnd
{
    /// <summary>
    /// A user of the back end stand-in, as users.json holds it.
    /// </summary>
    public class User
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public List<Mandate> Mandates { get; set; }
    }
}
