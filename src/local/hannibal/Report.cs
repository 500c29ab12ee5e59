/*
 * Binds the inherited BaseProxy behaviour for the Report model to the server path
 * /sw/local/hannibal/report and adds nothing else.
 */
using com.galnotia.sw.model.local.hannibal;

namespace com.galnotia.sw.client.proxy.standard.local.hannibal
{

    public class Report : BaseProxy<com.galnotia.sw.model.local.hannibal.Report>
    {

        public override string AppUrl { get { return "/sw/local/hannibal/report"; } }

        public Report()
        {
            
        }


        



    }
}
