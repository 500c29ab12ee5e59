/*
 * One set of index values, applied to every listed document alike.
 */
using System;
using System.Collections.Generic;

namespace com.galnotia.sw.model.local.morpheus
{
    public class DoxsIndexs
    {
        public List<Guid> DoxIds { get; set; }
        public List<DoxIndex> DoxIndexs { get; set; }
    }
}
