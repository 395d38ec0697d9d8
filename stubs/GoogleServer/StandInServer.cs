// Stand-in for Google's servers, for runs and tests on this machine: the sign-in token endpoint,
// Admin Directory users, Gmail labels and messages, Calendar calendars and events, Drive files
// (v3 create and resumable upload, v2 get), and the contacts and groups feeds with contact photos,
// on Google's own paths below one loopback root. Each answer comes from what it was sent and has stored; each item it stores is written
// as one file under the data folder, so a person can see what arrived.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GoogleServer
{
    public class StandInServer : IDisposable
    {
        private readonly HttpListener m_objListener = new HttpListener();
        private readonly string m_strBasePath;
        private readonly string m_strData;
        private readonly HashSet<string> m_setUsers;
        private readonly object m_objLock = new object();
        private readonly Dictionary<string, string> m_dicRefreshTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_dicAccessTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, List<JObject>> m_dicLabels = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, JObject> m_dicCalendars = new Dictionary<string, JObject>();
        private readonly Dictionary<string, JObject> m_dicFiles = new Dictionary<string, JObject>();
        private readonly Dictionary<string, JObject> m_dicUploads = new Dictionary<string, JObject>();
        private readonly Dictionary<string, MemoryStream> m_dicUploadData = new Dictionary<string, MemoryStream>();
        private readonly Dictionary<string, List<JObject>> m_dicGroups = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> m_setContacts = new HashSet<string>();
        private readonly List<Route> m_lstRoutes = new List<Route>();
        private readonly string m_strRoot;
        private int m_iNextId;

        private delegate JToken Handler(Call p_objCall);

        private class Route
        {
            public string Method;
            public Regex Path;
            public Handler Handle;
            public bool Open;
        }

        /// <summary>
        /// One request: its matched path parts, query, body, and the signed-in user.
        /// </summary>
        private class Call
        {
            public Match Path;
            public HttpListenerRequest Request;
            public byte[] Body;
            public string User;
            public string BodyText { get { return Encoding.UTF8.GetString(Body); } }
            public JObject Json { get { return JObject.Parse(BodyText); } }
            public string this[string p_strName] { get { return Uri.UnescapeDataString(Path.Groups[p_strName].Value); } }
            public int Status = 200;
            public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
        }

        private class Failure : Exception
        {
            public readonly int Status;
            public readonly JToken Answer;

            public Failure(int p_iStatus, string p_strMessage) : this(p_iStatus, new JObject { ["error"] = new JObject { ["code"] = p_iStatus, ["message"] = p_strMessage } }, p_strMessage)
            {
            }

            public Failure(int p_iStatus, JToken p_objAnswer, string p_strMessage) : base(p_strMessage)
            {
                Status = p_iStatus;
                Answer = p_objAnswer;
            }
        }

        public StandInServer(string p_strRoot, IEnumerable<string> p_lstUsers, string p_strDataFolder)
        {
            m_objListener.Prefixes.Add(p_strRoot);
            m_strRoot = p_strRoot;
            m_strBasePath = new Uri(p_strRoot).AbsolutePath;
            m_strData = p_strDataFolder;
            m_setUsers = new HashSet<string>(p_lstUsers.Select(u => u.Trim()).Where(u => u.Length > 0), StringComparer.OrdinalIgnoreCase);
            Directory.CreateDirectory(TokenFolder);
            foreach (string strUser in m_setUsers)
                IssueRefreshToken(strUser);

            Add("POST", "token", Token, true);
            Add("GET", "admin/directory/v1/users/(?<user>[^/]+)", DirectoryUser);
            Add("GET", "gmail/v1/users/(?<me>[^/]+)/labels", c => new JObject { ["labels"] = new JArray(Labels(c.User)) });
            Add("POST", "gmail/v1/users/(?<me>[^/]+)/labels", CreateLabel);
            Add("GET", "gmail/v1/users/(?<me>[^/]+)/labels/(?<id>[^/]+)", c => FindLabel(c.User, c["id"]));
            Add("POST", "gmail/v1/users/(?<me>[^/]+)/messages", InsertMessage);
            Add("POST", "calendar/v3/calendars", InsertCalendar);
            Add("GET", "calendar/v3/calendars/(?<cal>[^/]+)", c => FindCalendar(c.User, c["cal"]));
            Add("POST", "calendar/v3/calendars/(?<cal>[^/]+)/events", InsertEvent);
            Add("POST", "drive/v3/files", c => CreateFile(c.User, c.Json, null));
            Add("POST", "upload/drive/v3/files", StartUpload);
            Add("PUT", "upload/drive/v3/files", ContinueUpload);
            Add("GET", "drive/v2/files/(?<id>[^/]+)", GetFileV2);
            Add("GET", "m8/feeds/groups/(?<me>[^/]+)/full", c => new JObject { ["entries"] = new JArray(Groups(c.User)) });
            Add("POST", "m8/feeds/groups/(?<me>[^/]+)/full", InsertGroup);
            Add("POST", "m8/feeds/contacts/(?<me>[^/]+)/full", InsertContact);
            Add("PUT", "m8/feeds/photos/media/(?<me>[^/]+)/(?<id>[^/]+)", SetPhoto);
        }

        /// <summary>
        /// Holds, for each user, the token file a browser sign-in would leave in a FileDataStore
        /// folder.
        /// </summary>
        public string TokenFolder { get { return Path.Combine(m_strData, "signed-in"); } }

        public void Start()
        {
            m_objListener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            m_objListener.Close();
        }

        private void Add(string p_strMethod, string p_strPath, Handler p_objHandle, bool p_bOpen = false)
        {
            m_lstRoutes.Add(new Route { Method = p_strMethod, Path = new Regex("^" + p_strPath + "$"), Handle = p_objHandle, Open = p_bOpen });
        }

        private void Listen()
        {
            while (m_objListener.IsListening)
            {
                HttpListenerContext objContext;
                try { objContext = m_objListener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(objContext));
            }
        }

        private void Serve(HttpListenerContext p_objContext)
        {
            HttpListenerRequest objRequest = p_objContext.Request;
            Call objCall = new Call { Request = objRequest };
            int iStatus;
            JToken objAnswer;
            try
            {
                objAnswer = Dispatch(objCall);
                iStatus = objCall.Status;
                foreach (KeyValuePair<string, string> objHeader in objCall.Headers)
                    p_objContext.Response.AddHeader(objHeader.Key, objHeader.Value);
            }
            catch (Failure ex)
            {
                iStatus = ex.Status;
                objAnswer = ex.Answer;
            }
            catch (Exception ex)
            {
                iStatus = 400;
                objAnswer = new JObject { ["error"] = new JObject { ["code"] = 400, ["message"] = ex.Message } };
            }
            Console.WriteLine(objRequest.HttpMethod + " " + objRequest.Url.PathAndQuery + " -> " + iStatus);
            byte[] arrOut = Encoding.UTF8.GetBytes(objAnswer == null ? "" : objAnswer.ToString());
            p_objContext.Response.StatusCode = iStatus;
            p_objContext.Response.ContentType = "application/json; charset=utf-8";
            p_objContext.Response.ContentLength64 = arrOut.Length;
            p_objContext.Response.OutputStream.Write(arrOut, 0, arrOut.Length);
            p_objContext.Response.Close();
        }

        private JToken Dispatch(Call p_objCall)
        {
            HttpListenerRequest objRequest = p_objCall.Request;
            string strPath = objRequest.Url.AbsolutePath.Substring(m_strBasePath.Length);
            foreach (Route objRoute in m_lstRoutes)
            {
                Match objMatch = objRoute.Path.Match(strPath);
                if (objRoute.Method != objRequest.HttpMethod || !objMatch.Success)
                    continue;
                p_objCall.Path = objMatch;
                using (MemoryStream objBody = new MemoryStream())
                {
                    Stream objInput = objRequest.InputStream;
                    if (objRequest.Headers["Content-Encoding"] == "gzip")
                        objInput = new GZipStream(objInput, CompressionMode.Decompress);
                    objInput.CopyTo(objBody);
                    p_objCall.Body = objBody.ToArray();
                }
                if (!objRoute.Open)
                    p_objCall.User = SignedInUser(p_objCall);
                lock (m_objLock)
                    return objRoute.Handle(p_objCall);
            }
            throw new Failure(404, "Not Found: " + objRequest.HttpMethod + " " + strPath);
        }

        /// <summary>
        /// The user whose access token the call carries; a path's user ("me" or the address)
        /// must be that user.
        /// </summary>
        private string SignedInUser(Call p_objCall)
        {
            string strAuth = p_objCall.Request.Headers["Authorization"] ?? "";
            string strUser;
            lock (m_objLock)
            {
                if (!strAuth.StartsWith("Bearer ") || !m_dicAccessTokens.TryGetValue(strAuth.Substring(7), out strUser))
                    throw new Failure(401, "Request had invalid authentication credentials.");
            }
            string strMe = p_objCall["me"];
            if (strMe.Length > 0 && strMe != "me" && strMe != "default" && !strMe.Equals(strUser, StringComparison.OrdinalIgnoreCase))
                throw new Failure(403, "Delegation denied for " + strUser);
            return strUser;
        }

        private string NewId(string p_strPrefix)
        {
            return p_strPrefix + Interlocked.Increment(ref m_iNextId);
        }

        /// <summary>
        /// Writes one stored item under the user's folder of the data folder.
        /// </summary>
        private void Store(string p_strUser, string p_strRelativePath, byte[] p_arrContent)
        {
            string strPath = Path.Combine(m_strData, p_strUser, p_strRelativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            File.WriteAllBytes(strPath, p_arrContent);
        }

        private void Store(string p_strUser, string p_strRelativePath, JToken p_objItem)
        {
            Store(p_strUser, p_strRelativePath, Encoding.UTF8.GetBytes(p_objItem.ToString()));
        }

        #region Sign-in
        /// <summary>
        /// Refresh tokens are held only in memory and, unlike Google's, never expire or get
        /// revoked. Each start issues new ones and overwrites each user's token file.
        /// </summary>
        private void IssueRefreshToken(string p_strUser)
        {
            string strRefresh = "rt-" + Guid.NewGuid().ToString("N");
            m_dicRefreshTokens[strRefresh] = p_strUser;
            JObject objToken = new JObject { ["access_token"] = "", ["token_type"] = "Bearer", ["expires_in"] = 0, ["refresh_token"] = strRefresh, ["Issued"] = "2000-01-01T00:00:00", ["IssuedUtc"] = "2000-01-01T00:00:00Z" };
            string strFolder = Path.Combine(TokenFolder, p_strUser);
            Directory.CreateDirectory(strFolder);
            File.WriteAllText(Path.Combine(strFolder, "Google.Apis.Auth.OAuth2.Responses.TokenResponse-" + p_strUser), objToken.ToString());
        }

        /// <summary>
        /// A refresh-token grant for a token this server issued, or a service-account (JWT) grant
        /// for one of the domain's users, gets a fresh access token for that user.
        /// </summary>
        private JToken Token(Call p_objCall)
        {
            Dictionary<string, string> dicForm = p_objCall.BodyText.Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
            string strGrant, strUser = null;
            dicForm.TryGetValue("grant_type", out strGrant);
            if (strGrant == "refresh_token")
            {
                string strRefresh;
                if (!dicForm.TryGetValue("refresh_token", out strRefresh) || !m_dicRefreshTokens.TryGetValue(strRefresh, out strUser))
                    throw TokenFailure("invalid_grant", "Token has been expired or revoked.");
            }
            else if (strGrant == "urn:ietf:params:oauth:grant-type:jwt-bearer")
            {
                string[] arrJwt = (dicForm.ContainsKey("assertion") ? dicForm["assertion"] : "").Split('.');
                if (arrJwt.Length != 3)
                    throw TokenFailure("invalid_grant", "Invalid JWT.");
                // Only the JWT's claims are read. Its signature, audience and expiry are not
                // checked, as Google's token endpoint checks them.
                JObject objClaims = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(arrJwt[1])));
                // When the claims have no sub, the iss is taken as the user without being checked
                // against the domain's users.
                strUser = (string)objClaims["sub"] ?? (string)objClaims["iss"];
                if (objClaims["sub"] != null && !m_setUsers.Contains(strUser))
                    throw TokenFailure("invalid_grant", "Invalid email or User ID");
            }
            else
            {
                throw TokenFailure("unsupported_grant_type", "Invalid grant_type: " + strGrant);
            }
            string strAccess = "at-" + Guid.NewGuid().ToString("N");
            // Access tokens stay valid until the process ends, even though expires_in says 3599
            // seconds. Google's expire after about an hour.
            m_dicAccessTokens[strAccess] = strUser;
            return new JObject { ["access_token"] = strAccess, ["expires_in"] = 3599, ["token_type"] = "Bearer" };
        }

        private static Failure TokenFailure(string p_strError, string p_strDescription)
        {
            return new Failure(400, new JObject { ["error"] = p_strError, ["error_description"] = p_strDescription }, p_strDescription);
        }

        internal static byte[] FromBase64Url(string p_strText)
        {
            string strBase64 = p_strText.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(strBase64.PadRight(strBase64.Length + (4 - strBase64.Length % 4) % 4, '='));
        }
        #endregion

        #region Directory
        private JToken DirectoryUser(Call p_objCall)
        {
            string strKey = p_objCall["user"];
            if (!m_setUsers.Contains(strKey))
                throw new Failure(404, "Resource Not Found: userKey");
            // Only the address is accepted as the key, and it is echoed back as the id. Google
            // also takes the numeric user id as a key and returns that numeric id as id.
            return new JObject { ["kind"] = "admin#directory#user", ["id"] = strKey, ["primaryEmail"] = m_setUsers.First(u => u.Equals(strKey, StringComparison.OrdinalIgnoreCase)) };
        }
        #endregion

        #region Gmail
        private List<JObject> Labels(string p_strUser)
        {
            List<JObject> lstLabels;
            if (!m_dicLabels.TryGetValue(p_strUser, out lstLabels))
            {
                // A new user here starts with these eight system labels. Google has more, such as
                // CHAT and the CATEGORY_ labels.
                lstLabels = new[] { "INBOX", "SENT", "DRAFT", "TRASH", "SPAM", "STARRED", "IMPORTANT", "UNREAD" }
                    .Select(n => new JObject { ["id"] = n, ["name"] = n, ["type"] = "system" }).ToList();
                m_dicLabels[p_strUser] = lstLabels;
            }
            return lstLabels;
        }

        private JObject FindLabel(string p_strUser, string p_strId)
        {
            JObject objLabel = Labels(p_strUser).FirstOrDefault(l => (string)l["id"] == p_strId);
            if (objLabel == null)
                throw new Failure(404, "Requested entity was not found.");
            return objLabel;
        }

        private JToken CreateLabel(Call p_objCall)
        {
            string strName = (string)p_objCall.Json["name"];
            if (string.IsNullOrWhiteSpace(strName))
                throw new Failure(400, "Invalid label name");
            if (Labels(p_objCall.User).Any(l => ((string)l["name"]).Equals(strName, StringComparison.OrdinalIgnoreCase)))
                throw new Failure(409, "Label name exists or conflicts");
            JObject objLabel = new JObject { ["id"] = NewId("Label_"), ["name"] = strName, ["type"] = "user" };
            Labels(p_objCall.User).Add(objLabel);
            Store(p_objCall.User, Path.Combine("gmail", "labels", (string)objLabel["id"] + ".json"), objLabel);
            return objLabel;
        }

        /// <summary>
        /// Stores the raw message as an EML file under the folder of each of its labels.
        /// </summary>
        private JToken InsertMessage(Call p_objCall)
        {
            JObject objBody = p_objCall.Json;
            List<JObject> lstLabels = (objBody["labelIds"] ?? new JArray()).Select(i => FindLabel(p_objCall.User, (string)i)).ToList();
            byte[] arrRaw = FromBase64Url((string)objBody["raw"] ?? "");
            if (arrRaw.Length == 0)
                throw new Failure(400, "Missing raw message");
            string strId = NewId("msg-");
            foreach (JObject objLabel in lstLabels.DefaultIfEmpty(new JObject { ["name"] = "(no label)" }))
                Store(p_objCall.User, Path.Combine("gmail", "mail", ((string)objLabel["name"]).Replace('/', Path.DirectorySeparatorChar), strId + ".eml"), arrRaw);
            // threadId is simply the message id, so each inserted message forms its own thread.
            // Gmail instead threads related messages together.
            return new JObject { ["id"] = strId, ["threadId"] = strId, ["labelIds"] = new JArray(lstLabels.Select(l => l["id"])), ["internalDateSource"] = p_objCall.Request.QueryString["internalDateSource"] };
        }
        #endregion

        #region Calendar
        private JToken InsertCalendar(Call p_objCall)
        {
            JObject objCalendar = p_objCall.Json;
            // Only the time zone is checked here. Google also requires a summary for a new
            // calendar.
            CheckTimeZone(objCalendar["timeZone"]);
            objCalendar["id"] = NewId("cal-") + "@group.calendar.google.com";
            m_dicCalendars[p_objCall.User + "/" + objCalendar["id"]] = objCalendar;
            Store(p_objCall.User, Path.Combine("calendar", objCalendar["id"] + ".json"), objCalendar);
            return objCalendar;
        }

        /// <summary>
        /// As Google does, takes only IANA time zone names.
        /// </summary>
        private static void CheckTimeZone(JToken p_objZone)
        {
            if (p_objZone != null && !TimeZoneConverter.TZConvert.KnownIanaTimeZoneNames.Contains((string)p_objZone))
                throw new Failure(400, "Invalid time zone definition: " + p_objZone);
        }

        private JObject FindCalendar(string p_strUser, string p_strId)
        {
            JObject objCalendar;
            if (!m_dicCalendars.TryGetValue(p_strUser + "/" + p_strId, out objCalendar))
                throw new Failure(404, "Not Found");
            return objCalendar;
        }

        /// <summary>
        /// Stores the event in its calendar; as Google does, it keeps attachments only when the
        /// call says it supports them.
        /// </summary>
        private JToken InsertEvent(Call p_objCall)
        {
            string strCalendar = (string)FindCalendar(p_objCall.User, p_objCall["cal"])["id"];
            JObject objEvent = p_objCall.Json;
            // Google rejects an event that has no start or end. Here either may be missing, and
            // only their time zones are checked.
            CheckTimeZone(objEvent.SelectToken("start.timeZone"));
            CheckTimeZone(objEvent.SelectToken("end.timeZone"));
            objEvent["id"] = NewId("evt-");
            if (p_objCall.Request.QueryString["supportsAttachments"] != "true")
                objEvent.Remove("attachments");
            // Events are only written to file, not kept in memory, so no route can read one back.
            Store(p_objCall.User, Path.Combine("calendar", strCalendar, objEvent["id"] + ".json"), objEvent);
            return objEvent;
        }
        #endregion

        #region Drive
        private JObject FindFile(string p_strUser, string p_strId)
        {
            JObject objFile;
            if (!m_dicFiles.TryGetValue(p_strId, out objFile) || (string)objFile["owner"] != p_strUser)
                throw new Failure(404, "File not found: " + p_strId);
            return objFile;
        }

        /// <summary>
        /// Where a file or folder lies under the user's drive folder: below its parent folder.
        /// </summary>
        private string DrivePath(JObject p_objFile)
        {
            JToken objParents = p_objFile["parents"];
            string strParent = objParents != null && objParents.HasValues ? DrivePath(m_dicFiles[(string)objParents[0]]) : "drive";
            return Path.Combine(strParent, (string)p_objFile["name"]);
        }

        /// <summary>
        /// Stores a folder, or a file with its bytes, in its parent folder when it names one.
        /// </summary>
        private JObject CreateFile(string p_strUser, JObject p_objMetadata, byte[] p_arrData)
        {
            // A parent must exist and belong to the user, but it is not checked to be a folder, as
            // Google checks.
            foreach (JToken objParent in p_objMetadata["parents"] ?? new JArray())
                FindFile(p_strUser, (string)objParent);
            JObject objFile = new JObject
            {
                ["kind"] = "drive#file",
                ["id"] = NewId("file-"),
                ["name"] = (string)p_objMetadata["name"] ?? "Untitled",
                ["mimeType"] = (string)p_objMetadata["mimeType"] ?? "application/octet-stream",
                ["parents"] = p_objMetadata["parents"] ?? new JArray()
            };
            m_dicFiles[(string)objFile["id"]] = objFile;
            string strPath = DrivePath(objFile);
            // Metadata sent without bytes always makes a folder here, whatever its mimeType.
            // Google makes an empty file unless the type is the folder type.
            if (p_arrData == null)
                Directory.CreateDirectory(Path.Combine(m_strData, p_strUser, strPath));
            else
                Store(p_strUser, strPath, p_arrData);
            objFile["owner"] = p_strUser;
            objFile["storedAt"] = Path.Combine(m_strData, p_strUser, strPath);
            Store(p_strUser, Path.Combine("drive-files", objFile["id"] + ".json"), objFile);
            JObject objAnswer = (JObject)objFile.DeepClone();
            objAnswer.Remove("owner");
            objAnswer.Remove("storedAt");
            return objAnswer;
        }

        /// <summary>
        /// Opens a resumable upload session for the file the metadata describes.
        /// </summary>
        private JToken StartUpload(Call p_objCall)
        {
            if (p_objCall.Request.QueryString["uploadType"] != "resumable")
                throw new Failure(400, "Only resumable uploads are served");
            string strUpload = NewId("upload-");
            m_dicUploads[strUpload] = new JObject { ["user"] = p_objCall.User, ["metadata"] = p_objCall.Body.Length == 0 ? new JObject() : p_objCall.Json };
            m_dicUploadData[strUpload] = new MemoryStream();
            p_objCall.Headers["Location"] = m_strRoot + "upload/drive/v3/files?uploadType=resumable&upload_id=" + strUpload;
            return null;
        }

        /// <summary>
        /// Takes the next chunk ("Content-Range: bytes FIRST-LAST/TOTAL"); answers 308 with the
        /// range received until the last byte is in, then stores the file.
        /// </summary>
        private JToken ContinueUpload(Call p_objCall)
        {
            string strUpload = p_objCall.Request.QueryString["upload_id"] ?? "";
            JObject objUpload;
            if (!m_dicUploads.TryGetValue(strUpload, out objUpload) || (string)objUpload["user"] != p_objCall.User)
                throw new Failure(404, "No upload session " + strUpload);
            MemoryStream objData = m_dicUploadData[strUpload];
            // Each chunk is appended as it arrives. Its FIRST offset is not compared with the
            // bytes already received, and chunk sizes are not held to Google's multiples of 256
            // KiB.
            objData.Write(p_objCall.Body, 0, p_objCall.Body.Length);
            string strTotal = (p_objCall.Request.Headers["Content-Range"] ?? "").Split('/').Last();
            if (strTotal != "*" && strTotal != "" && long.Parse(strTotal) == objData.Length)
            {
                m_dicUploads.Remove(strUpload);
                m_dicUploadData.Remove(strUpload);
                return CreateFile(p_objCall.User, (JObject)objUpload["metadata"], objData.ToArray());
            }
            p_objCall.Status = 308;
            if (objData.Length > 0)
                p_objCall.Headers["Range"] = "bytes=0-" + (objData.Length - 1);
            return null;
        }

        /// <summary>
        /// The v2 view of a file; its link points at the stored copy.
        /// </summary>
        private JToken GetFileV2(Call p_objCall)
        {
            JObject objFile = FindFile(p_objCall.User, p_objCall["id"]);
            return new JObject
            {
                ["kind"] = "drive#file",
                ["id"] = objFile["id"],
                ["title"] = objFile["name"],
                ["mimeType"] = objFile["mimeType"],
                ["alternateLink"] = new Uri((string)objFile["storedAt"]).AbsoluteUri
            };
        }
        #endregion

        #region Contacts
        private string FeedUri(string p_strUser, string p_strFeed, string p_strId)
        {
            return m_strRoot + "m8/feeds/" + p_strFeed + "/" + Uri.EscapeDataString(p_strUser) + "/base/" + p_strId;
        }

        private List<JObject> Groups(string p_strUser)
        {
            List<JObject> lstGroups;
            if (!m_dicGroups.TryGetValue(p_strUser, out lstGroups))
            {
                lstGroups = new List<JObject> { new JObject { ["id"] = FeedUri(p_strUser, "groups", "6"), ["Title"] = "System Group: My Contacts" } };
                m_dicGroups[p_strUser] = lstGroups;
            }
            return lstGroups;
        }

        private JToken InsertGroup(Call p_objCall)
        {
            JObject objGroup = p_objCall.Json;
            string strTitle = (string)objGroup["Title"];
            if (string.IsNullOrWhiteSpace(strTitle))
                throw new Failure(400, "A group needs a title");
            if (Groups(p_objCall.User).Any(g => (string)g["Title"] == strTitle))
                throw new Failure(409, "Group " + strTitle + " exists");
            string strId = NewId("group-");
            objGroup["id"] = FeedUri(p_objCall.User, "groups", strId);
            Groups(p_objCall.User).Add(objGroup);
            Store(p_objCall.User, Path.Combine("contacts", "groups", strId + ".json"), objGroup);
            return objGroup;
        }

        /// <summary>
        /// Stores the contact as sent; each group it joins must be one of the user's groups.
        /// </summary>
        private JToken InsertContact(Call p_objCall)
        {
            JObject objContact = p_objCall.Json;
            foreach (JToken objMembership in objContact["GroupMembership"] ?? new JArray())
            {
                string strGroup = (string)objMembership["HRef"];
                if (strGroup != null && !Groups(p_objCall.User).Any(g => (string)g["id"] == strGroup))
                    throw new Failure(400, "No such group: " + strGroup);
            }
            string strId = NewId("contact-");
            objContact["id"] = FeedUri(p_objCall.User, "contacts", strId);
            objContact["photoUri"] = m_strRoot + "m8/feeds/photos/media/" + Uri.EscapeDataString(p_objCall.User) + "/" + strId;
            m_setContacts.Add(p_objCall.User + "/" + strId);
            Store(p_objCall.User, Path.Combine("contacts", strId + ".json"), objContact);
            return objContact;
        }

        private JToken SetPhoto(Call p_objCall)
        {
            if (!m_setContacts.Contains(p_objCall.User + "/" + p_objCall["id"]))
                throw new Failure(404, "No such contact");
            Store(p_objCall.User, Path.Combine("contacts", p_objCall["id"] + ".photo"), p_objCall.Body);
            return null;
        }
        #endregion
    }
}
