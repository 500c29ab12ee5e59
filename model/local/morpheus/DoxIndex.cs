using System;

namespace com.galnotia.sw.model.local.morpheus
{
    /// <summary>
    /// A document's value for one ItemIndex.
    /// </summary>
    public class DoxIndex : BaseClass
    {
        public Guid DoxId { get; set; }
        public Guid ItemIndexId { get; set; }
        public string Value { get; set; }
    }
}
