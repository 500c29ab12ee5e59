/*
 * A document's file name together with its raw bytes.
 */
namespace com.galnotia.sw.model.local.morpheus
{
    public class DoxFile
    {
        public string FileName { get; set; }
        public byte[] Data { get; set; }
    }
}
