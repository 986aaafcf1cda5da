/*
 * Wraps the storage service's HTTP calls: form-encoded POSTs whose JSON reply carries a boolean
 * "status", a multipart file upload, a login call whose reply is "key:value" lines, and a fetch of
 * the service list. Instance calls share state: POSTWebCall and POSTFileUpload leave the parsed
 * reply in jsonResponse, which CallGetDir, CallDropTo and CallPutFile read right after a
 * successful POST. When POSTWebCall gets a 401 with the expired-session body, it logs in again
 * with the credentials in Globals.ThisAddIn, saves the settings, swaps the session id in the form
 * data and retries once. Errors are stored as text in the Last* properties, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Net;
using System.IO;
using System.Web;

using Newtonsoft.Json.Linq;

namespace dalrato
{
    /// <summary>
    /// One instance is bound to one session id and server; its fields hold the request and reply of
    /// the call in progress, so an instance serves one call at a time.
    /// </summary>
    public class DalraToAPI
    {
        /// <summary>
        /// Empty after a call that raised no exception, even when the server's "status" was false;
        /// holds the login failure text when session renewal failed.
        /// </summary>
        public string LastNetError { get { return m_strLastError; } }
        /// <summary>
        /// Set only by CallPutFile, from the "errmsg" field of a 200 reply whose status is false.
        /// </summary>
        public string LastAPIError { get { return m_strLastAPIError; } }
        /// <summary>
        /// Reset to NotRequired at the start of every POSTWebCall, so it describes only the most
        /// recent call.
        /// </summary>
        public SessionRenewalStatus LastSessionRenewal {  get { return m_eLastSessionRenewal; } }

        private string m_strLastError = "";
        private string m_strLastAPIError = "";
        
        /// <summary>
        /// Used by POSTWebCall, Authenticate and RetrieveSubscriptionServices; the upload uses its
        /// own ten-minute timeout.
        /// </summary>
        private const int TIMEOUT = 10000;   // in ms
        public const int MAX_DROP_ITEMS = 100;

        /// <summary>
        /// Sent as the only email_list entry in CallDropTo, together with do_not_notify=1.
        /// </summary>
        const string DROPTO_DUMMY_EMAIL = "pi@fileshare.example";
        const string URL_AUTHENTICATION_SERVER = "https://auth.authservice.example/";

        //
        private HttpWebRequest httpRequest;
        /// <summary>
        /// Reply fields: jsonResponse and strResponse survive the finally blocks so the Call
        /// methods can read them after the POST returns.
        /// </summary>
        private HttpWebResponse httpResponse;
        private JObject jsonResponse;
        private string strResponse;

        private string strSessionID;
        /// <summary>
        /// Endpoints are built as new Uri(urlUserServer, "/storage/..."); the leading "/" makes
        /// each path replace any path here, keeping only scheme and host.
        /// </summary>
        private Uri urlUserServer;

        /// <summary>
        /// NotRequired: no expired session seen; Done: a new login succeeded and the request was
        /// retried; Failed: the new login failed.
        /// </summary>
        public enum SessionRenewalStatus
        {
            NotRequired,
            Done,
            Failed
        }
        private SessionRenewalStatus m_eLastSessionRenewal;

        public DalraToAPI(string sid, string server)
        {
            strSessionID = sid;
            urlUserServer = new Uri("https://" + server);
        }

        /// <summary>
        /// Builds "k1=v1&amp;k2=v2" with each value URL-encoded and keys left as given; e.g. sid "a
        /// b" and path "/x" give "sid=a+b&amp;path=%2fx". An empty dictionary leaves an empty
        /// string, and Substring(1) then throws ArgumentOutOfRangeException.
        /// </summary>
        public bool POSTWebCall(Uri urlEndPoint, IDictionary<string, string> dctFormData)
        {
            string strFormData = "";

            foreach (KeyValuePair<string, string> fld in dctFormData)
            {
                strFormData += String.Format("&{0}={1}", fld.Key, HttpUtility.UrlEncode(fld.Value));
            }
            strFormData = strFormData.Substring(1); // remove beginning '&'

            return POSTWebCall(urlEndPoint, strFormData, true);
        }

        /// <summary>
        /// Returns true only for an HTTP 200 whose JSON has "status" true. A non-JSON 200 body
        /// makes JObject.Parse throw, which the last catch turns into a LastNetError message.
        /// bRenewSession false blocks renewal, which is how the retry after a new login stops after
        /// one attempt.
        /// </summary>
        public bool POSTWebCall(Uri urlEndPoint, String strFormData, Boolean bRenewSession = true)
        {
            StreamReader rdrHttpResponse = null;
            bool bSessionExpired = false;
            bool bResult = false;

            m_eLastSessionRenewal = SessionRenewalStatus.NotRequired;

            m_strLastError = "";
            try
            {
                httpRequest = (HttpWebRequest)WebRequest.Create(urlEndPoint);
                httpRequest.AllowAutoRedirect = true;
                httpRequest.KeepAlive = true;
                httpRequest.Timeout = DalraToAPI.TIMEOUT;
                httpRequest.Method = "POST";

                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = strFormData.Length;

                // The writer is closed before GetResponse so the whole body is flushed and the
                // request is complete.
                StreamWriter writer = new StreamWriter(httpRequest.GetRequestStream());
                writer.Write(strFormData);
                writer.Close();

                httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    rdrHttpResponse = new StreamReader(httpResponse.GetResponseStream());
                    strResponse = rdrHttpResponse.ReadToEnd();

                    jsonResponse = JObject.Parse(strResponse);
                    bResult = jsonResponse.Value<bool>("status");
                }
            }
            catch (ProtocolViolationException ex)
            {
                m_strLastError = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            catch (WebException ex)
            {
                m_strLastError = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Status.ToString() + ":\t" + ex.Message;

                // Check for renew session
                if (bRenewSession && ex.Status == WebExceptionStatus.ProtocolError)
                {
                    httpResponse = (HttpWebResponse)ex.Response;
                    if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        rdrHttpResponse = new StreamReader(httpResponse.GetResponseStream());

                        // A body that is not a JSON object, e.g. a proxy's HTML page, leaves
                        // jsonResponse null.
                        try
                        {
                            jsonResponse = JObject.Parse(rdrHttpResponse.ReadToEnd());
                        }
                        catch (Newtonsoft.Json.JsonReaderException)
                        {
                            jsonResponse = null;
                        }
                        if (jsonResponse != null)
                        {
                            // Both fields must match, ignoring case, for the 401 to count as an
                            // expired session. Any other 401, or one lacking either field, stays an
                            // error.
                            bSessionExpired = String.Equals(jsonResponse.Value<string>("http_status"), "401 Invalid user profile", StringComparison.InvariantCultureIgnoreCase)
                                && String.Equals(jsonResponse.Value<string>("errmsg"), "Invalid user profile.", StringComparison.InvariantCultureIgnoreCase);
                        }
                    }
                }
                // The error reply holds the connection until it is closed.
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
                // Null, not empty, marks an error the renewal below will take over: it is either
                // replaced by the retry or set to the login failure text.
                if (bSessionExpired)
                {
                    m_strLastError = null;
                }
            }
            catch (IOException ex)
            {
                m_strLastError = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            catch (Exception ex)
            {
                m_strLastError = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            finally
            {
                // Request and response fields are cleared after each call; jsonResponse and
                // strResponse are kept for the caller.
                if (rdrHttpResponse != null)
                {
                    rdrHttpResponse.Close();
                }
                rdrHttpResponse = null;
                httpResponse = null;
                httpRequest = null;
            }

            if (bResult)
            {
                return true;
            }

            // Renewal uses the username, password and service code the login dialog stored in
            // Globals.ThisAddIn.
            if (bSessionExpired)
            {
                String sNewSessionID;

                string server = null;
                string strFailureMessage = null;

                // Authenticate reports success by leaving the failure message empty; the session
                // id and server come back through its result and ref argument.
                sNewSessionID = Authenticate(Globals.ThisAddIn.Username, Globals.ThisAddIn.Password, Globals.ThisAddIn.ServiceCode, ref server, ref strFailureMessage);

                if (String.IsNullOrEmpty(strFailureMessage))
                {
                    Globals.ThisAddIn.SessionID = sNewSessionID;
                    Globals.ThisAddIn.Server = server;

                    // Persisted the same way as in LoginDialog, so the next click starts from the
                    // renewed session.
                    if (Globals.ThisAddIn.SolutionStorageSupported)
                    {
                        Globals.ThisAddIn.SaveSettings();
                    }
                    else
                    {
                        Globals.ThisAddIn.SaveSettings2XML();
                    }

                    // Amend previous request with new session
                    strFormData = strFormData.Replace(strSessionID, sNewSessionID);

                    urlUserServer = new Uri("https://" + server);
                    strSessionID = sNewSessionID;

                    // Passing false means a second 401 is reported as an error rather than
                    // starting another login.
                    bResult = POSTWebCall(urlEndPoint, strFormData, false);
                    // Set after the retry, which resets it at its start like every POST.
                    m_eLastSessionRenewal = SessionRenewalStatus.Done;
                    return bResult;
                }
                else
                {
                    // The login failure text replaces the null set in the catch, so callers see
                    // why the request failed.
                    m_eLastSessionRenewal = SessionRenewalStatus.Failed;
                    m_strLastError = strFailureMessage;
                    strResponse = "";
                    jsonResponse = null;
                    return false;
                }
            }

            // Cleared so a caller never reads a reply left by an earlier call.
            strResponse = "";
            jsonResponse = null;

            return false;
        }

        /// <summary>
        /// Sends each dctValues entry and then each file in dctFiles as parts of one
        /// multipart/form-data body and returns true for a 200 reply with "status" true. It neither
        /// renews sessions nor resets LastSessionRenewal.
        /// </summary>
        public bool POSTFileUpload(Uri urlEndPoint, Dictionary<string, string> dctValues, Dictionary<string, string> dctFiles)
        {
            StreamReader rdrHttpResponse = null;
            Stream requestStream = null;
            bool bResult = false;

            m_strLastError = "";
            jsonResponse = null;

            // The boundary is the current tick count in hex; every part starts with CRLF "--"
            // boundary CRLF, and the body ends with CRLF "--" boundary "--" CRLF.
            string boundaryStr = "----------------------------" + DateTime.Now.Ticks.ToString("x");
            byte[] boundaryBytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundaryStr + "\r\n");
            byte[] endBoundaryBytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundaryStr + "--\r\n");

            try
            {
                httpRequest = (HttpWebRequest)WebRequest.Create(urlEndPoint);
                httpRequest.AllowAutoRedirect = true;
                httpRequest.KeepAlive = true;
                // Ten minutes, against ten seconds for other calls, since the whole file is sent
                // in this request.
                httpRequest.Timeout = 600000;    // set to 10 minutes
                httpRequest.Method = "POST";

                httpRequest.ContentType = "multipart/form-data; boundary=" + boundaryStr;

                requestStream = httpRequest.GetRequestStream();

                foreach (string key in dctValues.Keys)
                {
                    // A field part is its header, a blank line and the value; the CRLF that starts
                    // the next boundary ends the value.
                    byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(String.Format("Content-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}", key, dctValues[key]));

                    requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                    requestStream.Write(formitembytes, 0, formitembytes.Length);
                }

                foreach (string key in dctFiles.Keys)
                {
                    // A path that does not exist is skipped, and the request goes out without that
                    // file part.
                    if (File.Exists(dctFiles[key]))
                    {
                        int bytesRead = 0;
                        byte[] buffer = new byte[4096];

                        // The filename parameter carries the path exactly as given in dctFiles,
                        // not just the file name.
                        byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(String.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\""
                                                                                                + "\r\nContent-Type: application/octet-stream\r\n\r\n",
                                                                                                key, dctFiles[key]));

                        requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                        requestStream.Write(formitembytes, 0, formitembytes.Length);

                        using (FileStream fs = new FileStream(dctFiles[key], System.IO.FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            // The file is copied in 4096-byte chunks, so its size does not set
                            // memory use.
                            while ((bytesRead = fs.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                requestStream.Write(buffer, 0, bytesRead);
                            }
                            fs.Close();
                        }
                    }
                }
                requestStream.Write(endBoundaryBytes, 0, endBoundaryBytes.Length);
                requestStream.Close();
                // Null marks the body as finished, so the finally block does not abort the
                // request.
                requestStream = null;

                httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    rdrHttpResponse = new StreamReader(httpResponse.GetResponseStream());
                    strResponse = rdrHttpResponse.ReadToEnd();

                    jsonResponse = JObject.Parse(strResponse);
                    bResult = jsonResponse.Value<bool>("status");
                }
            }
            catch (ProtocolViolationException ex)
            {
                m_strLastError = "Error uploading file using multipart/form-data: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            catch (WebException ex)
            {
                m_strLastError = "Error uploading file using multipart/form-data: " + urlEndPoint.AbsoluteUri + "\n" + ex.Status.ToString() + ":\t" + ex.Message;
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
            }
            catch (IOException ex)
            {
                m_strLastError = "Error uploading file using multipart/form-data: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            catch (Exception ex)
            {
                m_strLastError = "Error uploading file using multipart/form-data: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            finally
            {
                // A body left unfinished, e.g. by a file that fails to open or read part way, still
                // holds the connection, so the request is aborted.
                if (requestStream != null)
                {
                    httpRequest.Abort();
                }
                if (rdrHttpResponse != null)
                {
                    rdrHttpResponse.Close();
                }
                rdrHttpResponse = null;
                httpResponse = null;
                httpRequest = null;
            }

            if (bResult)
            {
                return true;
            }

            // The reply is kept, so that CallPutFile can read the server's "errmsg".
            return false;
        }

        /// <summary>
        /// Returns true with one DirListItem per entry of the reply's "dir_list", each from its
        /// "name" and "type"; on failure the out list stays null.
        /// </summary>
        public bool CallGetDir(string sFolderPath, out List<DirListItem> colRet_DirListing)
        {
            Uri urlEndPoint = new Uri(urlUserServer, "/storage/bin/api/get_dir.cgi");
            
            colRet_DirListing = null;
            var dctFormData = new Dictionary<string, string>
            {
                { "sid", strSessionID },
                { "path", sFolderPath },
                { "ofmt", "json" }
            };
            if (POSTWebCall(urlEndPoint, dctFormData))
            {
                colRet_DirListing = (from li in jsonResponse["dir_list"]
                                     select new DirListItem((string)li["name"], (string)li["type"])).ToList();

                return true;
            }
            return false;
        }

        /// <summary>
        /// The body is built by hand because item_list repeats once per path, which a dictionary
        /// cannot hold; e.g. two paths and 7 days give
        /// "sid=…&amp;item_list=a&amp;item_list=b&amp;email_list=…&amp;do_not_notify=1&amp;days_valid=7".
        /// A passphrase is added only when it is not blank.
        /// </summary>
        public bool CallDropTo(List<string> colQSelFiles, int validDays, string strPassPhrase, out List<DroppedItem> colRet_DroppedItems)
        {
            Uri urlEndPoint = new Uri(urlUserServer, "/storage/bin/api/dropto.cgi");

            var fmtData = new StringBuilder(String.Format("sid={0}", HttpUtility.UrlEncode(strSessionID)));

            colRet_DroppedItems = null;

            foreach (string strItemPath in colQSelFiles)
            {
                fmtData.Append("&item_list=");
                fmtData.Append(HttpUtility.UrlEncode(strItemPath));
            }
            fmtData.Append("&email_list=");
            fmtData.Append(HttpUtility.UrlEncode(DROPTO_DUMMY_EMAIL));

            fmtData.Append("&do_not_notify=1");
            fmtData.Append("&days_valid=");
            fmtData.Append(validDays);

            if (!string.IsNullOrWhiteSpace(strPassPhrase))
            {
                fmtData.Append("&passphrase=");
                fmtData.Append(HttpUtility.UrlEncode(strPassPhrase));
            }

            if (POSTWebCall(urlEndPoint, fmtData.ToString()))
            {
                // Each record under "dropitem_records" → "list" supplies the item name, its path,
                // its pickup URL and whether it is a folder.
                colRet_DroppedItems = (from drec in jsonResponse["dropitem_records"]["list"]
                                       select new DroppedItem(drec["itemname"].ToString(), drec["spath"].ToString(), drec["pickup_url"].ToString(), (bool)drec["is_folder"])).ToList();

                return true;
            }
            return false;
        }

        /// <summary>
        /// The cloud path is the folder string and the file name joined as they are, e.g. "/docs/"
        /// and "a.txt" give "/docs/a.txt", so the folder needs its trailing separator. autorename
        /// is requested, and LastAPIError receives the server's message on refusal.
        /// </summary>
        public bool CallPutFile(string strQDiskFile, string strQCloudFolder)
        {
            m_strLastAPIError = "";

            Uri urlEndPoint = new Uri(urlUserServer, "/storage/bin/api/put_file.cgi");

            string strCloudPath = String.Concat(strQCloudFolder, Path.GetFileName(strQDiskFile));
            var submissionData = new Dictionary<string, string>()
            {
                { "sid",  strSessionID },
                { "path",  strCloudPath },
                { "autorename", "yes" },
                { "ofmt", "json" },
                { "start", "0" }
            };
            var filesData = new Dictionary<string, string>()
            {
                { "data", strQDiskFile }
            };

            if (POSTFileUpload(urlEndPoint, submissionData, filesData))
            {
                return true;
            }
            else if (jsonResponse != null)
            {
                m_strLastAPIError = jsonResponse.Value<string>("errmsg");
            }

            return false;
        }

        /// <summary>
        /// Static login call: returns the session id, or null if none was read, and reports the
        /// server and any failure text through the ref arguments. Success is signalled by an empty
        /// failure message, not by the returned id.
        /// </summary>
        public static string Authenticate(string strUsername, string strPassword, string strServiceCode, ref string sRet_Server, ref string sRet_FailureMessage)
        {
            Uri urlEndPoint = new Uri(new Uri(URL_AUTHENTICATION_SERVER), "/r/v/public/login.authenticate");
            HttpWebResponse httpResponse;

            sRet_FailureMessage = "";
            sRet_Server = "";

            StreamReader rdrHttpResponse = null;

            string strFormData = String.Format("name={0}&pswd={1}&service={2}&format=lines",
                                    HttpUtility.UrlEncode(strUsername), HttpUtility.UrlEncode(strPassword), HttpUtility.UrlEncode(strServiceCode));

            string strRet_SessionID = null;
            try
            {                
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlEndPoint);
                httpRequest.AllowAutoRedirect = true;
                httpRequest.KeepAlive = true;
                httpRequest.Timeout = DalraToAPI.TIMEOUT;
                httpRequest.Method = "POST";

                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = strFormData.Length;

                StreamWriter writer = new StreamWriter(httpRequest.GetRequestStream());
                writer.Write(strFormData);
                writer.Close();

                httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    rdrHttpResponse = new StreamReader(httpResponse.GetResponseStream());

                    // With format=lines the reply is one "key:value" pair per line; empty lines
                    // are dropped.
                    string[] arrLines = rdrHttpResponse.ReadToEnd().Split(new Char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    
                    int iCurrentField;
                    String strKey, strValue;
                    String strStatus = null;
                    String strDescription = null;

                    foreach (String field in arrLines)
                    {
                        // Each line is split at its first colon, so a value may itself contain
                        // colons. A line with no colon gives IndexOf -1, Substring throws, and the
                        // last catch turns that into a failure message.
                        iCurrentField = field.IndexOf(":");
                        strKey = field.Substring(0, iCurrentField);
                        strValue = field.Substring(iCurrentField + 1);
                        switch (strKey)
                        {
                            case "status":
                                // Upper-casing lets "error" in any case match the check below.
                                strStatus = strValue.ToUpper();
                                break;
                            case "description":
                                strDescription = strValue;
                                break;
                            case "session":
                                strRet_SessionID = strValue;
                                break;
                            case "server":
                                sRet_Server = strValue;
                                break;
                            default:
                                break;
                        }
                    }

                    // Only an explicit ERROR status fails the login; a 200 reply without a
                    // "session" line returns null with an empty failure message.
                    if (strStatus == "ERROR")
                    {
                        sRet_FailureMessage = "Authentication Failed\r\n\t" + strDescription;
                    }
                }
            }
            catch (ProtocolViolationException ex)
            {
                sRet_FailureMessage = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            catch (WebException ex)
            {
                sRet_FailureMessage = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Status.ToString() + ":\t" + ex.Message;
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
            }
            catch (IOException ex)
            {
                sRet_FailureMessage = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            catch (Exception ex)
            {
                sRet_FailureMessage = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            finally
            {
                if (rdrHttpResponse != null)
                {
                    rdrHttpResponse.Close();
                }
                rdrHttpResponse = null;
                httpResponse = null;
            }

            return strRet_SessionID;
        }

        /// <summary>
        /// Fetches the service list by GET, the request's default method, from a JSON document
        /// whose "service" array holds "name" and "value" pairs. Returns null on any error; a reply
        /// other than 200 that raises no exception returns an empty list.
        /// </summary>
        public static List<ServiceSubscription> RetrieveSubscriptionServices(ref string sRet_FailureMessage)
        {
            List<ServiceSubscription> lstServices = new List<ServiceSubscription>(10);
            Uri urlEndPoint = new Uri("https://www.fileshare.example/pi/service.json");
            HttpWebResponse httpResponse;

            sRet_FailureMessage = "";

            StreamReader rdrHttpResponse = null;

            try
            {
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(urlEndPoint);
                httpRequest.AllowAutoRedirect = true;
                httpRequest.KeepAlive = true;
                httpRequest.Timeout = DalraToAPI.TIMEOUT;

                httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    rdrHttpResponse = new StreamReader(httpResponse.GetResponseStream());

                    JObject parsedJSONResponses = JObject.Parse(rdrHttpResponse.ReadToEnd());

                    lstServices = (from s in parsedJSONResponses["service"]
                                   select new ServiceSubscription(s["name"].ToString(), s["value"].ToString())).ToList();

                    // An empty entry is put first, ahead of the services from the reply.
                    lstServices.Insert(0, new ServiceSubscription("", ""));
                }
            }
            catch (ProtocolViolationException ex)
            {
                sRet_FailureMessage = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            catch (WebException ex)
            {
                sRet_FailureMessage = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Status.ToString() + ":\t" + ex.Message;
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
            }
            catch (IOException ex)
            {
                sRet_FailureMessage = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            catch (Exception ex)
            {
                sRet_FailureMessage = "Error calling ZendaZo Storage API: " + urlEndPoint.AbsoluteUri + "\n" + ex.Message;
            }
            finally
            {
                if (rdrHttpResponse != null)
                {
                    rdrHttpResponse.Close();
                }
                rdrHttpResponse = null;
                httpResponse = null;
            }

            if (String.IsNullOrEmpty(sRet_FailureMessage))
            {
                return lstServices;
            }
            else
            {
                return null;
            }
        }
    }
}
