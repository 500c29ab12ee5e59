/*
 * A directory's grid: its ordered index Ids and the Dox entries it holds.
 */
using System;
using System.Collections.Generic;

namespace com.galnotia.sw.model.local.morpheus
{
    public class DoxViewGrid
    {
        public Guid DirectoryId { get; set; }
        public List<Guid> IndexIds { get; set; }
        public List<Dox> Doxs { get; set; }
    }
}
