/*
 * A language entity, identified by Id and shown by Name.
 */
namespace com.galnotia.sw.model.core.system
{
    public class Language : BaseClass
    {
        public string Name { get; set; }
    }
}
