/*
 * Client proxy for the Dox model on top of BaseProxy, adding calls under /sw/local/morpheus/dox.
 * Each method builds a URL by appending a fixed path, and for some a Guid, to AppUrl, then hands
 * it to one Server helper. Grid and file reads use GET, searches, index updates and email use
 * POST, and uploads use file posts. No state is kept between calls. Every method catches any
 * exception and returns null or false instead of throwing, so callers must check the result.
 */
using System;
using System.Collections.Generic;
using com.galnotia.sw.model.local.morpheus;

namespace com.galnotia.sw.client.proxy.standard.local.morpheus
{

    public class Dox : BaseProxy<com.galnotia.sw.model.local.morpheus.Dox>
    {

        public override string AppUrl { get { return "/sw/local/morpheus/dox"; } }

        public Dox()
        {
            
        }

        /// <summary>
        /// Uploads a new file. When DoxInput is given it is sent with the bytes under the form name
        /// "DoxInput"; otherwise null and an empty name are passed, so only the file is sent. The
        /// Dox parsed from the server's reply is returned.
        /// </summary>
        public async System.Threading.Tasks.Task<com.galnotia.sw.model.local.morpheus.Dox> UploadFileAsync(byte[] Data, string DataFileName, DoxInput DoxInput = null)
        {
            try
            {
                string Url = string.Format("{0}/upload/file", AppUrl);
                return DoxInput != null ? await Server.DoHttpPostFileAsync<com.galnotia.sw.model.local.morpheus.Dox>(Url, Data, DataFileName, DoxInput, "DoxInput") : await Server.DoHttpPostFileAsync<com.galnotia.sw.model.local.morpheus.Dox>(Url, Data, DataFileName, null, "");
            }
            catch (System.Exception ex)
            {
                // Any failure, from building the request to parsing the reply, ends here as null.
                return null;
            }
            finally
            {

            }
        }


        /// <summary>
        /// Replaces a document's file content by id; the id is sent as the file name, no metadata.
        /// </summary>
        public async System.Threading.Tasks.Task<Boolean> UpdateFileAsync(byte[] Data, System.Guid DoxId)
        {
            try
            {
                // The Guid is written in its default hyphenated 36-character form, giving
                // /sw/local/morpheus/dox/update/file/ followed by the id.
                string Url = string.Format("{0}/update/file/{1}", AppUrl, DoxId);
                return await Server.DoHttpPostFileBooleanAsync(Url, Data, DoxId.ToString(), null, "");
            }
            catch (System.Exception ex)
            {
                // False here means an exception was thrown; a false from the server itself comes
                // back through the return above.
                return false;
            }
            finally
            {

            }
        }


        public async System.Threading.Tasks.Task<com.galnotia.sw.model.local.morpheus.Dox> UpdateFileByIndexsAsync(byte[] Data, string DataFileName, DoxInput DoxInput, System.Collections.Generic.List<System.Guid> CompareIndexIds)
        {
            try
            {
                string Url = string.Format("{0}/update/file/byindexs", AppUrl);
                // Unlike the other file posts, this one sends both the DoxInput and the
                // CompareIndexIds list with the bytes, and it expects a Dox back rather than a
                // Boolean.
                return await Server.DoHttpPostFileBooleanDynamicDataAsync<com.galnotia.sw.model.local.morpheus.Dox>(Url, Data, DataFileName, DoxInput, CompareIndexIds);
            }
            catch (System.Exception ex)
            {
                return null;
            }
            finally
            {

            }
        }


        /// <summary>
        /// Reads the grid view for one directory with a GET to get/grid/{DirectoryId}.
        /// </summary>
        public async System.Threading.Tasks.Task<DoxViewGrid> GetGridByDirectoryIdAsync(System.Guid DirectoryId)
        {
            try
            {
                string Url = string.Format("{0}/get/grid/{1}", AppUrl, DirectoryId);
                return await Server.DoHttpGetAsync<com.galnotia.sw.model.local.morpheus.DoxViewGrid>(Url);
            }
            catch (System.Exception ex)
            {
                return null;
            }
            finally
            {

            }
        }


