/*
 * Binds the inherited BaseProxy behaviour for the Language model to the server path
 * /sw/core/system/language and adds nothing else.
 */
using com.galnotia.sw.model.core.system;

namespace com.galnotia.sw.client.proxy.standard.core.system
{

    public class Language : BaseProxy<com.galnotia.sw.model.core.system.Language>
    {

        public override string AppUrl { get { return "/sw/core/system/language"; } }

        public Language()
        {
            
        }


        



    }
}
