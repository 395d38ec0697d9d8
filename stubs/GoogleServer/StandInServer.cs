// Stand-in for Google's servers, for runs and tests on this machine: the sign-in token endpoint,
// Admin Directory users, and Gmail labels and messages, on Google's own paths below one loopback
// root. Each answer comes from what it was sent and has stored; each item it stores is written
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
        private readonly List<Route> m_lstRoutes = new List<Route>();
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
            int iStatus = 200;
            JToken objAnswer;
            try
            {
                objAnswer = Dispatch(objRequest);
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

        private JToken Dispatch(HttpListenerRequest p_objRequest)
        {
            string strPath = p_objRequest.Url.AbsolutePath.Substring(m_strBasePath.Length);
            foreach (Route objRoute in m_lstRoutes)
            {
                Match objMatch = objRoute.Path.Match(strPath);
                if (objRoute.Method != p_objRequest.HttpMethod || !objMatch.Success)
                    continue;
                Call objCall = new Call { Path = objMatch, Request = p_objRequest };
                using (MemoryStream objBody = new MemoryStream())
                {
                    Stream objInput = p_objRequest.InputStream;
                    if (p_objRequest.Headers["Content-Encoding"] == "gzip")
                        objInput = new GZipStream(objInput, CompressionMode.Decompress);
                    objInput.CopyTo(objBody);
                    objCall.Body = objBody.ToArray();
                }
                if (!objRoute.Open)
                    objCall.User = SignedInUser(objCall);
                lock (m_objLock)
                    return objRoute.Handle(objCall);
            }
            throw new Failure(404, "Not Found: " + p_objRequest.HttpMethod + " " + strPath);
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
                JObject objClaims = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(arrJwt[1])));
                strUser = (string)objClaims["sub"] ?? (string)objClaims["iss"];
                if (objClaims["sub"] != null && !m_setUsers.Contains(strUser))
                    throw TokenFailure("invalid_grant", "Invalid email or User ID");
            }
            else
            {
                throw TokenFailure("unsupported_grant_type", "Invalid grant_type: " + strGrant);
            }
            string strAccess = "at-" + Guid.NewGuid().ToString("N");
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
            return new JObject { ["kind"] = "admin#directory#user", ["id"] = strKey, ["primaryEmail"] = m_setUsers.First(u => u.Equals(strKey, StringComparison.OrdinalIgnoreCase)) };
        }
        #endregion

        #region Gmail
        private List<JObject> Labels(string p_strUser)
        {
            List<JObject> lstLabels;
            if (!m_dicLabels.TryGetValue(p_strUser, out lstLabels))
            {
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
            return new JObject { ["id"] = strId, ["threadId"] = strId, ["labelIds"] = new JArray(lstLabels.Select(l => l["id"])), ["internalDateSource"] = p_objCall.Request.QueryString["internalDateSource"] };
        }
        #endregion
    }
}