        /// <summary>
        /// The three file getters differ only in their path segment: original, preview/pdf and
        /// preview64/pdf. Each returns a DoxFile, or null on failure.
        /// </summary>
        public async System.Threading.Tasks.Task<com.galnotia.sw.model.local.morpheus.DoxFile> GetFileOriginalByDoxIdAsync(System.Guid DoxId)
        {
            try
            {
                string Url = string.Format("{0}/get/file/original/{1}", AppUrl, DoxId);
                return await Server.DoHttpGetAsync<com.galnotia.sw.model.local.morpheus.DoxFile>(Url);
            }
            catch (System.Exception ex)
            {
                return null;
            }
            finally
            {

            }
        }


        public async System.Threading.Tasks.Task<com.galnotia.sw.model.local.morpheus.DoxFile> GetFilePreviewPdfByDoxIdAsync(System.Guid DoxId)
        {
            try
            {
                string Url = string.Format("{0}/get/file/preview/pdf/{1}", AppUrl, DoxId);
                return await Server.DoHttpGetAsync<com.galnotia.sw.model.local.morpheus.DoxFile>(Url);
            }
            catch (System.Exception ex)
            {
                return null;
            }
            finally
            {

            }
        }


        public async System.Threading.Tasks.Task<com.galnotia.sw.model.local.morpheus.DoxFile> GetFilePreview64PdfByDoxIdAsync(System.Guid DoxId)
        {
            try
            {
                string Url = string.Format("{0}/get/file/preview64/pdf/{1}", AppUrl, DoxId);
                return await Server.DoHttpGetAsync<com.galnotia.sw.model.local.morpheus.DoxFile>(Url);
            }
            catch (System.Exception ex)
            {
                return null;
            }
            finally
            {

            }
        }


        /// <summary>
        /// Posts the list of search strings as the request body.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<com.galnotia.sw.model.local.morpheus.Dox>> SearchFilesFullTextAsync(System.Collections.Generic.List<string> FullTexts)
        {
            try
            {
                string Url = string.Format("{0}/search/files/fulltexts", AppUrl);
                return await Server.DoHttpPostGenericAsync<List<com.galnotia.sw.model.local.morpheus.Dox>>(Url, FullTexts);
            }
            catch (System.Exception ex)
            {
                return null;
            }
            finally
            {

            }
        }


        /// <summary>
        /// Sends the same body as the full-text search above; only the grid segment in the path
        /// differs.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<com.galnotia.sw.model.local.morpheus.Dox>> SearchFilesGridFullTextAsync(System.Collections.Generic.List<string> FullTexts)
        {
            try
            {
                string Url = string.Format("{0}/search/files/grid/fulltexts", AppUrl);
                return await Server.DoHttpPostGenericAsync<List<com.galnotia.sw.model.local.morpheus.Dox>>(Url, FullTexts);
            }
            catch (System.Exception ex)
            {
                return null;
            }
            finally
            {

            }
        }


        /// <summary>
        /// Posts the whole DoxsIndexs object in one request and returns the server's Boolean; false
        /// also stands for any exception.
        /// </summary>
        public async System.Threading.Tasks.Task<Boolean> UpdateRangeIndexsAsync(DoxsIndexs DoxsIndexs)
        {
            try
            {
                string Url = string.Format("{0}/update/range/indexs", AppUrl);
                return await Server.DoHttpPostBooleanAsync(Url, DoxsIndexs);
            }
            catch (System.Exception ex)
            {
                return false;
            }
            finally
            {

            }
        }


        /// <summary>
        /// Posts the DoxEmail object to email/files. False covers both a negative server reply and
        /// any thrown exception.
        /// </summary>
        public async System.Threading.Tasks.Task<Boolean> EmailFilesAsync(DoxEmail DoxEmail)
        {
            try
            {
                string Url = string.Format("{0}/email/files", AppUrl);
                return await Server.DoHttpPostBooleanAsync(Url, DoxEmail);
            }
            catch (System.Exception ex)
            {
                return false;
            }
            finally
            {

            }
        }




    }
}
