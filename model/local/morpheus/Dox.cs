/*
 * A stored document's record: its directory and file name, without the file's bytes.
 */
using System;

namespace com.galnotia.sw.model.local.morpheus
{
    public class Dox : BaseClass
    {
        public Guid DirectoryId { get; set; }
        public string FileName { get; set; }
    }
}
