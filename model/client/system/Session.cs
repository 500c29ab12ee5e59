/*
 * A session Id with flags for whether it is authenticated and registered.
 */
using System;

namespace com.galnotia.sw.model.client.system
{
    public class Session
    {
        public Guid Id { get; set; }
        public bool IsAuthenticated { get; set; }
        public bool IsRegistered { get; set; }
    }
}
