/*
 * A named mandate entity; the example prints these by Name.
 */
namespace com.galnotia.sw.model.client.system
{
    public class Mandate : BaseClass
    {
        public string Name { get; set; }
    }
}
