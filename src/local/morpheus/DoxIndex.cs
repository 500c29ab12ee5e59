/*
 * Binds the inherited BaseProxy behaviour for the DoxIndex model to the server path
 * /sw/local/morpheus/doxindex and adds nothing else.
 */
using com.galnotia.sw.model.local.morpheus;

namespace com.galnotia.sw.client.proxy.standard.local.morpheus
{

    public class DoxIndex : BaseProxy<com.galnotia.sw.model.local.morpheus.DoxIndex>
    {

        public override string AppUrl { get { return "/sw/local/morpheus/doxindex"; } }

        public DoxIndex()
        {
            
        }


        



    }
}
