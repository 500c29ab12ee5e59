/*
 * Binds the inherited BaseProxy behaviour for the DoxStatus model to the server path
 * /sw/local/morpheus/doxstatus and adds nothing else.
 */
using com.galnotia.sw.model.local.morpheus;

namespace com.galnotia.sw.client.proxy.standard.local.morpheus
{

    public class DoxStatus : BaseProxy<com.galnotia.sw.model.local.morpheus.DoxStatus>
    {

        public override string AppUrl { get { return "/sw/local/morpheus/doxstatus"; } }

        public DoxStatus()
        {
            
        }


        



    }
}
