/*
 * Asks for the documents with the listed Ids to be mailed to one recipient under one subject.
 */
using System;
using System.Collections.Generic;

namespace com.galnotia.sw.model.local.morpheus
{
    public class DoxEmail
    {
        public List<Guid> DoxIds { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
    }
}
