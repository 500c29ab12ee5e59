/*
 * A named index field whose per-document values are kept in DoxIndex rows.
 */
namespace com.galnotia.sw.model.core.system
{
    public class ItemIndex : BaseClass
    {
        public string Name { get; set; }
    }
}
