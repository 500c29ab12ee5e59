/*
 * Binds the inherited BaseProxy behaviour for the DoxQueued model to the server path
 * /sw/local/morpheus/doxqueued and adds nothing else.
 */
using com.galnotia.sw.model.local.morpheus;

namespace com.galnotia.sw.client.proxy.standard.local.morpheus
{

    public class DoxQueued : BaseProxy<com.galnotia.sw.model.local.morpheus.DoxQueued>
    {

        public override string AppUrl { get { return "/sw/local/morpheus/doxqueued"; } }

        public DoxQueued()
        {
            
        }


        



    }
}
