/*
 * Binds the inherited BaseProxy behaviour for the DoxType model to the server path
 * /sw/local/morpheus/doxtype and adds nothing else.
 */
using com.galnotia.sw.model.local.morpheus;

namespace com.galnotia.sw.client.proxy.standard.local.morpheus
{

    public class DoxType : BaseProxy<com.galnotia.sw.model.local.morpheus.DoxType>
    {

        public override string AppUrl { get { return "/sw/local/morpheus/doxtype"; } }

        public DoxType()
        {
            
        }


        



    }
}
