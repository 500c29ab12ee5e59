/*
 * A named folder; Dox entries point to it by DirectoryId.
 */
namespace com.galnotia.sw.model.local.morpheus
{
    public class Directory : BaseClass
    {
        public string Name { get; set; }
    }
}
