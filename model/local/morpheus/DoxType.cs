/*
 * A named entity with nothing beyond its inherited Id.
 */
namespace com.galnotia.sw.model.local.morpheus
{
    public class DoxType : BaseClass
    {
        public string Name { get; set; }
    }
}
