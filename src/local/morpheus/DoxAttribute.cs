/*
 * Binds the inherited BaseProxy behaviour for the DoxAttribute model to the server path
 * /sw/local/morpheus/doxattribute and adds nothing else.
 */
using com.galnotia.sw.model.local.morpheus;

namespace com.galnotia.sw.client.proxy.standard.local.morpheus
{

    public class DoxAttribute : BaseProxy<com.galnotia.sw.model.local.morpheus.DoxAttribute>
    {

        public override string AppUrl { get { return "/sw/local/morpheus/doxattribute"; } }

        public DoxAttribute()
        {
            
        }


        



    }
}
