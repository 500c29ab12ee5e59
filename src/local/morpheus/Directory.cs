using System;
using com.galnotia.sw.model.local.morpheus;

namespace com.galnotia.sw.client.proxy.standard.local.morpheus
{

    /// <summary>
    /// Proxy for directory endpoints under AppUrl, adding grid sort calls.
    /// </summary>
    public class Directory : BaseProxy<com.galnotia.sw.model.local.morpheus.Directory>
    {

        public override string AppUrl { get { return "/sw/local/morpheus/directory"; } }

        public Directory()
        {
            
        }

        
        /// <summary>
        /// Saves the order of the IndexIds and sets the views to order mode based on DirectoryId
        /// </summary>
        /// <returns>Boolean</returns>
        /// <param name="DoxIndexIds">List of IndexIds in the desired order</param>
        /// <param name="DirectoryId">DirectoryId to identify the affected Directory</param>
        public async System.Threading.Tasks.Task<Boolean> GridSortSaveByIndexIdsAsync(System.Collections.Generic.List<System.Guid> DoxIndexIds, System.Guid DirectoryId)
        {
            try
            {
                // DirectoryId goes into the path; the ordered ids travel in the POST body, so
                // their list order is the saved order.
                string Url = string.Format("{0}/grid/sort/save/indexids/{1}", AppUrl, DirectoryId);
                return await Server.DoHttpPostBooleanAsync(Url, DoxIndexIds);
            }
            catch (System.Exception ex)
            {
                // Any exception, network or server, is reported as false.
                return false;
            }
            finally
            {

            }
        }


        /// <summary>
        /// Releases the sort order of the views based on DirectoryId
        /// </summary>
        /// <returns>Boolean</returns>
        /// <param name="DirectoryId">DirectoryId to identify the affected Directory</param>
        public async System.Threading.Tasks.Task<Boolean> GridSortReleaseAsync(System.Guid DirectoryId)
        {
            try
            {
                // Release is a GET with only the directory id in the path.
                string Url = string.Format("{0}/grid/sort/release/{1}", AppUrl, DirectoryId);
                return await Server.DoHttpGetBooleanAsync(Url);
            }
            catch (System.Exception ex)
            {
                // False covers both a server refusal and any exception.
                return false;
            }
            finally
            {

            }
        }




    }
}
