using Newtonsoft.Json;
using IxraTor.Classes;
using IxraTor.Enums;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace IxraTor.API
{
    public static class WebAPI
    {
        public static string GetBaseUrl()
        {
            // Every central endpoint below appends a relative path to this value, so a configured
            // BaseUrl has to end with '/' for the joined URLs to be valid.
            return GetConfigOrDefaultValue("BaseUrl", "https://central.vendor.example/");
        }

        public static string GetConfigOrDefaultValue(string keyName, string defaultValue)
        {
            // Sets the AppDomain's APP_CONFIG_FILE to the plugin's own .config file, so that
            // AppSettings reads the plugin's settings and not those of the host application.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", "AutoDeskPlugin.dll.config");
            string configValue = ConfigurationManager.AppSettings.Get(keyName);
            // A missing or empty key falls back to the default. A whitespace-only value passes
            // this test, so after the Trim below the method returns "" rather than the default.
            if (string.IsNullOrEmpty(configValue))
            {

                configValue = defaultValue;
            }
            configValue = configValue.Trim();
            return configValue;

        }

        public static string GetLoginUrl()
        {
           
         
            return GetBaseUrl() + "Editor/Session/Commonlogin";
        }

        public static string GetProjectPickerUrl(string tokenId)
        {
            string resultdata = string.Empty;
            // The session token travels in the query string. The log line below keeps only the
            // part up to the path, so the token is not written to the log.
            HttpWebRequest request = WebRequest.Create(GetBaseUrl() + "Editor/Filesmode/Projects?sessiontoken=" + tokenId) as HttpWebRequest;
            CoreGlobal.WriteLog("Project Picker :" + request.Address.GetLeftPart(UriPartial.Path));
            // An HTTP error status makes GetResponse throw WebException, which reaches the caller
            // because nothing here catches it.
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream(), true))
                {
                    var result = JsonConvert.DeserializeObject<ResultsWithStatusCode<string>>(streamReader.ReadToEnd());
                    // Any status other than Success, and a success with null Data, both leave the
                    // result as string.Empty. Callers cannot tell these cases apart.
                    if (result.Status == StatusCode.Success)
                    {

                        resultdata = result.Data;


                    }
                }
            }
            return resultdata;

        }


        public static string OpenFileUI(string tokenId, string projectUid, DrawingType drawingType)
        {
            string resultdata = string.Empty;
            // folderType is the enum member's name, for example DrawingType.Revit sends "Revit".
            // The other query values are appended without escaping.
            HttpWebRequest request = WebRequest.Create(GetBaseUrl() + "Editor/Filesmode/Open?sessionToken=" + tokenId + "&projectUId=" + projectUid + "&folderType=" + drawingType.ToString()) as HttpWebRequest;
            CoreGlobal.WriteLog("OpenFileUI :" + request.Address.GetLeftPart(UriPartial.Path));
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream(), true))
                {
                    var result = JsonConvert.DeserializeObject<ResultsWithStatusCode<string>>(streamReader.ReadToEnd());
                    // Same contract as GetProjectPickerUrl: the method returns Data only on
                    // Success, and otherwise returns an empty string.
                    if (result.Status == StatusCode.Success)
                    {

                        resultdata = result.Data;


                    }
                }
            }
            return resultdata;

        }

        public static string GenerateSketchUrl(long contentId, string navigateUrl)
        {
            var baseUri = new Uri(GetBaseUrl());

            string sketchUrl = string.Format("{0}{1}/EnterpriseDesktop/DesktopClientUI/AppZoneV2/appholder/#editor/?fileId={2}", baseUri.GetLeftPart(UriPartial.Scheme), navigateUrl, contentId);
          CoreGlobal.WriteLog("sketchUrl :" + sketchUrl);
            return sketchUrl;


        }


        public static string GetZoneSessionId(string tokenId,string navigateUrl)
        {
            // Returns the raw response body without any JSON decoding, or null when the central
            // host's root does not answer (see IsWebSiteAvailable).
            return CallHttpWebGetRequest(GetBaseUrl() + "Editor/Filesmode/GetZoneSessionId?navigateURL="+ navigateUrl + "&globalId=" + tokenId);
           
        }

        public static string GetZoneProjectId(string projectSessionId, string projectUid)
        {
            // Targets the same central host as GetZoneSessionId and follows the same rules: the
            // raw body is returned, or null when the root check fails.
            return CallHttpWebGetRequest(GetBaseUrl() + "Editor/Filesmode/GetZoneProjectId?projectUId=" + projectUid + "&sessionId=" + projectSessionId);

        }

        public static string GetSaxSessionId(string tokenId)
        {
         
            // Makes two requests per call: the root-availability probe, then the GET itself.
            return CallHttpWebGetRequest(GetBaseUrl() + "Editor/Filesmode/GetSaxSessionId?globalId=" + tokenId);
        }


         /// <summary>
         /// Query values are escaped, so a folder or file name with '&amp;', '#' or '+' reaches the
         /// server as it is.
         /// </summary>
         public static string getSaveAsUI(string tokenId, string navigateUrl, string projectUId,
    string folder, string fileName)
        {
            string resultdata = string.Empty;
            // Only the path is logged, because the query holds the session token and file details.
            HttpWebRequest request = WebRequest.Create(GetBaseUrl() + "Editor/Filesmode/SaveAs?navigateURL=" + Uri.EscapeDataString(navigateUrl) + "&sessionToken="+ Uri.EscapeDataString(tokenId) +"&projectUId=" + Uri.EscapeDataString(projectUId) + "&folder="+ Uri.EscapeDataString(folder)+"&filename="+ Uri.EscapeDataString(fileName)) as HttpWebRequest;
            CoreGlobal.WriteLog("getSaveAsUI :" + request.Address.GetLeftPart(UriPartial.Path));
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream(), true))
                {
                    // Returns Data only when Status is Success. Otherwise it returns string.Empty,
                    // and an HTTP error status throws from GetResponse.
                    var result = JsonConvert.DeserializeObject<ResultsWithStatusCode<string>>(streamReader.ReadToEnd());
                    if (result.Status == StatusCode.Success)
                    {

                        resultdata = result.Data;


                    }
                }
            }
            return resultdata;

        }


        public static ResultsWithStatusCode<bool> UpdateThumbnail(FileStream stream,long itemId, string tokenId,string navigationUrl,string projectUid)
        {
         

            // The request goes to the central host, while the zone's navigateURL travels inside
            // the JSON part instead of the URL.
            var apiPath = new Uri(WebAPI.GetBaseUrl() + "Editor/Filesmode/SaveThumbnail");

            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("contentID", itemId);
            jsonData.Add("gloablId", tokenId);
            jsonData.Add("navigateURL", navigationUrl);
            jsonData.Add("projectUId", projectUid);
         
            // The dictionary becomes the form part named "inputData". Its key spellings are what
            // the server receives, so renaming a key changes the request.
            string inputData = JsonConvert.SerializeObject(jsonData, Formatting.Indented);

            HttpContent jsonContent = new StringContent(inputData);
            HttpContent fileStreamContent = new StreamContent(stream);
            // The file part uses FileStream.Name, which is the path the stream was opened with, as
            // its file name.
            fileStreamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                Name = "file",
                FileName = stream.Name
            };


            // This HttpClient keeps the default timeout of about 100 seconds, unlike SaveFile,
            // which raises its timeout.
            using (HttpClient client = new HttpClient())
            {
                // Disposing formData also disposes its parts, and disposing the StreamContent
                // disposes the caller's FileStream. The stream should therefore not be reused
                // after this call.
                using (var formData = new MultipartFormDataContent())
                {
                    formData.Add(jsonContent, "inputData");
                    formData.Add(fileStreamContent);
                    // Blocks on .Result. The body is read before the status is checked, so it is
                    // fetched even for error responses.
                    var asyncResult = client.PostAsync(apiPath, formData);
                    var readResult = asyncResult.Result.Content.ReadAsStringAsync();
                    if (asyncResult.Result.IsSuccessStatusCode)
                    {
                        if (!string.IsNullOrEmpty(readResult.Result))
                        {
                            var saveFileResult = JsonConvert.DeserializeObject<ResultsWithStatusCode<bool>>(readResult.Result);
                            return saveFileResult;
                        }
                    }

                }
            }

            // The method returns null for a non-success status or an empty body. Transport errors
            // are not caught and propagate as exceptions.
            return null;
        }


        public static ResultsWithStatusCode<ItemDetails> SaveFile(FileStream stream,SaveInfo saveInfo,DrawingType drawingType, out string errormessage)
        {
            // Stays "Success" when the method returns null because of a non-success status or an
            // empty body; it is overwritten only inside the catch blocks.
            errormessage = "Success";
            var apiPath = new Uri(WebAPI.GetBaseUrl() + "Editor/Filesmode/Save");
            // Writes into the caller's saveInfo. An empty Filelocation becomes the config value
            // "Type" or, when that is missing, the drawing type's name, for example "BIM".
            if (string.IsNullOrEmpty(saveInfo.Filelocation))
                saveInfo.Filelocation = GetConfigOrDefaultValue("Type", drawingType.ToString());
            CoreGlobal.WriteLog("SaveFile :" + apiPath);
            CoreGlobal.WriteLog("File Location:" + saveInfo.Filelocation);
            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("gloablId", saveInfo.SessionId);
            jsonData.Add("navigateURL", saveInfo.Project.NavigateURL);
            jsonData.Add("projectUId", saveInfo.Project.ProjectUId);
            jsonData.Add("itemType", saveInfo.Filelocation);
            jsonData.Add("folderId", saveInfo.FolderId);
            jsonData.Add("overwrite", saveInfo.OverWrite);
            jsonData.Add("contentID", saveInfo.ContentId);
            jsonData.Add("fileExtension", saveInfo.FileExtention);
            jsonData.Add("projectId", saveInfo.Project.ProjectId);
            jsonData.Add("folderName", saveInfo.FolderName);
            jsonData.Add("isCreateLocation", saveInfo.IsCreateLocation);
            // Sheet extraction is requested on every save, whatever the input says.
            jsonData.Add("isExtract2DSheets", true);
            jsonData.Add("isOverlayLocation", saveInfo.IsOverlayLocation);
            jsonData.Add("isRerun", saveInfo.IsRerun);
            jsonData.Add("revisionSheets", saveInfo.IsRevision);
            // refContentId is omitted from the JSON entirely when it is null, rather than being
            // sent as null.
            if (saveInfo.RefContentId.HasValue)
                jsonData.Add("refContentId", saveInfo.RefContentId);
            // A 2D publish also sends its drawing set and split choice.
            if (saveInfo is ExtractSheetInput sheetInput)
            {
                jsonData.Add("splitDocument", sheetInput.SplitDocument);
                jsonData.Add("drawingFolderId", sheetInput.DrawingFolderId);
                jsonData.Add("drawingFolderName", sheetInput.DrawingFolderName);
            }


            string inputData = JsonConvert.SerializeObject(jsonData, Formatting.Indented);
            // Every occurrence of the session id's text in the JSON is replaced with "***" in the
            // log copy only. The request still carries the real value.
            string sessionId = saveInfo.SessionId == null ? null : saveInfo.SessionId.ToString();
            string logData = string.IsNullOrEmpty(sessionId) ? inputData : inputData.Replace(sessionId, "***");
            CoreGlobal.WriteLog("SaveFile Input :" + logData);
            HttpContent jsonContent = new StringContent(inputData);
            HttpContent fileStreamContent = new StreamContent(stream);
            fileStreamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                Name = "file",
                FileName = string.IsNullOrEmpty(saveInfo.FileName) ? stream.Name : saveInfo.FileName
            };

            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // Large uploads can take minutes, so the timeout here is raised well above
                    // HttpClient's default.
                    client.Timeout = TimeSpan.FromMinutes(20);
                     

                    using (var formData = new MultipartFormDataContent())
                    {
                        formData.Add(jsonContent, "inputData");

                        formData.Add(fileStreamContent);

                   
                       
                        // As in UpdateThumbnail, disposing formData at the end of this block also
                        // disposes the caller's stream.
                        var asyncResult = client.PostAsync(apiPath, formData);
                        var readResult = asyncResult.Result.Content.ReadAsStringAsync();

                        if (asyncResult.Result.IsSuccessStatusCode)
                        {
                            if (!string.IsNullOrEmpty(readResult.Result))
                            {
                                var saveFileResult = JsonConvert.DeserializeObject<ResultsWithStatusCode<ItemDetails>>(readResult.Result);
                                return saveFileResult;
                            }
                        }

                    }
                }
            }
            catch (TaskCanceledException ec)
            {
                errormessage = ec.Message;

                CoreGlobal.WriteLog("TaskCanceledException SaveFile :" + ec.Message);
            }
            catch(Exception e)
            {
                errormessage = e.Message;
                CoreGlobal.WriteLog("Exception SaveFile :" + e.Message);
            }
            // Reached after any caught exception, or after a non-success status or empty body.
            // Only in the exception cases does errormessage carry a message.
            return null;
        }

        public static ResultSet<List<FolderDetails>> GetFolders(string navigateurl, string appZoneSessionId)
        {
            try
            {
                // This empty ResultSet is the value returned when the status is non-success or the
                // body is empty. Null is returned only when an exception occurs.
                ResultSet<List<FolderDetails>> resultSet = new ResultSet<List<FolderDetails>>();

                // Calls the zone host directly, with the scheme fixed to https and the session id
                // passed unescaped in the query.
                var apiPathForGet = new Uri("https://" + navigateurl + "/Enterprisedesktop/FileIt/Files.iapi/GetDrawingSets?"
                                                + "sessionId=" + appZoneSessionId);
                CoreGlobal.WriteLog("GetFolders :" + apiPathForGet.GetLeftPart(UriPartial.Path));
                using (HttpClient client = new HttpClient())
                {
                    // Blocks on .Result, so a call made from a thread with a single-threaded
                    // synchronization context waits synchronously.
                    var asyncResultForGet = client.GetAsync(apiPathForGet);
                    var readResult = asyncResultForGet.Result.Content.ReadAsStringAsync();

                    if (asyncResultForGet.Result.IsSuccessStatusCode)
                    {
                        if (!string.IsNullOrEmpty(readResult.Result))
                        {
                            resultSet = JsonConvert.DeserializeObject<ResultSet<List<FolderDetails>>>(readResult.Result);
                        }
                    }
                }
                // Callers must handle three outcomes: a deserialized set, an empty set, or null.
                return resultSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Exceptions, error statuses and the server's response body are all kept inside this
        /// method, so the caller learns nothing about the outcome. When sessionId is left null, the
        /// query ends in "sessionId=" with no value.
        /// </summary>
        public static void AddFolders(string navigateurl,string folderName,string parentId,string projectId,string sessionId=null)
        {
            try
            {
                ResultSet<List<FolderDetails>> resultSet = new ResultSet<List<FolderDetails>>();

                var apiPathForGet = new Uri("https://" + navigateurl + "/Enterprisedesktop/FileIt/Files.iapi/AddFolder?"
                                                + "sessionId=" + sessionId);
                CoreGlobal.WriteLog("AddFolders :" + apiPathForGet.GetLeftPart(UriPartial.Path));
                Dictionary<string, object> jsonData = new Dictionary<string, object>();
                jsonData.Add("parentId", parentId);
                jsonData.Add("projectId", projectId);
                jsonData.Add("name", folderName);
                // folderType is sent as the fixed integer 2.
                jsonData.Add("folderType", 2);
                string inputData = JsonConvert.SerializeObject(jsonData, Formatting.Indented);
                CoreGlobal.WriteLog("AddFolders Input :" + inputData);
                HttpContent jsonContent = new StringContent(inputData);
              
                using (HttpClient client = new HttpClient())
                {

                    // The JSON is posted as the raw request body, not as a multipart form as the
                    // save calls do.
                    var asyncResultForGet = client.PostAsync(apiPathForGet, jsonContent);
                    var readResult = asyncResultForGet.Result.Content.ReadAsStringAsync();

                    if (asyncResultForGet.Result.IsSuccessStatusCode)
                    {

                        if (!string.IsNullOrEmpty(readResult.Result))
                        {
                            resultSet = JsonConvert.DeserializeObject<ResultSet<List<FolderDetails>>>(readResult.Result);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The root-availability check runs first. When the root does not answer, the method
        /// returns null without ever sending the real request.
        /// </summary>
        private static string CallHttpWebGetRequest(string url)
        {
            bool isServerAvailable = IsWebSiteAvailable(url);
            if (isServerAvailable)
            {
                var webRequest = WebRequest.Create(url);
                webRequest.Method = "GET";
                // The response is disposed so its connection goes back to the pool; an error
                // status throws a WebException.
                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                    return new StreamReader(webResponse.GetResponseStream()).ReadToEnd();
            }
            return null;
        }
        private static bool IsWebSiteAvailable(string url)
        {
            // A malformed url throws UriFormatException here. That exception is not a
            // WebException, so it reaches the caller.
            Uri uri = new Uri(url);
            var path = uri.PathAndQuery;
            var rootUrl = uri.ToString().Replace(path, "");
            var results = string.Empty;

            WebRequest request = WebRequest.Create(rootUrl);
            try
            {
                // Any successful response counts as available, and the response is disposed
                // immediately. An error status such as 404 on the root throws WebException and
                // counts as unavailable.
                using (WebResponse response = request.GetResponse())
                {
                }
            }
            catch (WebException ex)
            {
                results += (results.Length > 0 ? "\n" : "") + ex.Message;
            }

            // Returns true exactly when no WebException was caught; the collected messages are
            // used only for this emptiness test.
            return results.Length == 0;
        }

        public static bool IsHierarchyAvailable(string navigateurl,string tokenId,string fileId,string appZoneSession)
        {
            var isAvailable = false;
            // The item id and session id are appended to the query without escaping. The tokenId
            // parameter does not appear in the request.
            var apiPathForGet = new Uri("https://" + navigateurl + "/EnterpriseDesktop/ProjectLocations/ProjectLocations/IsLocationHierarchyActiveForItem?"
                                            + "itemId=" + fileId + "&sessionId=" + appZoneSession);
            using (HttpClient client = new HttpClient())
            {
                CoreGlobal.WriteLog("IsHierarchyAvailable :" + apiPathForGet.GetLeftPart(UriPartial.Path));
                var asyncResultForGet = client.GetAsync(apiPathForGet);
                var readResult = asyncResultForGet.Result.Content.ReadAsStringAsync();

                if (asyncResultForGet.Result.IsSuccessStatusCode)
                {
                    if (!string.IsNullOrEmpty(readResult.Result))
                    {
                        // The body is compared to "true" after lower-casing and trimming, so "
                        // True\n" gives true, while "1" or a JSON object gives false.
                        isAvailable = readResult.Result.ToLower().Trim() == "true";
                    }
                }
            }
             
            // Error statuses and empty bodies give false. Transport errors from .Result propagate
            // to the caller.
            return isAvailable;
        }

        /// <summary>
        /// Returns an empty ValuesResultSet rather than null on a non-success status or an empty
        /// body; transport errors throw.
        /// </summary>
        public static ValuesResultSet<Hierarchy> GetHierarchy(string navigateurl, string tokenId, string fileId, string appZoneSessionId)
        {

            ValuesResultSet<Hierarchy> resultSet = new ValuesResultSet<Hierarchy>();

            // isRerun is always false in this query, unlike SaveFile, which takes it from
            // SaveInfo.
            var apiPathForGet = new Uri("https://" + navigateurl + "/EnterpriseDesktop/projectlocations/projectlocations/GetBIMLevelsByObjectId?"
                                            + "itemId=" + fileId + "&isRerun=false&sessionId=" + appZoneSessionId);
            CoreGlobal.WriteLog("GetHierarchy :" + apiPathForGet.GetLeftPart(UriPartial.Path));
            using (HttpClient client = new HttpClient())
            {
                var asyncResultForGet = client.GetAsync(apiPathForGet);
                var readResult = asyncResultForGet.Result.Content.ReadAsStringAsync();

                if (asyncResultForGet.Result.IsSuccessStatusCode)
                {
                    if (!string.IsNullOrEmpty(readResult.Result))
                    {
                        resultSet = JsonConvert.DeserializeObject<ValuesResultSet<Hierarchy>>(readResult.Result);
                    }
                }
            }
            return resultSet;
        }

        public static DownloadDetails DownloadFile(long itemId, string tokenId, string projectUid)
        {
            // The itemId is converted to text, while the other values are appended unescaped.
            HttpWebRequest request = WebRequest.Create(GetBaseUrl() + "Editor/Filesmode/CheckContent?sessionToken=" + tokenId + "&projectUId=" + projectUid + "&itemId=" + itemId.ToString()) as HttpWebRequest;
            CoreGlobal.WriteLog("DownloadFile :" + request.Address.GetLeftPart(UriPartial.Path));
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream(), true))
                {
                    var result = JsonConvert.DeserializeObject<ResultsWithStatusCode<DownloadDetails>>(streamReader.ReadToEnd());
                    // Unlike the string-returning methods, this one yields null instead of an
                    // empty value when the status is not Success.
                    if (result.Status == StatusCode.Success)
                    {

                        return result.Data;


                    }
                }
            }

            return null;
        }

    }
}
