/*
 * Carries only the inherited Id and a Name, like the other named entities.
 */
namespace com.galnotia.sw.model.local.morpheus
{
    public class DoxQueued : BaseClass
    {
        public string Name { get; set; }
    }
}
