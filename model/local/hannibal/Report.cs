/*
 * A report entity carrying only an Id and a Name.
 */
namespace com.galnotia.sw.model.local.hannibal
{
    public class Report : BaseClass
    {
        public string Name { get; set; }
    }
}
