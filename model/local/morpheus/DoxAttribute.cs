/*
 * A named attribute entity, keyed by its inherited Id.
 */
namespace com.galnotia.sw.model.local.morpheus
{
    public class DoxAttribute : BaseClass
    {
        public string Name { get; set; }
    }
}
