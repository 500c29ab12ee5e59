/*
 * Upload details: the target directory and the new document's index values.
 */
using System;
using System.Collections.Generic;

namespace com.galnotia.sw.model.local.morpheus
{
    public class DoxInput
    {
        public Guid DirectoryId { get; set; }
        public List<DoxIndex> DoxIndexs { get; set; }
    }
}
