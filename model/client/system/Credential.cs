/*
 * Username and password pair posted to the login route.
 */
namespace com.galnotia.sw.model.client.system
{
    public class Credential
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
