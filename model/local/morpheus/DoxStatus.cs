/*
 * Carries only the inherited Id and a Name.
 */
namespace com.galnotia.sw.model.local.morpheus
{
    public class DoxStatus : BaseClass
    {
        public string Name { get; set; }
    }
}
