/*
 * Binds the inherited BaseProxy behaviour for the ItemIndex model to the server path
 * /sw/core/system/itemindex and adds nothing else.
 */
using com.galnotia.sw.model.core.system;

namespace com.galnotia.sw.client.proxy.standard.core.system
{

    public class ItemIndex : BaseProxy<com.galnotia.sw.model.core.system.ItemIndex>
    {

        public override string AppUrl { get { return "/sw/core/system/itemindex"; } }

        public ItemIndex()
        {
            
        }


        



    }
}
