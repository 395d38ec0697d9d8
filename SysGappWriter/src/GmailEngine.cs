/*
 * Exports mailbox items to Google services: mail goes into Gmail as raw messages under labels,
 * appointments into Calendar events, contacts into the GData contacts feed, and files into Drive.
 * validateUser must run first. It authenticates on a BackgroundWorker while the caller blocks on a
 * static reset event, choosing either a service-account credential that impersonates the user
 * (when an admin id is given) or an interactive per-user OAuth credential cached on disk. That
 * choice is kept in isDomain and m_credential, which every service builder reads. The Gmail and
 * Calendar clients are cleared after each upload and rebuilt on demand.
 */
using System;
using System.IO;
using System.Reflection;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Google.Apis.Requests;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Services;
using Google.Apis.Json;
using Google.Apis.Util.Store;
using Google.Apis.Download;
using Google.Apis.Gmail.v1;
using Google.Apis.Calendar.v3;
using Google.Apis.Drive.v3;
using Google.Apis.Admin.Directory.directory_v1;
using Google.Apis.Admin.Directory.directory_v1.Data;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Auth;

using Google.Contacts;
using Google.GData.Contacts;
using Google.GData.Client;
using Google.GData.Extensions;

using Google.Apis.Upload;
using Google.Apis.Calendar.v3.Data;
using Google.Apis.Drive.v2;

using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.MessagingHelper;
using TORTEZA.Writer.SysWriterCommon;
using Logger;

namespace SysGappWriter
{
    /// <summary>
    /// Holds the Google clients and the one credential they share for an export session.
    /// validateUser configures an instance, which is then used for repeated addItem, AddFolder and
    /// Drive calls.
    /// </summary>
    public class GmailEngine
    {
        #region class Members
        /// <summary>
        /// Directory client. It is built only on the admin path and used to look up the target user
        /// before impersonation.
        /// </summary>
        internal DirectoryService m_DirService = null;
        /// <summary>
        /// Gmail client. AddEMLToGapps sets it back to null after each insert, so callers check for
        /// null and call createService before the next mail upload.
        /// </summary>
        internal GmailService m_MailService = null;
        /// <summary>
        /// Calendar client. SaveAppointment clears it in its finally block, so addItem recreates it
        /// for each appointment.
        /// </summary>
        internal CalendarService m_CalService = null;
        /// <summary>
        /// Holds a UserCredential or a ServiceAccountCredential, depending on isDomain. Every
        /// service builder casts it according to that flag, so the two must be set together, as
        /// backgroundWorker_DoWork does.
        /// </summary>
        internal object m_credential = null;
        /// <summary>
        /// Drive v3 client used for uploads; saveFileToDrive rebuilds it on every call.
        /// </summary>
        internal Google.Apis.Drive.v3.DriveService m_DriveSer = null;
        internal Guid m_writerGUID;
        /// <summary>
        /// Static, so every instance writes to the same logger.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        /// <summary>
        /// Id of the calendar that appointments are currently written to. It is static, so all
        /// instances share it, and validateUser resets it to null so that a new login starts a new
        /// calendar.
        /// </summary>
        public static string obj_addedCal = null;
        /// <summary>
        /// Folder path of the appointment that created obj_addedCal. SaveAppointment compares the
        /// next appointment's folder path with it to decide whether to reuse that calendar.
        /// </summary>
        public static string Folder_Path = null;
        /// <summary>
        /// Scopes requested by the interactive OAuth flow; filled only on the non-admin path.
        /// </summary>
        private string[] m_Scopes;
        /// <summary>
        /// PKCS#12 key file for the service account, expected in the folder of the executing
        /// assembly. It is loaded on the admin path and in createCredentials.
        /// </summary>
        String SERVICE_ACCOUNT_PKCS12_FILE_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Prinovex_Google_Writer.p12";
        /// <summary>
        /// OAuth tokens handed to the GData contacts request on the non-admin path; rebuilt from
        /// the current UserCredential on each saveContacts call.
        /// </summary>
        OAuth2Parameters parameters;
        /// <summary>
        /// Worker that runs authentication; validateUser replaces it on every call.
        /// </summary>
        BackgroundWorker m_backgroundWorker = null;
        BackgroundWorker m_DriveBackgroundWorker = new BackgroundWorker();
        GmailService gmailSerObj = null;
        public delegate void NetworkConnectionFail();
        /// <summary>
        /// Raised by the addItem overloads when no network is up; the handler they attach logs the
        /// failure.
        /// </summary>
        public event NetworkConnectionFail e_InternateConnectionFail;
        /// <summary>
        /// Gate that validateUser waits on and backgroundWorker_DoWork sets when it finishes. It is
        /// static, so every instance shares it.
        /// </summary>
        private static ManualResetEvent resetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Drive v2 client, used only to read back file metadata for calendar event attachments.
        /// </summary>
        Google.Apis.Drive.v2.DriveService m_V2DriveService = null;
        /// <summary>
        /// True when the session authenticated through the service account. It selects the
        /// credential cast in every service builder and the contacts feed used by saveContacts.
        /// </summary>
        private bool isDomain = false;
        /// <summary>
        /// Address of the mailbox the service account impersonates; createCredentials reuses it.
        /// </summary>
        private string m_domainUser = null;
        /// <summary>
        /// Service-account certificate loaded from the PKCS#12 file.
        /// </summary>
        X509Certificate2 certificate = null;
        /// <summary>
        /// Single HTTP client factory shared by every credential and service this class creates.
        /// </summary>
        private static readonly GoogleApiRootHttpClientFactory m_objHttpFactory = new GoogleApiRootHttpClientFactory();
        #endregion
        #region Constructor
        /// <summary>
        /// Leaves every client unset; validateUser and the create helpers build them later.
        /// </summary>
        public GmailEngine()
        {
            m_DirService = null;
            m_MailService = null;
            m_CalService = null;
        }

        /// <summary>
        /// Starts in the same state as the parameterless constructor, with every client unset.
        /// </summary>
        internal GmailEngine(string p_tempPath)
        {
            m_DirService = null;
            m_MailService = null;
            m_CalService = null;
        }

        #endregion
        #region Methods
        #region Service Account
        /// <summary>
        /// Declares urlmon's content-sniffing routine. Given a data buffer, it writes out a pointer
        /// to a Unicode MIME string, which the caller must release with the COM task allocator, as
        /// getMimeFromFile does. The URL and proposed type are marshalled as ANSI strings and
        /// passed as null here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("urlmon.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern System.UInt32 FindMimeFromData
        (
            IntPtr pBC,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string pwzUrl,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] byte[] pBuffer,
            uint cbSize,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string pwzMimeProposed,
            uint dwMimeFlags,
            out IntPtr ppwzMimeOut,
            uint dwReserved
        );
        #endregion

        /// <summary>
        /// Check whether internet connection is available or not
        /// </summary>
        /// <returns></returns>
        public bool isInternetConnectionAvailable()
        {
            // Reports whether any network interface is up. It does not prove that Google's
            // endpoints are reachable, so the calls that follow can still fail, and their callers
            // catch and log those failures.
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Validate the GAPPS user 
        /// </summary>
        /// <param name="p_objCreateParam">Stores GAPPS user credentials</param>
        /// <returns>true if the user auth is successful</returns>
        public bool validateUser(CreateMailboxWriterParams p_objCreateParam)
        {
            // With no network the method returns false without touching the worker or clearing any
            // state.
            if (isInternetConnectionAvailable())
            {
                // At least one id is needed to authenticate. When both are null the method returns
                // true and leaves the existing clients and credential as they were.
                if (p_objCreateParam.AdminId != null || p_objCreateParam.UserId != null)
                {
                    try
                    {


                        // Clearing the cached calendar id makes the next appointment create a
                        // fresh calendar for this login. Clearing m_MailService makes the final
                        // null check reflect only this attempt.
                        obj_addedCal = null;
                        m_MailService = null;

                        // A previous worker that is still running is abandoned. The finally drops
                        // the reference whatever CancelAsync does, and a new worker with its own
                        // handlers is created below.
                        if (m_backgroundWorker != null && m_backgroundWorker.IsBusy)
                        {
                            try
                            {
                                m_backgroundWorker.CancelAsync();
                            }
                            catch (System.Exception ex)
                            {
                                m_objLogFile.LogError("GmailEngine", "validateUser", ex.Message);
                                m_objLogFile.LogError("GmailEngine", "validateUser", ex.StackTrace);
                            }
                            finally
                            {
                                m_backgroundWorker = null;
                            }
                        }
                        m_backgroundWorker = new BackgroundWorker();
                        m_backgroundWorker.DoWork -= new DoWorkEventHandler(backgroundWorker_DoWork);
                        m_backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                        m_backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                        m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                        // Reset before starting, so the wait below cannot pass on a signal left
                        // from an earlier run. DoWork sets the event after its own try/catch, so
                        // the wait ends even when authentication throws.
                        resetEvent.Reset();
                        m_backgroundWorker.RunWorkerAsync(p_objCreateParam);
                        // Blocks the caller until DoWork has finished, which turns the background
                        // authentication into a synchronous call.
                        resetEvent.WaitOne();
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "validateUser", ex.Message);
                        m_objLogFile.LogError("GmailEngine", "validateUser", ex.StackTrace);
                        return false;
                    }
                    // Success is judged only by whether DoWork managed to build the Gmail client.
                    return m_MailService != null;
                }
                else
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Validate the domain user using the Admin service
        /// </summary>
        /// <param name="p_objCreateParam">User credentials for admin and domain user</param>
        /// <returns>returns true if the domain user is valid</returns>
        private bool validateDomainUser(CreateMailboxWriterParams p_objCreateParam)
        {
            // Returns true only when the directory lookup for UserId succeeds, the user's primary
            // address equals UserId exactly (case-sensitive), and UserId passes the pattern check
            // below. Any API error, such as an unknown user, is logged and yields false.
            bool returnResult = false;
            try
            {
                User user = null;
                // Without a directory client (CreateDirectoryService returned null), the method
                // returns false without calling the API.
                if (m_DirService != null)
                {
                    user = m_DirService.Users.Get(p_objCreateParam.UserId).Execute();
                    if (user != null)
                    {
                        if (user.PrimaryEmail.Equals(p_objCreateParam.UserId))
                        {
                            // Checks the shape of an address, ignoring case. It needs a local part
                            // made of atoms joined by single dots, then an '@', then dot-separated
                            // domain labels that neither start nor end with a hyphen. Two dots in
                            // a row in the local part fail, because they leave an empty atom.
                            bool returnEmail = Regex.IsMatch(p_objCreateParam.UserId,
                                @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z"
                                        , RegexOptions.IgnoreCase);

                            if (returnEmail)
                            {
                                returnResult = true;
                            }
                            else
                            {
                                returnResult = false;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError("GmailEngine", "validateDomainUser", ex.Message);
                m_objLogFile.LogError("GmailEngine", "validateDomainUser", ex.StackTrace);
                returnResult = false;
            }
            return returnResult;
        }
        /// <summary>
        /// Creates Directory service
        /// </summary>
        /// <param name="p_objCreateParam"></param>
        /// <returns></returns>
        private DirectoryService CreateDirectoryService(CreateMailboxWriterParams p_objCreateParam)
        {
            // Runs the installed-app OAuth flow for the admin account with user-directory scopes
            // and wraps the resulting credential in a DirectoryService. Any failure is logged and
            // null is returned.
            UserCredential credential = null;
            DirectoryService objService = null;
            try
            {
                IEnumerable<string> SCOPES = new[]
                {
                    "https://www.googleapis.com/auth/admin.directory.user"
                    ,"https://www.googleapis.com/auth/plus.login"
                    };

                var clientSecrets = new ClientSecrets
                {
                    ClientId = "YOUR_CLIENT_ID.apps.googleusercontent.com",
                    ClientSecret = "YOUR_CLIENT_SECRET"
                };
                // Tokens are cached per admin under tokenPath, in a folder named after the part of
                // AdminId before its last '@'; an admin whose local part is ops gets
                // tokenPath\ops. An AdminId without '@' makes Substring throw, and the method
                // returns null.
                String FilePath = p_objCreateParam.tokenPath + @"\" + p_objCreateParam.AdminId.Substring(0, p_objCreateParam.AdminId.LastIndexOf('@'));

                // The true argument makes FileDataStore treat FilePath as a full path rather than
                // as a folder under the user's application data.
                var fileDataStore = new FileDataStore(FilePath, true);

                // Result blocks until the user completes consent, a cached token is loaded, or the
                // flow fails. This method is reached from backgroundWorker_DoWork, so the blocking
                // happens on the worker thread while validateUser waits on the reset event.
                credential = GoogleWebAuthorizationBroker.AuthorizeAsync(new Google.Apis.Auth.OAuth2.Flows.GoogleAuthorizationCodeFlow.Initializer { ClientSecrets = clientSecrets, HttpClientFactory = m_objHttpFactory }, SCOPES, p_objCreateParam.AdminId, CancellationToken.None, fileDataStore).Result;


                var service = new BaseClientService.Initializer()
                {
                    HttpClientInitializer = credential,
                    HttpClientFactory = m_objHttpFactory,
                    ApplicationName = ""
                };

                objService = new DirectoryService(service);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError("GmailEngine", "CreateDirectoryService", ex.Message);
                m_objLogFile.LogError("GmailEngine", "CreateDirectoryService", ex.StackTrace);
            }
            return objService;
        }

        /// <summary>
        /// Executes when backgroundWorker acquires all scope and goes to closed state
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork returns, so validateUser may already have been released by the
            // reset event. The handler only records the case where no credential was produced.
            try
            {
                if (m_credential != null)
                {
                }
                else
                    m_objLogFile.LogError("GmailEngine", "backgroundWorker_RunWorkerCompleted", "=============WRITER OBJECT IS NULL============");
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError("GmailEngine", "backgroundWorker_RunWorkerCompleted", ex.Message);
                m_objLogFile.LogError("GmailEngine", "backgroundWorker_RunWorkerCompleted", ex.StackTrace);
            }
        }
        /// <summary>
        /// Authorize the user on the parallel thread of backgroundWorker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Builds the session credential and the Gmail client. With an AdminId, the admin
            // authorizes a directory client, the target user is looked up, and a service-account
            // credential impersonating UserId is made from the certificate. Otherwise UserId goes
            // through the interactive OAuth flow. Failures are logged and leave m_MailService
            // null, which validateUser reports as false.
            try
            {
                // The argument is the CreateMailboxWriterParams that validateUser passed to
                // RunWorkerAsync.
                CreateMailboxWriterParams objUser = (CreateMailboxWriterParams)e.Argument;
                if (objUser.AdminId != null && objUser.AdminId != "")
                {
                    // The rest of this branch does not depend on validateDomainUser's result; the
                    // service-account credential is built whatever it returns.
                    m_DirService = CreateDirectoryService(objUser);
                    validateDomainUser(objUser);
                    // isDomain and m_domainUser are set before the certificate is loaded, so a
                    // failure below still leaves the session marked as domain mode.
                    isDomain = true;
                    m_domainUser = objUser.UserId;
                    // Loads the service-account key from SERVICE_ACCOUNT_PKCS12_FILE_PATH. A
                    // missing or unreadable file throws here, is logged, and leaves no Gmail
                    // client.
                    certificate = new X509Certificate2(SERVICE_ACCOUNT_PKCS12_FILE_PATH, "notasecret", X509KeyStorageFlags.Exportable);
                    String FilePath = objUser.tokenPath + @"\" + objUser.UserId.Substring(0, objUser.UserId.LastIndexOf('@'));
                    // Setting User makes the service account act as that mailbox through
                    // domain-wide delegation. Mail, calendar, contacts and Drive requests made
                    // with this credential all run as the target user.
                    m_credential = new ServiceAccountCredential(new ServiceAccountCredential
                        .Initializer("YOUR_SERVICE_ACCOUNT@your-project.iam.gserviceaccount.com")
                    {
                        HttpClientFactory = m_objHttpFactory,
                        User = objUser.UserId,
                        Scopes = new[]
                        {
                            "https://mail.google.com/"
                        , "https://www.googleapis.com/auth/calendar"
                        , "https://www.google.com/m8/feeds"
                        ,"https://www.googleapis.com/auth/drive"
                    }
                    }.FromCertificate(certificate));
                }
                else
                {
                    isDomain = false;
                    // Each user's tokens are cached in a folder under tokenPath named after the
                    // part of UserId before its last '@'. A UserId without '@' throws here, and
                    // the session stays unauthenticated.
                    String FilePath = objUser.tokenPath + @"\" + objUser.UserId.Substring(0, objUser.UserId.LastIndexOf('@'));

                    var clientSecrets = new ClientSecrets
                    {
                        ClientId = "YOUR_CLIENT_ID.apps.googleusercontent.com",
                        ClientSecret = "YOUR_CLIENT_SECRET"
                    };
                    // A single consent covers Drive, full Gmail access, contacts and calendar, so
                    // the later service builders all reuse this one credential.
                    m_Scopes = new[]
                    {
                        Google.Apis.Drive.v3.DriveService.Scope.Drive
                        ,"https://mail.google.com/"
                        ,"https://www.google.com/m8/feeds"
                        , "https://www.googleapis.com/auth/calendar"
                    };


                    // Blocks until browser consent completes or a cached token is loaded from the
                    // file store under FilePath.
                    m_credential = GoogleWebAuthorizationBroker.AuthorizeAsync(new Google.Apis.Auth.OAuth2.Flows.GoogleAuthorizationCodeFlow.Initializer { ClientSecrets = clientSecrets, HttpClientFactory = m_objHttpFactory }, m_Scopes, objUser.UserId, CancellationToken.None, new FileDataStore(FilePath, true)).Result;
                    if (m_credential != null)
                    {
                        // Refreshes the access token straight away; a failure raises inside this
                        // try and is logged.
                        bool returnResult = ((UserCredential)m_credential).RefreshTokenAsync(CancellationToken.None).Result;
                    }
                }

                if (isDomain)
                {
                    // The service-account token is fetched explicitly, and the Gmail client is
                    // built only when that succeeds. A rejected impersonation therefore leaves
                    // m_MailService null.
                    bool result = ((ServiceAccountCredential)m_credential).RequestAccessTokenAsync(CancellationToken.None).Result;
                    if (result)
                    {
                        m_MailService = new Google.Apis.Gmail.v1.GmailService(new BaseClientService.Initializer
                        {
                            HttpClientFactory = m_objHttpFactory,
                            ApplicationName = "PrinoVex Google Writer",
                            HttpClientInitializer = (ServiceAccountCredential)m_credential
                        });
                    }

                }
                else
                {
                    // In user mode the Gmail client is built without a separate token request,
                    // because the refresh above has already exercised the credential.
                    m_MailService = new Google.Apis.Gmail.v1.GmailService(new BaseClientService.Initializer
                    {
                        HttpClientFactory = m_objHttpFactory,
                        HttpClientInitializer = (UserCredential)m_credential,
                        ApplicationName = "PrinoVex Google Writer"
                    });
                }

            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError("GmailEngine", "backgroundWorker_DoWork", ex.Message);
                m_objLogFile.LogError("GmailEngine", "backgroundWorker_DoWork", ex.StackTrace);
            }
            // Placed after the try/catch so that validateUser is released on both success and
            // failure.
            resetEvent.Set();

        }

        /// <summary>
        /// Add Item to Google apps
        /// </summary>
        /// <param name="p_objFolder"></param>
        /// <param name="p_objParams"></param>
        /// <param name="f_itemInfo"></param>
        /// <returns></returns>
        public bool addItem(Folder p_objFolder, CreateParams p_objParams, ref ItemInfo f_itemInfo)
        {
            // Writes the mail to the EML path supplied in f_itemInfo, then inserts that file into
            // Gmail under the label named by the mail's Parent. The returned flag reflects the EML
            // write; the outcome of the Gmail insert is only logged.
            bool BRes = false;

            if (isInternetConnectionAvailable())
            {
                try
                {
                    string FolderPath = p_objFolder.m_folderPath;

                    // The item must be a Mail. Any other type fails this cast, and the method
                    // returns false after logging.
                    Mail objMailSys = (Mail)p_objParams.objGenericMsgItem;
                    string fileEMLPath = f_itemInfo.EmlPath;
                    string EMLParent = objMailSys.Parent;

                    // Add runs saveEmailToEML against f_itemInfo.EmlPath and stores the outcome in
                    // BRes.
                    Add(ref BRes, ref FolderPath, p_objParams.objGenericMsgItem, ref f_itemInfo);



                    if (BRes)
                    {
                        // The Gmail client is cleared after every insert, so it is rebuilt here
                        // when needed.
                        if (m_MailService == null)
                            createService(p_objParams);
                        AddEMLToGapps(fileEMLPath, EMLParent);
                    }
                }
                catch (System.Exception ex)
                {
                    m_objLogFile.LogError("GmailEngine", "addItem", ex.Message);
                    m_objLogFile.LogError("GmailEngine", "addItem", ex.StackTrace);
                }


            }
            else
            {
                // With no network, the failure is reported through the event and logged by
                // GmailEngine_e_InternateConnectionFail, and BRes stays false.
                e_InternateConnectionFail += new NetworkConnectionFail(GmailEngine_e_InternateConnectionFail);
                e_InternateConnectionFail();
            }
            return BRes;
        }
        /// <summary>
        /// Handles the internet connection failure
        /// </summary>
        private void GmailEngine_e_InternateConnectionFail()
        {
            m_objLogFile.LogError("GmailEngine", "e_InternateConnectionFail", "No internet connection available.");
        }
        public bool AddFolder(Folder p_objFolder)
        {
            bool bReturn = false;

            try
            {

                if (p_objFolder.m_FolderType == FolderType.MAIL_FOLDER)
                {
                    if (m_MailService == null)
                        createService(new CreateParams { objGenericMsgItem = new Mail() });
                    if (m_MailService != null)
                    {
                        var labels = m_MailService.Users.Labels.List("me").Execute().Labels;
                        string labelId = getLabelId(labels, p_objFolder.m_strFolderName);
                        if (p_objFolder.m_strFolderName.EndsWith("\\"))
                            p_objFolder.m_strFolderName = p_objFolder.m_strFolderName.TrimEnd('\\');
                        // Folder names with these endings are skipped, so those folders get no
                        // mail label.
                        if (labelId == null && !p_objFolder.m_strFolderName.EndsWith("Calendar") && !p_objFolder.m_strFolderName.EndsWith("Journal")
                            && !p_objFolder.m_strFolderName.EndsWith("ToDo") && !p_objFolder.m_strFolderName.EndsWith("Contact")
                            && !p_objFolder.m_strFolderName.EndsWith("Groups"))
                        {
                            labelId = createLabel(labelId, p_objFolder.m_strFolderName, m_MailService);
                            if (labelId != null)
                            {
                                bReturn = true;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("GmailEngine", "AddFolder", ex.Message);
                m_objLogFile.LogError("GmailEngine", "AddFolder", ex.StackTrace);
            }
            return bReturn;
        }

        /// <summary>
        /// Exports one item according to its IPM class: appointments go to Calendar, contacts to
        /// the contacts feed, and mail to Gmail. Journal items do nothing and return false. On
        /// success an export-success event is raised through a new SysGappsWriter. The ItemInfo
        /// built here is local to the call.
        /// </summary>
        public bool addItem(Folder p_objFolder, CreateParams p_objParams)
        {
            bool BRes = false;

            if (isInternetConnectionAvailable())
            {
                string ParentPath = null;


                // Appointments and contacts receive this folder path. The email branch replaces it
                // with the item's EML path and reads the folder's name, so mail items need a
                // non-null folder.
                if (p_objFolder != null)
                    ParentPath = p_objFolder.m_folderPath.ToString();
                else
                    ParentPath = null;

                ItemInfo objInfo = new ItemInfo();


                try
                {
                    switch (p_objParams.objGenericMsgItem.m_objIPMClassType)
                    {
                        case IPMClassType.APPOINTMENT:
                            {
                                AppointmentItem objAppointmentItemSys = (AppointmentItem)(p_objParams.objGenericMsgItem);
                                if (m_CalService == null)
                                {
                                    // SaveAppointment clears m_CalService when it finishes, so the
                                    // client is rebuilt here for each appointment.
                                    createService(p_objParams);
                                }
                                BRes = SaveAppointment(objAppointmentItemSys, ParentPath, FolderType.CALENDER_FOLDER);
                                objInfo.Subject = objAppointmentItemSys.Subject;
                                objInfo.Type = ItemType.CalendarItem;
                                // The item's ICS path is reported as both the EML path and the
                                // saved-file path.
                                objInfo.EmlPath = objAppointmentItemSys.ICSPath;
                                objInfo.SavedFilePath = objInfo.EmlPath;
                                break;
                            }
                        case IPMClassType.CONTACT:
                            {
                                ContactItem objContact = (ContactItem)(p_objParams.objGenericMsgItem);
                                BRes = saveContacts(objContact, ParentPath, FolderType.CONTACT_FOLDER);
                                objInfo.Type = ItemType.ContactItem;

                                break;
                            }
                        case IPMClassType.EMAIL:
                            {
                                Mail objMailSys = (Mail)p_objParams.objGenericMsgItem;
                                // Mail is uploaded from its existing EML file when it has one.
                                // Otherwise a temporary file, named by a new GUID, is written to
                                // the temp folder first.
                                ParentPath = objMailSys.m_strEMLFilePath;
                                if (m_MailService == null)
                                {
                                    createService(p_objParams);
                                }
                                if (ParentPath == null)
                                {
                                    string tempGuidMail = Guid.NewGuid().ToString();
                                    ParentPath = System.IO.Path.GetTempPath() + tempGuidMail + ".EML";
                                    BRes = saveEmailToEML(objMailSys, ParentPath);
                                }
                                string tmpPath = objMailSys.m_strFolderPath.Trim('\\');
                                // The Gmail label comes from the folder name with its trailing
                                // backslash removed.
                                string fname = p_objFolder.m_strFolderName.TrimEnd('\\');
                                string mailFolder = objMailSys.m_strFolderPath.Substring(0, objMailSys.m_strFolderPath.LastIndexOf("\\"));
                                mailFolder = mailFolder.Substring(mailFolder.LastIndexOf("\\"));
                                // This overwrites the EML-write result, so the returned success
                                // depends on the Gmail insert.
                                BRes = AddEMLToGapps(ParentPath, fname);
                                objInfo.Subject = objMailSys.Subject;
                                objInfo.Type = ItemType.MailItem;
                                // The uploaded file is deleted afterwards, whether it was the
                                // temporary EML or the item's own m_strEMLFilePath.
                                if (File.Exists(ParentPath))
                                {
                                    File.Delete(ParentPath);
                                }
                                break;
                            }
                        case IPMClassType.DOCUMENT:
                            {
                                DocumentItem objDocumentItemSys = (DocumentItem)p_objParams.objGenericMsgItem;

                                saveFileToDrive("", "");

                                break;
                            }
                        case IPMClassType.JOURNAL:
                            {
                                break;
                            }
                    }

                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("GmailEngine", "addItem", ex.Message);
                    m_objLogFile.LogError("GmailEngine", "addItem", ex.StackTrace);
                }
                finally { if (BRes) { SysGappsWriter sysGappsWriterObj = new SysGappsWriter(); sysGappsWriterObj.RaiseOnExportSuccess(objInfo); } else { objInfo.ErrorMsg = "Fail To Export"; } }
            }
            else
            {
                e_InternateConnectionFail += new NetworkConnectionFail(GmailEngine_e_InternateConnectionFail);
                e_InternateConnectionFail();
            }
            return BRes;
        }
        /// <summary>
        /// Create Credentials for Contacts
        /// </summary>
        private void createCredentials()
        {
            // Replaces m_credential with a service-account credential limited to the contacts
            // scope, impersonating m_domainUser, then fetches its token. Any failure, including a
            // missing key file, is swallowed, which can leave m_credential null.
            try
            {
                m_credential = null;
                certificate = new X509Certificate2(SERVICE_ACCOUNT_PKCS12_FILE_PATH, "notasecret", X509KeyStorageFlags.Exportable);
                m_credential = new ServiceAccountCredential(new ServiceAccountCredential
                    .Initializer("YOUR_SERVICE_ACCOUNT@your-project.iam.gserviceaccount.com")
                {
                    HttpClientFactory = m_objHttpFactory,
                    Scopes = new[]
                        {
                            "https://www.google.com/m8/feeds/"
                        },
                    User = m_domainUser
                }.FromCertificate(certificate));

                bool returnResult = ((ServiceAccountCredential)m_credential).RequestAccessTokenAsync(CancellationToken.None).Result;
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Convert email item to EML file
        /// </summary>
        /// <param name="p_sysEmail"></param>
        /// <param name="p_tmpEmlPath"></param>
        /// <returns></returns>
        private bool saveEmailToEML(Mail p_sysEmail, string p_tmpEmlPath)
        {
            // Delegates conversion to MailManipulator, passing the EML path as both the output
            // file and the attachment path, and returns its result. An exception yields false.
            bool bReturn = false;
            try
            {
                string attPath = p_tmpEmlPath;
                MailManipulator objMan = new MailManipulator();
                bReturn = objMan.convertEmailItemToEml(ref p_sysEmail, p_tmpEmlPath, attPath);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError("GmailEngine", "saveEmailToEML", ex.Message);
                m_objLogFile.LogError("GmailEngine", "saveEmailToEML", ex.StackTrace);
            }
            return bReturn;
        }
        /// <summary>
        /// Add EML file to Google's GMAIL mailbox
        /// </summary>
        /// <param name="p_EMLPath"></param>
        /// <param name="p_EMLParent"></param>
        /// <returns></returns>
        private bool AddEMLToGapps(string p_EMLPath, string p_EMLParent)
        {
            // Uploads one EML file through Gmail messages.insert, under the label named
            // p_EMLParent, creating that label when getLabelId finds none. Returns true only when
            // the insert call returns. m_MailService must be set on entry. When the network check
            // passes, it is cleared on exit, so the next upload needs createService again.
            bool bReturn = false;
            if (isInternetConnectionAvailable())
            {
                try
                {
                    // Opening with read/write access first makes a missing or locked file fail
                    // here, before any Gmail request is sent.
                    FileStream fs = new FileStream(p_EMLPath, FileMode.Open, FileAccess.ReadWrite);
                    fs.Close();
                    byte[] data = System.IO.File.ReadAllBytes(p_EMLPath);
                    // Gmail's raw field expects URL-safe base64 without padding: '+' becomes '-',
                    // '/' becomes '_', and '=' padding is dropped. For example, a 4-byte file
                    // encodes to 8 characters ending in '==', and 6 characters are sent.
                    string strMsg = Convert.ToBase64String(data).Replace('+', '-').Replace('/', '_').Replace("=", "");

                    var labels = m_MailService.Users.Labels.List("me").Execute().Labels;
                    string labelId = getLabelId(labels, p_EMLParent);
                    if (labelId == null)
                    {
                        labelId = createLabel(labelId, p_EMLParent, m_MailService);
                    }
                    Google.Apis.Gmail.v1.UsersResource.MessagesResource.InsertRequest InsertReqObj = null;
                    Google.Apis.Gmail.v1.Data.Message MsgObj = new Google.Apis.Gmail.v1.Data.Message();
                    MsgObj.LabelIds = new string[] { labelId }.ToList();
                    MsgObj.Raw = strMsg;

                    InsertReqObj = m_MailService.Users.Messages.Insert(MsgObj, "me");
                    // Selects ReceivedTime, rather than the message's Date header, as the source
                    // of the stored message's internal date.
                    InsertReqObj.InternalDateSource = Google.Apis.Gmail.v1.UsersResource.MessagesResource.InsertRequest.InternalDateSourceEnum.ReceivedTime;
                    InsertReqObj.Execute();

                    bReturn = true;

                    fs.Close();
                }
                catch (System.Exception ex)
                {
                    m_objLogFile.LogError("GmailEngine", "AddEMLToGapps", ex.Message);
                    m_objLogFile.LogError("GmailEngine", "AddEMLToGapps", ex.StackTrace);
                }
                finally
                {
                    // Dropped after every attempt, so callers test for null and call createService
                    // before the next upload.
                    m_MailService = null;
                }
            }

            return bReturn;
        }
        /// <summary>
        /// Create the calendar or GMAIL service for the item type
        /// </summary>
        /// <returns></returns>
        private bool createService(CreateParams p_objParams)
        {
            // Builds the client that matches the item type from the current m_credential: Calendar
            // for appointments, Gmail for email. Other types build nothing and return false. In
            // domain mode a fresh service-account token is requested before the Gmail client is
            // made, and false is returned if the request fails.
            bool result = false;
            try
            {
                switch (p_objParams.objGenericMsgItem.m_objIPMClassType)
                {
                    case IPMClassType.APPOINTMENT:
                        {
                            // The cast follows isDomain, so this relies on backgroundWorker_DoWork
                            // having set the flag and the credential together. A mismatched
                            // credential throws InvalidCastException, which the catch logs.
                            if (isDomain)
                            {
                                m_CalService = new Google.Apis.Calendar.v3.CalendarService(new BaseClientService.Initializer
                                {
                                    HttpClientFactory = m_objHttpFactory,
                                    HttpClientInitializer = (ServiceAccountCredential)m_credential,
                                    ApplicationName = "PrinoVex Google Writer"
                                });
                                result = true;
                            }
                            else
                            {
                                m_CalService = new Google.Apis.Calendar.v3.CalendarService(new BaseClientService.Initializer
                                {
                                    HttpClientFactory = m_objHttpFactory,
                                    HttpClientInitializer = (UserCredential)m_credential,
                                    ApplicationName = "PrinoVex Google Writer"
                                });
                                result = true;
                            }
                            break;
                        }
                    case IPMClassType.EMAIL:
                        {
                            if (isDomain)
                            {

                                bool returnResult = ((ServiceAccountCredential)m_credential).RequestAccessTokenAsync(CancellationToken.None).Result;
                                if (returnResult)
                                {
                                    m_MailService = new Google.Apis.Gmail.v1.GmailService(new BaseClientService.Initializer
                                    {
                                        HttpClientFactory = m_objHttpFactory,
                                        ApplicationName = "PrinoVex Google Writer",
                                        HttpClientInitializer = (ServiceAccountCredential)m_credential
                                    });
                                    result = true;
                                }
                            }
                            else
                            {
                                m_MailService = new Google.Apis.Gmail.v1.GmailService(new BaseClientService.Initializer
                                {
                                    HttpClientFactory = m_objHttpFactory,
                                    ApplicationName = "PrinoVex Google Writer",
                                    HttpClientInitializer = (UserCredential)m_credential
                                });
                                result = true;
                            }
                            break;
                        }

                }


            }
            catch (Exception ex)
            {
                result = false;
                m_objLogFile.LogError("GmailEngine", "createService", ex.Message);
                m_objLogFile.LogError("GmailEngine", "createService", ex.StackTrace);
            }
            return result;
        }
        /// <summary>
        /// Create Google Drive service
        /// </summary>
        private void createDriveService()
        {
            // Builds the Drive v3 client with whichever credential type isDomain selects. A
            // failure is logged and leaves m_DriveSer as it was.
            try
            {
                if (isDomain)
                {
                    m_DriveSer = new Google.Apis.Drive.v3.DriveService(new BaseClientService.Initializer
                    {
                        HttpClientFactory = m_objHttpFactory,
                        HttpClientInitializer = (ServiceAccountCredential)m_credential,
                        ApplicationName = "PrinoVex Google Writer"
                    });
                }
                else
                {
                    m_DriveSer = new Google.Apis.Drive.v3.DriveService(new BaseClientService.Initializer
                    {
                        HttpClientFactory = m_objHttpFactory,
                        HttpClientInitializer = (UserCredential)m_credential,
                        ApplicationName = "PrinoVex Google Writer"
                    });
                }


            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("GmailEngine", "createDriveService", ex.Message);
                m_objLogFile.LogError("GmailEngine", "createDriveService", ex.StackTrace);
            }
        }
        /// <summary>
        /// Create Label for mailbox
        /// </summary>
        /// <param name="p_lblName"></param>
        /// <param name="p_EMLParent"></param>
        /// <param name="p_MailService"></param>
        /// <returns></returns>
        private string createLabel(string p_lblName, string p_EMLParent, GmailService p_MailService)
        {
            // Creates a Gmail label for a folder path and returns its id, or null. Folder paths
            // use backslashes, while Gmail nests labels with '/', so the name is normalized and
            // each level of the path is created in turn.
            string lblId = null;
            if (isInternetConnectionAvailable())
            {
                var newLabel = new Label();
                newLabel.Name = p_EMLParent;
                try
                {
                    // The root folder name is created as a single label without normalization, and
                    // this branch leaves lblId null.
                    if (p_EMLParent == "IPMRootFolder")
                        p_MailService.Users.Labels.Create(newLabel, "me").Execute();
                    else
                    {
                        string processpath = null;
                        // A literal '/' inside a folder name becomes '_' before backslashes become
                        // '/', so only real folder separators produce nesting. For example,
                        // \Work\A/B becomes the label Work/A_B.
                        newLabel.Name = p_EMLParent.TrimStart('\\');
                        if (newLabel.Name.Contains('/'))
                        {
                            newLabel.Name = newLabel.Name.Replace('/', '_');
                        }
                        if (newLabel.Name.Contains('\\'))
                        {
                            newLabel.Name = newLabel.Name.Replace("\\", "/");
                        }
                        processpath = newLabel.Name;
                        // Empty segments are dropped, so doubled separators do not create blank
                        // label levels.
                        string[] succpath = processpath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                        var labelsRequest = m_MailService.Users.Labels;
                        var labelsListRequest = labelsRequest.List("me");
                        var lblsList = labelsListRequest.Execute().Labels;
                        var finalLabel = newLabel;
                        string str = null;
                        // Each pass extends str by one segment and creates that label, parents
                        // first: for Work/Clients it creates Work, then Work/Clients. Creating a
                        // level that already exists raises an error, which the inner catch
                        // swallows, and the loop moves on to the next level.
                        foreach (string smallpath in succpath)
                        {
                            try
                            {
                                finalLabel = new Label();
                                string foundID = getLabelId(lblsList, processpath);
                                if (foundID != null)
                                {
                                    finalLabel = p_MailService.Users.Labels.Get("me", foundID).Execute();
                                    finalLabel = null;
                                    str += "/" + smallpath;
                                }
                                else
                                {
                                    str = str + "/" + smallpath;
                                    str = str.Trim('/');
                                    finalLabel.Name = str;
                                    finalLabel = p_MailService.Users.Labels.Create(finalLabel, "me").Execute();
                                }
                            }
                            catch (System.Exception ex)
                            {

                            }
                        }
                        // The id comes from the label made on the last pass. If that creation
                        // failed, finalLabel is the empty Label from that pass, and null is
                        // returned.
                        lblId = finalLabel.Id;
                    }
                }
                catch (System.Exception ex)
                {
                    m_objLogFile.LogError("GmailEngine", "createLabel", ex.Message);
                    m_objLogFile.LogError("GmailEngine", "createLabel", ex.StackTrace);
                }
            }
            return lblId;
        }
        /// <summary>
        /// Get the label id for labelname
        /// </summary>
        /// <param name="lblList"></param>
        /// <param name="EML_Parent"></param>
        /// <returns></returns>
        private string getLabelId(IList<Label> lblList, string EML_Parent)
        {
            // Finds a label id by name, ignoring case, after mapping a backslash folder path to
            // Gmail's '/' form; for example, \Inbox\Projects becomes Inbox/Projects. Drafts maps
            // to the system DRAFT label. If several labels match, the last one in the list wins.
            // Returns null when nothing matches or when the list is null.
            string lblId = null;
            try
            {
                if (EML_Parent == "Drafts")
                {
                    EML_Parent = "DRAFT";
                }
                // A literal '/' becomes '_', as in createLabel, so lookups and label creation
                // agree on names.
                if (EML_Parent.Contains('/'))
                {
                    EML_Parent = EML_Parent.Replace('/', '_');
                }

                foreach (Label itr in lblList)
                {
                    try
                    {
                        //for filtering the slash from the start of the path
                        EML_Parent = EML_Parent.TrimStart('\\', ' ');
                        //for converting the backslash to slash for system to GAPPS format
                        EML_Parent = EML_Parent.Replace("\\", "/");

                        // The normalization above gives the same result on every pass, so each
                        // label is compared against the same name.
                        if (itr.Name.Equals(EML_Parent, StringComparison.OrdinalIgnoreCase))
                            lblId = itr.Id;
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "getLabelId", ex.Message);
                        m_objLogFile.LogError("GmailEngine", "getLabelId", ex.StackTrace);
                    }

                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError("GmailEngine", "getLabelId", ex.Message);
                m_objLogFile.LogError("GmailEngine", "getLabelId", ex.StackTrace);
            }
            return lblId;
        }
        /// <summary>
        /// Writes the mail's EML to f_InfoObj.EmlPath; f_itemCreated tells whether it did
        /// </summary>
        /// <param name="f_itemCreated"></param>
        /// <param name="FolderPath"></param>
        /// <param name="f_messageItem"></param>
        /// <param name="f_InfoObj"></param>
        private void Add(ref bool f_itemCreated, ref string FolderPath, GenericMessageItem f_messageItem, ref ItemInfo f_InfoObj)
        {
            // The cast requires a Mail; any other item throws into the caller's catch.
            f_itemCreated = saveEmailToEML((Mail)f_messageItem, f_InfoObj.EmlPath);
        }
        /// <summary>
        /// Save entire folder with attachments to Google Drive
        /// </summary>
        /// <param name="FolderPath"></param>
        /// <returns></returns>
        public bool saveFolderToDrive(string FolderPath)
        {
            // Creates a Drive folder named after the last component of FolderPath and uploads into
            // it each file sitting directly in that local folder; subfolders are not visited.
            // Returns true once every upload has been attempted, even if some failed, and false if
            // the folder cannot be created or listed. For example, a local folder ending in Att
            // becomes a Drive folder named Att.
            string retFolderId = null;
            bool bRet = false;
            if (isInternetConnectionAvailable())
            {
                try
                {
                    /// check if the GDrive service is already created, if not create it
                    if (m_DriveSer == null)
                    {
                        createDriveService();
                    }

                    /// sets the parameters for the folders that are to be saved to the GDrive
                    Google.Apis.Drive.v3.Data.File payload = new Google.Apis.Drive.v3.Data.File();
                    payload.Description = "Folder";
                    // This MIME type makes Drive create a folder rather than an empty file.
                    payload.MimeType = "application/vnd.google-apps.folder";
                    payload.Name = (Path.GetFileName(FolderPath));
                    try
                    {
                        Google.Apis.Drive.v3.FilesResource.CreateRequest request = m_DriveSer.Files.Create(payload);
                        Google.Apis.Drive.v3.Data.File createdFile = request.Execute();
                        retFolderId = createdFile.Id;
                        DirectoryInfo dirObj = new DirectoryInfo(FolderPath);
                        foreach (FileInfo flInfo in dirObj.GetFiles())
                        {
                            // Each file id is discarded; saveFileToDrive logs its own failures and
                            // returns null for them.
                            saveFileToDrive(flInfo.FullName, retFolderId);
                        }
                        bRet = true;
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "saveFolderToDrive", ex.Message);
                        m_objLogFile.LogError("GmailEngine", "saveFolderToDrive", ex.StackTrace);
                        return false;

                    }
                    return bRet;
                }
                catch (System.Exception ex)
                {
                    m_objLogFile.LogError("GmailEngine", "saveFolderToDrive", ex.Message);
                    m_objLogFile.LogError("GmailEngine", "saveFolderToDrive", ex.StackTrace);
                    return false;
                }
            }

            else
            {
                return false;
            }

        }
        /// <summary>
        /// Save file to Google Drive
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="FolderId"></param>
        /// <returns></returns>
        public string saveFileToDrive(string FilePath, string FolderId)
        {
            // Uploads one file to Drive, optionally inside the folder FolderId, and returns the
            // new file id. It returns null on any failure or when no network is up. The whole file
            // is read into memory before the upload.
            string fileId = null;
            if (isInternetConnectionAvailable())
            {
                try
                {
                    // Clearing the field first forces a fresh Drive client on every call, built
                    // from the current m_credential.
                    m_DriveSer = null;
                    /// check if the GDrive service is already created, if not create it
                    if (m_DriveSer == null)
                    {
                        createDriveService();

                    }
                    var fileName = FilePath;
                    /// sets the parameters forthe attachment that are to be saved to the GDrive
                    Google.Apis.Drive.v3.Data.File payload = new Google.Apis.Drive.v3.Data.File();
                    payload.Name = Path.GetFileName(fileName);
                    payload.Description = "";
                    // getMimeFromFile throws FileNotFoundException for a missing path. The outer
                    // catch logs it, and null is returned before anything is uploaded.
                    payload.MimeType = getMimeFromFile(FilePath);
                    // A null FolderId leaves Parents unset, so Drive places the file in the user's
                    // root.
                    if (FolderId != null)
                    {
                        payload.Parents = new List<string>(1);
                        payload.Parents.Add(FolderId);
                    }
                    var byteArray = System.IO.File.ReadAllBytes(fileName);
                    MemoryStream stream = new MemoryStream(byteArray);
                    try
                    {
                        Google.Apis.Drive.v3.FilesResource.CreateMediaUpload request = m_DriveSer.Files.Create(payload, stream, payload.MimeType);
                        // Upload reports failure through its returned progress rather than by
                        // throwing. ResponseBody is then null, reading Id throws into the inner
                        // catch, and fileId stays null.
                        request.Upload();
                        Google.Apis.Drive.v3.Data.File file = request.ResponseBody;
                        fileId = file.Id;
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "saveFileToDrive", ex.Message);
                        m_objLogFile.LogError("GmailEngine", "saveFileToDrive", ex.StackTrace);
                    }
                }
                catch (System.Exception ex)
                {
                    m_objLogFile.LogError("GmailEngine", "saveFileToDrive", ex.Message);
                    m_objLogFile.LogError("GmailEngine", "saveFileToDrive", ex.StackTrace);
                }
            }

            else
            {
            }
            return fileId;
        }
        /// <summary>
        /// Get the mime type from file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string getMimeFromFile(string filename)
        {
            // Sniffs a MIME type from the first 256 bytes of the file using urlmon. A missing file
            // throws FileNotFoundException to the caller; an exception around the native call
            // returns unknown/unknown.
            if (!File.Exists(filename))
                throw new FileNotFoundException(filename + " not found");

            // A file shorter than 256 bytes fills only the start of the buffer. The rest stays
            // zero, and all 256 bytes are still passed to the sniffer.
            byte[] buffer = new byte[256];
            using (FileStream fs = new FileStream(filename, FileMode.Open))
            {
                if (fs.Length >= 256)
                    fs.Read(buffer, 0, 256);
                else
                    fs.Read(buffer, 0, (int)fs.Length);
            }
            try
            {
                IntPtr mimeTypePtr;
                FindMimeFromData(IntPtr.Zero, null, buffer, 256, null, 0, out mimeTypePtr, 0);
                string mime = Marshal.PtrToStringUni(mimeTypePtr);
                // The string was allocated by the COM task allocator, so it is copied into a
                // managed string before being freed.
                Marshal.FreeCoTaskMem(mimeTypePtr);
                return mime;
            }
            catch (Exception)
            {
                return "unknown/unknown";
            }
        }
        /// <summary>
        /// Get the mime type from the file name
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string getMimeType(string fileName)
        {
            // Looks up the MIME type registered for the file's extension under HKEY_CLASSES_ROOT,
            // lower-casing the extension first. Falls back to application/unknown when the key or
            // its Content Type value is absent.
            string mimeType = "application/unknown";
            try
            {
                string ext = Path.GetExtension(fileName).ToLower();
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ext);
                if (regKey != null && regKey.GetValue("Content Type") != null)
                    mimeType = regKey.GetValue("Content Type").ToString();
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError("GmailEngine", "getMimeType", ex.Message);
                m_objLogFile.LogError("GmailEngine", "getMimeType", ex.StackTrace);
            }
            return mimeType;
        }
        /// <summary>
        /// Save contact item to cloud
        /// </summary>
        /// <param name="p_ContactItemObj"></param>
        /// <param name="p_FolderPath"></param>
        /// <param name="p_FolderType"></param>
        /// <returns></returns>
        private bool saveContacts(ContactItem p_ContactItemObj, string p_FolderPath, FolderType p_FolderType)
        {
            // Maps a contact item onto a GData Contact section by section, inserts it into the
            // contacts feed in a group named after the contact's folder path, and uploads any
            // photo attachment. Each section has its own try, so a bad field is logged and the
            // other sections still go through. Returns true once the insert succeeds. Returns
            // false when offline, when the insert fails, or in domain mode when the token request
            // fails.
            bool f_itemCreated = false;
            if (isInternetConnectionAvailable())
            {
                Contact newContact = new Contact();
                try
                {

                    #region Name

                    try
                    {

                        newContact.Name = new Name();

                        // Each name part is copied only when it holds non-whitespace text; blank
                        // parts stay unset rather than being sent as empty strings.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FullName) && !string.IsNullOrWhiteSpace(p_ContactItemObj.FullName))
                            newContact.Name.FullName = p_ContactItemObj.FullName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Title) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Title))
                            newContact.Name.NamePrefix = p_ContactItemObj.Title;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Suffix) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Suffix))
                            newContact.Name.NameSuffix = p_ContactItemObj.Suffix;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.FirstName) && !string.IsNullOrWhiteSpace(p_ContactItemObj.FirstName))
                            newContact.Name.GivenName = p_ContactItemObj.FirstName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.NickName) && !string.IsNullOrWhiteSpace(p_ContactItemObj.NickName))
                            newContact.Name.AdditionalName = p_ContactItemObj.NickName;
                        if (!string.IsNullOrEmpty(p_ContactItemObj.LastName) && !string.IsNullOrWhiteSpace(p_ContactItemObj.LastName))
                            newContact.Name.FamilyName = p_ContactItemObj.LastName;
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "saveContacts", "Error while adding Name values due to :- " + ex.Message);
                    }
                    #endregion


                    #region PersonalInfo
                    try
                    {
                        // One organization entry is added when any work field is filled. Companies
                        // takes part in the test, but only CompanyName is copied, and JobTitle
                        // fills both Title and Label.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Companies) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Companies) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.CompanyName) && !string.IsNullOrWhiteSpace(p_ContactItemObj.CompanyName) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.Department) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Department) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.JobTitle) && !string.IsNullOrWhiteSpace(p_ContactItemObj.JobTitle) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.OfficeLocation) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OfficeLocation) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.Profession) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Profession) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.JobTitle) && !string.IsNullOrWhiteSpace(p_ContactItemObj.JobTitle))
                        {
                            newContact.Organizations.Add(new Organization
                            {
                                Name = p_ContactItemObj.CompanyName,
                                Department = p_ContactItemObj.Department,
                                Title = p_ContactItemObj.JobTitle,
                                Location = p_ContactItemObj.OfficeLocation,
                                JobDescription = p_ContactItemObj.Profession,
                                Label = p_ContactItemObj.JobTitle
                            });
                        }
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "saveContacts", "Error while adding PersonalInfo  due to :- " + ex.Message);
                    }
                    #endregion


                    #region Telephone
                    try
                    {
                        // Each filled number becomes one PhoneNumber tagged with a GData rel. Both
                        // business numbers share the work rel, and the second home number is
                        // tagged general.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#work";
                            Phone1.Value = p_ContactItemObj.BusinessTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.Business2TelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Business2TelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#work";
                            Phone1.Value = p_ContactItemObj.Business2TelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.AssistantTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#assistant";
                            Phone1.Value = p_ContactItemObj.AssistantTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.CallbackTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.CallbackTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#callback";
                            Phone1.Value = p_ContactItemObj.CallbackTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.CarTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.CarTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#car";
                            Phone1.Value = p_ContactItemObj.CarTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyMainTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.CompanyMainTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#company_main";
                            Phone1.Value = p_ContactItemObj.CompanyMainTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#home";
                            Phone1.Value = p_ContactItemObj.HomeTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Home2TelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Home2TelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#general";
                            Phone1.Value = p_ContactItemObj.Home2TelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.MobileTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.MobileTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#mobile";
                            Phone1.Value = p_ContactItemObj.MobileTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#other";
                            Phone1.Value = p_ContactItemObj.OtherTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PagerNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.PagerNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#pager";
                            Phone1.Value = p_ContactItemObj.PagerNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PrimaryTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.PrimaryTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#main";
                            Phone1.Value = p_ContactItemObj.PrimaryTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.RadioTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.RadioTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#radio";
                            Phone1.Value = p_ContactItemObj.RadioTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.TelexNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.TelexNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#telex";
                            Phone1.Value = p_ContactItemObj.TelexNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.TTYTDDTelephoneNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.TTYTDDTelephoneNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#tty_tdd";
                            Phone1.Value = p_ContactItemObj.TTYTDDTelephoneNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ISDNNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.ISDNNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#isdn";
                            Phone1.Value = p_ContactItemObj.ISDNNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessFaxNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessFaxNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#work_fax";
                            Phone1.Value = p_ContactItemObj.BusinessFaxNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeFaxNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeFaxNumber))
                        {
                            PhoneNumber Phone1 = new PhoneNumber();
                            Phone1.Rel = "http://schemas.google.com/g/2005#home_fax";
                            Phone1.Value = p_ContactItemObj.HomeFaxNumber;
                            newContact.Phonenumbers.Add(Phone1);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "saveContacts", "Error while adding Telephone  due to :- " + ex.Message);
                    }
                    #endregion

                    #region HomeAddress

                    try
                    {
                        StructuredPostalAddress address1 = new StructuredPostalAddress();
                        if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddress) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddress) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCity) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressCity) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountry) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressCountry) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountryCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressCountryCode) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostalCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressPostalCode) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostOfficeBox) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressPostOfficeBox) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.HomeAddressState) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressState) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.HomeAddressStreet) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressStreet))
                        {
                            // The home address is marked primary; the work and other addresses
                            // below are not.
                            address1.Primary = true;
                            address1.Rel = "http://schemas.google.com/g/2005#home";

                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddress) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddress))
                            {
                                address1.Housename = p_ContactItemObj.HomeAddress;
                            }

                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCity) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressCity))
                                address1.City = p_ContactItemObj.HomeAddressCity;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountry) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressCountry))
                                address1.Country = p_ContactItemObj.HomeAddressCountry;
                            // The country falls back to the country code only when no country name
                            // was set.
                            if (address1.Country == null && !string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountryCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressCountryCode))
                                address1.Country = p_ContactItemObj.HomeAddressCountryCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostalCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressPostalCode))
                                address1.Postcode = p_ContactItemObj.HomeAddressPostalCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostOfficeBox) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressPostOfficeBox))
                                address1.Pobox = p_ContactItemObj.HomeAddressPostOfficeBox;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressState) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressState))
                                address1.Subregion = p_ContactItemObj.HomeAddressState;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressStreet) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HomeAddressStreet))
                                address1.Street = p_ContactItemObj.HomeAddressStreet;
                        }
                        // The address is added only when at least one of its fields was set, so an
                        // empty address entry is never sent.
                        if (address1.Housename != null || address1.City != null || address1.Country != null || address1.Postcode != null
                     || address1.Pobox != null || address1.Subregion != null || address1.Street != null)
                            newContact.PostalAddresses.Add(address1);

                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "saveContacts", "Error while adding HomeAddress  due to :- " + ex.Message);
                    }
                    #endregion

                    #region WorkAddress

                    try
                    {
                        StructuredPostalAddress address1 = new StructuredPostalAddress();
                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddress) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddress) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCity) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressCity) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCountry) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressCountry) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.WorkAddressCountryCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.WorkAddressCountryCode) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostalCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressPostalCode) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostOfficeBox) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressPostOfficeBox) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressState) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressState) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressStreet) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressStreet))
                        {
                            address1.Primary = false;
                            address1.Rel = "http://schemas.google.com/g/2005#work";

                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddress) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddress))
                            {
                                address1.Housename = p_ContactItemObj.BusinessAddress;
                            }

                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCity) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressCity))
                                address1.City = p_ContactItemObj.BusinessAddressCity;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCountry) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressCountry))
                                address1.Country = p_ContactItemObj.BusinessAddressCountry;
                            if (address1.Country == null && !string.IsNullOrEmpty(p_ContactItemObj.WorkAddressCountryCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.WorkAddressCountryCode))
                                address1.Country = p_ContactItemObj.WorkAddressCountryCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostalCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressPostalCode))
                                address1.Postcode = p_ContactItemObj.BusinessAddressPostalCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostOfficeBox) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressPostOfficeBox))
                                address1.Pobox = p_ContactItemObj.BusinessAddressPostOfficeBox;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressState) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressState))
                                address1.Subregion = p_ContactItemObj.BusinessAddressState;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressStreet) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessAddressStreet))
                                address1.Street = p_ContactItemObj.BusinessAddressStreet;
                        }
                        if (address1.Housename != null || address1.City != null || address1.Country != null || address1.Postcode != null
                    || address1.Pobox != null || address1.Subregion != null || address1.Street != null)
                            newContact.PostalAddresses.Add(address1);

                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "saveContacts", "Error while adding WorkAddress  due to :- " + ex.Message);
                    }
                    #endregion

                    #region OtherAddress

                    try
                    {
                        StructuredPostalAddress address1 = new StructuredPostalAddress();
                        if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddress) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddress) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCity) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressCity) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountry) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressCountry) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountryCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressCountryCode) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostalCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressPostalCode) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostOfficeBox) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressPostOfficeBox) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.OtherAddressState) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressState) ||
                            !string.IsNullOrEmpty(p_ContactItemObj.OtherAddressStreet) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressStreet))
                        {
                            address1.Primary = false;
                            address1.Rel = "http://schemas.google.com/g/2005#other";

                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddress) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddress))
                            {
                                address1.Housename = p_ContactItemObj.OtherAddress;
                            }

                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCity) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressCity))
                                address1.City = p_ContactItemObj.OtherAddressCity;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountry) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressCountry))
                                address1.Country = p_ContactItemObj.OtherAddressCountry;
                            if (address1.Country == null && !string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountryCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressCountryCode))
                                address1.Country = p_ContactItemObj.OtherAddressCountryCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostalCode) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressPostalCode))
                                address1.Postcode = p_ContactItemObj.OtherAddressPostalCode;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostOfficeBox) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressPostOfficeBox))
                                address1.Pobox = p_ContactItemObj.OtherAddressPostOfficeBox;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressState) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressState))
                                address1.Subregion = p_ContactItemObj.OtherAddressState;
                            if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressStreet) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OtherAddressStreet))
                                address1.Street = p_ContactItemObj.OtherAddressStreet;
                        }

                        if (address1.Housename != null || address1.City != null || address1.Country != null || address1.Postcode != null
                       || address1.Pobox != null || address1.Subregion != null || address1.Street != null)
                            newContact.PostalAddresses.Add(address1);

                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "saveContacts", "Error while adding OtherAddress  due to :- " + ex.Message);
                    }

                    #endregion

                    #region Emails

                    try
                    {
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email1Address) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Email1Address))
                        {
                            // The first e-mail field may hold two addresses separated by ';'. With
                            // two non-blank parts, the first becomes the primary home address and
                            // the second a non-primary home address; otherwise only the first part
                            // is added, as primary. For example, a value ending in ';' splits into
                            // the address and an empty string, so only the address is kept.
                            string[] strArr = p_ContactItemObj.Email1Address.Split(new char[] { ';' });
                            if (!string.IsNullOrWhiteSpace(strArr[0]) && strArr.Length > 1 && !string.IsNullOrWhiteSpace(strArr[1]))
                            {
                                newContact.Emails.Add(new EMail
                                {
                                    Primary = true,
                                    Rel = "http://schemas.google.com/g/2005#home",
                                    Address = strArr[0]
                                });

                                newContact.Emails.Add(new EMail
                                {
                                    Primary = false,
                                    Rel = "http://schemas.google.com/g/2005#home",
                                    Address = strArr[1]
                                });
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(strArr[0]))
                                {
                                    newContact.Emails.Add(new EMail
                                    {
                                        Primary = true,
                                        Rel = "http://schemas.google.com/g/2005#home",
                                        Address = strArr[0]
                                    });
                                }
                            }


                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email2Address) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Email2Address))
                        {
                            // The second e-mail field is split the same way but tagged work. With
                            // two parts both are non-primary; a single part is primary.
                            string[] strArr = p_ContactItemObj.Email2Address.Split(new char[] { ';' });
                            if (!string.IsNullOrWhiteSpace(strArr[0]) && strArr.Length > 1 && !string.IsNullOrWhiteSpace(strArr[1]))
                            {
                                newContact.Emails.Add(new EMail
                                {
                                    Primary = false,
                                    Rel = "http://schemas.google.com/g/2005#work",
                                    Address = strArr[0]
                                });

                                newContact.Emails.Add(new EMail
                                {
                                    Primary = false,
                                    Rel = "http://schemas.google.com/g/2005#work",
                                    Address = strArr[1]
                                });
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(strArr[0]))
                                {
                                    newContact.Emails.Add(new EMail
                                    {
                                        Primary = true,
                                        Rel = "http://schemas.google.com/g/2005#work",
                                        Address = strArr[0]
                                    });
                                }
                            }
                        }

                        // The third e-mail field is added whole, without splitting, as a
                        // non-primary home address.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Email3Address) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Email3Address))
                        {
                            newContact.Emails.Add(new EMail
                            {
                                Primary = false,
                                Rel = "http://schemas.google.com/g/2005#home",
                                Address = p_ContactItemObj.Email3Address
                            });
                        }

                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "saveContacts", "Error while adding adding Email address due to :- " + ex.Message);
                        m_objLogFile.LogError("GmailEngine", "saveContacts", ex.Message);
                        m_objLogFile.LogError("GmailEngine", "saveContacts", ex.StackTrace);

                    }

                    #endregion

                    #region PersonnalInformation

                    try
                    {
                        // Properties with no matching GData field are stored as user-defined
                        // fields whose key is the property name.
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ContactAccount) && !string.IsNullOrWhiteSpace(p_ContactItemObj.ContactAccount))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.ContactAccount, "ContactAccount");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.IMAddress) && !string.IsNullOrWhiteSpace(p_ContactItemObj.IMAddress))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.IMAddress, "IMAddress");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.InternetFreeBusyAddress) && !string.IsNullOrWhiteSpace(p_ContactItemObj.InternetFreeBusyAddress))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.InternetFreeBusyAddress, "InternetFreeBusyAddress");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.FTPSite) && !string.IsNullOrWhiteSpace(p_ContactItemObj.FTPSite))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.FTPSite, "FTPSite");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessHomePage) && !string.IsNullOrWhiteSpace(p_ContactItemObj.BusinessHomePage))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.BusinessHomePage, "BusinessHomePage");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.ComputerNetworkName) && !string.IsNullOrWhiteSpace(p_ContactItemObj.ComputerNetworkName))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.ComputerNetworkName, "ComputerNetworkName");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.CustomerID) && !string.IsNullOrWhiteSpace(p_ContactItemObj.CustomerID))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.CustomerID, "CustomerID");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.Gender.ToString()) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Gender.ToString()))
                        {
                            Google.GData.Contacts.Gender gen = null;
                            // A gender whose text form is 0 maps to male; any other value maps to
                            // female.
                            if (p_ContactItemObj.Gender.ToString() == "0")
                                gen = new Google.GData.Contacts.Gender("male");
                            else gen = new Google.GData.Contacts.Gender("female");
                            newContact.ContactEntry.AddExtension(gen);

                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.GovernmentIDNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.GovernmentIDNumber))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.GovernmentIDNumber, "GovernmentIDNumber");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.Hobby) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Hobby))
                        {
                            Hobby hobby = new Hobby();
                            hobby.Value = p_ContactItemObj.Hobby;
                            newContact.ContactEntry.Hobbies.Add(hobby);

                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.HTMLBody) && !string.IsNullOrWhiteSpace(p_ContactItemObj.HTMLBody))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.HTMLBody, "HTMLBody");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.Language) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Language))
                        {
                            Language lang = new Language();
                            lang.Value = p_ContactItemObj.Language;
                            // Only the string value is stored on the entry; the Language object
                            // serves only as a holder here.
                            newContact.ContactEntry.Language = lang.Value;
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.Location) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Location))
                        {
                            newContact.Location = p_ContactItemObj.Location;
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.Body) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Body))
                        {
                            newContact.Summary = p_ContactItemObj.Body;
                        }

                        if (!string.IsNullOrEmpty(p_ContactItemObj.OrganizationalIDNumber) && !string.IsNullOrWhiteSpace(p_ContactItemObj.OrganizationalIDNumber))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.OrganizationalIDNumber, "OrganizationalIDNumber");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.PersonalHomePage) && !string.IsNullOrWhiteSpace(p_ContactItemObj.PersonalHomePage))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.PersonalHomePage, "PersonalHomePage");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.ReferredBy) && !string.IsNullOrWhiteSpace(p_ContactItemObj.ReferredBy))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.ReferredBy, "ReferredBy");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }
                        if (!string.IsNullOrEmpty(p_ContactItemObj.Spouse) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Spouse))
                        {
                            UserDefinedField userdefiedField = new UserDefinedField(p_ContactItemObj.Spouse, "Spouse");
                            newContact.ContactEntry.UserDefinedFields.Add(userdefiedField);
                        }

                        // DateTime.MinValue marks a missing birthday. The parts are zero-padded
                        // into yyyy-MM-dd form, so a year of 987 becomes 0987 and a month of 3
                        // becomes 03.
                        if (p_ContactItemObj.Birthday != DateTime.MinValue)
                        {
                            Birthday birthday = new Birthday();
                            string yearString = p_ContactItemObj.Birthday.Year.ToString();
                            if (yearString.Length < 4)
                            {
                                for (; yearString.Length < 4; yearString = "0" + yearString)
                                { }
                            }
                            string monthString = p_ContactItemObj.Birthday.Month.ToString();
                            if (monthString.Length < 2)
                            {
                                for (; monthString.Length < 2; monthString = "0" + monthString)
                                { }
                            }
                            string dayString = (p_ContactItemObj.Birthday.Day.ToString());
                            if (dayString.Length < 2)
                            {
                                for (; dayString.Length < 2; dayString = "0" + dayString)
                                { }
                            }
                            birthday.When = yearString + "-" + monthString + "-" + dayString;
                            newContact.ContactEntry.Birthday = birthday.When;

                        }
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogError("GmailEngine", "saveContacts", "Error while adding personal imformation due to :- " + ex.Message);
                        m_objLogFile.LogError("GmailEngine", "saveContacts", ex.Message);
                        m_objLogFile.LogError("GmailEngine", "saveContacts", ex.StackTrace);

                    }
                    #endregion

                    // Body is written both as the entry summary above and as its content here.
                    if (!string.IsNullOrEmpty(p_ContactItemObj.Body) && !string.IsNullOrWhiteSpace(p_ContactItemObj.Body))
                        newContact.Content = p_ContactItemObj.Body;

                    // The RTF body is used only when Body is null; an empty or whitespace Body
                    // still blocks this fallback.
                    if (!string.IsNullOrEmpty(p_ContactItemObj.RTFBody) && (p_ContactItemObj.Body == null) && !string.IsNullOrWhiteSpace(p_ContactItemObj.RTFBody))
                        newContact.Content = p_ContactItemObj.RTFBody;


                    try
                    {
                        Contact addedContact = null;


                        // The contact's folder path becomes the group title. GetGroupId maps the
                        // default contacts folder names to the system group.
                        string fullFolderPath = p_ContactItemObj.FoldePath;

                        Google.Contacts.Group g = new Google.Contacts.Group();
                        g.Title = fullFolderPath;



                        if (isDomain)
                        {
                            // In domain mode a fresh service-account token is requested, and its
                            // access token is handed to the GData request. If the request returns
                            // false, nothing is inserted and the method returns false.
                            bool returnResult = ((ServiceAccountCredential)m_credential).RequestAccessTokenAsync(CancellationToken.None).Result;
                            if (returnResult)
                            {
                                string AccessToken = ((ServiceAccountCredential)m_credential).Token.AccessToken;
                                RequestSettings rs = new RequestSettings("PrinoVex Google Writer", AccessToken);
                                ContactsRequest cr = new ContactsRequest(rs);
                                // The feed is addressed to the impersonated user rather than to
                                // default.
                                Uri feedUri = new Uri(ContactsQuery.CreateContactsUri(((ServiceAccountCredential)m_credential).User));

                                System.Net.HttpWebRequest request0 = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(feedUri);

                                request0.AllowWriteStreamBuffering = true;
                                request0.SendChunked = true;
                                string groupId = null;
                                GroupMembership g1 = new GroupMembership();
                                try
                                {
                                    // An existing group with the same title is reused; otherwise a
                                    // group is created in the default groups feed. Errors here are
                                    // swallowed, leaving the membership's HRef unset.
                                    groupId = GetGroupId(cr, fullFolderPath);
                                    if (groupId == null)
                                    {
                                        Google.Contacts.Group entry = cr.Insert<Google.Contacts.Group>(new Uri("https://www.google.com/m8/feeds/groups/default/full"), g);
                                        groupId = entry.Id;
                                        g1.HRef = groupId;
                                    }
                                    else
                                    {
                                        g1.HRef = groupId;
                                    }
                                }
                                catch
                                { }
                                #region Insert Contact

                                try
                                {
                                    newContact.GroupMembership.Add(g1);
                                    addedContact = cr.Insert<Google.Contacts.Contact>(feedUri, newContact);
                                    f_itemCreated = true;
                                }
                                catch (System.Net.ProtocolViolationException)
                                {
                                    // A ProtocolViolationException triggers one retry of the same
                                    // insert. A second failure propagates to the enclosing catch,
                                    // which sets the result to false.
                                    System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(feedUri);
                                    request.AllowWriteStreamBuffering = true;
                                    request.SendChunked = true;
                                    addedContact = cr.Insert<Google.Contacts.Contact>(feedUri, newContact);
                                    f_itemCreated = true;
                                }

                                #endregion
                                #region Addingcontactphoto

                                Stream fileStream = null;
                                if (p_ContactItemObj.Attachments != null)
                                {
                                    if (p_ContactItemObj.Attachments.Count > 0)
                                    {
                                        foreach (Attachment objattitr in p_ContactItemObj.Attachments)
                                        {
                                            try
                                            {

                                                // Only attachments flagged as contact photos are
                                                // sent, each streamed to SetPhoto for the contact
                                                // just inserted. A failure is logged per attachment
                                                // and does not undo the insert.
                                                if (objattitr.AttachmentContactPhoto)
                                                {
                                                    byte[] fileContents = System.IO.File.ReadAllBytes(objattitr.PathName);
                                                    string editPhotoLink = addedContact.Id;
                                                    Uri postUri = new Uri(editPhotoLink);
                                                    fileStream = System.IO.File.OpenRead(objattitr.PathName);
                                                    cr.SetPhoto(addedContact, fileStream);
                                                    f_itemCreated = true;
                                                    fileStream.Close();
                                                }

                                            }
                                            catch (Exception ex)
                                            {
                                                if (fileStream != null)
                                                    fileStream.Close();
                                                m_objLogFile.LogError("GmailEngine", "saveContacts", ex.Message);
                                                m_objLogFile.LogError("GmailEngine", "saveContacts", ex.StackTrace);
                                            }
                                        }
                                    }
                                }

                                #endregion
                            }
                        }
                        else
                        {
                            // In user mode the current OAuth access and refresh tokens are copied
                            // into GData parameters, and the default feed, the signed-in user's
                            // contacts, is used.
                            parameters = new OAuth2Parameters
                            {
                                AccessToken = ((UserCredential)m_credential).Token.AccessToken,
                                RefreshToken = ((UserCredential)m_credential).Token.RefreshToken
                            };
                            #region Insert Contact
                            RequestSettings rs1 = new RequestSettings("PrinoVex Google Writer", parameters);
                            ContactsRequest cr1 = new ContactsRequest(rs1);
                            Uri feedUri1 = new Uri(ContactsQuery.CreateContactsUri("default"));
                            System.Net.HttpWebRequest request1 = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(feedUri1);
                            request1.AllowWriteStreamBuffering = true;
                            request1.SendChunked = true;
                            string groupId1 = null;
                            GroupMembership g2 = new GroupMembership();
                            try
                            {
                                // Same group lookup, creation and error handling as in domain
                                // mode.
                                groupId1 = GetGroupId(cr1, fullFolderPath);
                                if (groupId1 == null)
                                {
                                    Google.Contacts.Group entry = cr1.Insert<Google.Contacts.Group>(new Uri("https://www.google.com/m8/feeds/groups/default/full"), g);
                                    groupId1 = entry.Id;
                                    g2.HRef = groupId1;
                                }
                                else
                                {
                                    g2.HRef = groupId1;
                                }
                            }
                            catch
                            { }
                            try
                            {
                                newContact.GroupMembership.Add(g2);
                                addedContact = cr1.Insert<Google.Contacts.Contact>(feedUri1, newContact);
                                f_itemCreated = true;
                            }
                            catch (System.Net.ProtocolViolationException)
                            {
                                // Same single retry as in domain mode.
                                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(feedUri1);
                                request.AllowWriteStreamBuffering = true;
                                request.SendChunked = true;
                                addedContact = cr1.Insert<Google.Contacts.Contact>(feedUri1, newContact);
                                f_itemCreated = true;
                            }

                            #endregion
                            #region Addingcontactphoto
                            Stream fileStream1 = null;
                            if (p_ContactItemObj.Attachments != null)
                            {
                                if (p_ContactItemObj.Attachments.Count > 0)
                                {
                                    foreach (Attachment objattitr in p_ContactItemObj.Attachments)
                                    {
                                        try
                                        {

                                            // Same photo handling as in domain mode.
                                            if (objattitr.AttachmentContactPhoto)
                                            {
                                                byte[] fileContents = System.IO.File.ReadAllBytes(objattitr.PathName);
                                                string editPhotoLink = addedContact.Id;
                                                Uri postUri = new Uri(editPhotoLink);
                                                fileStream1 = System.IO.File.OpenRead(objattitr.PathName);
                                                cr1.SetPhoto(addedContact, fileStream1);
                                                f_itemCreated = true;
                                                fileStream1.Close();
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            if (fileStream1 != null)
                                                fileStream1.Close();
                                            m_objLogFile.LogError("GmailEngine", "saveContacts", ex.Message);
                                            m_objLogFile.LogError("GmailEngine", "saveContacts", ex.StackTrace);
                                        }
                                    }
                                }
                            }

                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {

                        // Any failure in the insert section, including a second failed insert,
                        // reports false even if the group was created.
                        f_itemCreated = false;
                        m_objLogFile.LogError("GmailEngine", "saveContacts", ex.Message);
                        m_objLogFile.LogError("GmailEngine", "saveContacts", ex.StackTrace);
                    }
                }
                catch (System.Exception ex)
                {

                    m_objLogFile.LogError("GmailEngine", "saveContacts", ex.Message);
                    m_objLogFile.LogError("GmailEngine", "saveContacts", ex.StackTrace);
                }
            }
            else
            {
            }
            return f_itemCreated;
        }
        /// <summary>
        /// Get the group id for label name
        /// </summary>
        /// <param name="contactRequest"></param>
        /// <param name="f_ConFolder"></param>
        /// <returns></returns>
        private string GetGroupId(ContactsRequest contactRequest, string f_ConFolder)
        {
            // Returns the id of the first group whose title equals f_ConFolder exactly, or null.
            // My Contacts and ($People) are first rewritten to the title of the system My Contacts
            // group. GetGroups runs outside the try, so its failures reach the caller, where
            // saveContacts swallows them.
            Feed<Google.Contacts.Group> groups = contactRequest.GetGroups();
            string groupId = null;
            try
            {
                foreach (Google.Contacts.Group grp in groups.Entries)
                {
                    if (f_ConFolder == "My Contacts" || f_ConFolder == "($People)")
                        f_ConFolder = "System Group: My Contacts";
                    if (grp.Title == f_ConFolder)
                    {
                        groupId = grp.Id;
                        return groupId;
                    }
                }
            }
            catch { }

            return groupId;
        }
        /// <summary>
        /// Saves calendar events to GMAIL
        /// </summary>
        /// <param name="p_AppointmentItem"></param>
        /// <param name="FolderPath"></param>
        /// <param name="folderType"></param>
        /// <returns></returns>
        private bool SaveAppointment(AppointmentItem p_AppointmentItem, string FolderPath, FolderType folderType)
        {
            // Writes one appointment as an event in a calendar created for its folder. Consecutive
            // appointments from the same folder share one calendar through the static obj_addedCal
            // and Folder_Path, while a change of folder creates a new calendar named after the
            // subject of that first appointment. For example, appointments from folders A, A, B, A
            // produce three calendars. m_CalService must be set on entry; it is cleared
            // afterwards.
            bool bReturn = false;
            if (isInternetConnectionAvailable())
            {
                Calendar newCal = new Calendar();
                Event ev = new Event();
                try
                {
                    if (p_AppointmentItem != null)
                    {
                        // This Windows zone name is rewritten to an IANA id directly. Other
                        // Windows names go through TZConvert, and a name it cannot map is passed
                        // on unchanged.
                        if (p_AppointmentItem.TimeZone == "India Standard Time")
                        {
                            p_AppointmentItem.TimeZone = "Asia/Kolkata";
                        }
                        string strIanaZone;
                        if (TimeZoneConverter.TZConvert.TryWindowsToIana(p_AppointmentItem.TimeZone, out strIanaZone))
                            p_AppointmentItem.TimeZone = strIanaZone;
                        Calendar c = null;
                        // A null cached id, as left by validateUser, or a different folder path
                        // starts a new calendar in the appointment's time zone. Otherwise the
                        // cached calendar is fetched.
                        if (obj_addedCal == null || Folder_Path != p_AppointmentItem.FolderPath)
                        {
                            newCal.TimeZone = p_AppointmentItem.TimeZone;
                            newCal.Summary = p_AppointmentItem.Subject;
                            c = m_CalService.Calendars.Insert(newCal).Execute();
                            Folder_Path = p_AppointmentItem.FolderPath;
                            obj_addedCal = c.Id;
                        }
                        else
                        {
                            c = m_CalService.Calendars.Get(obj_addedCal).Execute();
                        }
                        // MinValue and MaxValue mark an unset time, so that side of the event is
                        // left empty.
                        if (p_AppointmentItem.Start != DateTime.MaxValue && p_AppointmentItem.Start != DateTime.MinValue)
                        {
                            Google.Apis.Calendar.v3.Data.EventDateTime evntDateTime = new Google.Apis.Calendar.v3.Data.EventDateTime();
                            evntDateTime.DateTime = p_AppointmentItem.Start;
                            evntDateTime.TimeZone = p_AppointmentItem.TimeZone;
                            ev.Start = evntDateTime;
                        }
                        if (p_AppointmentItem.End != DateTime.MaxValue && p_AppointmentItem.End != DateTime.MinValue)
                        {
                            Google.Apis.Calendar.v3.Data.EventDateTime evntDateTimeEnd = new Google.Apis.Calendar.v3.Data.EventDateTime();
                            evntDateTimeEnd.DateTime = p_AppointmentItem.End;
                            evntDateTimeEnd.TimeZone = p_AppointmentItem.TimeZone;
                            ev.End = evntDateTimeEnd;
                        }
                        // Only the body that matches BodyFormat is used, and a plain body is
                        // copied only when it is non-null.
                        if (p_AppointmentItem.BodyFormat == BodyFormatTyp.E_PLAIN && p_AppointmentItem.Body != null)
                        {
                            ev.Description = p_AppointmentItem.Body;
                        }
                        if (p_AppointmentItem.BodyFormat == BodyFormatTyp.E_HTML)
                        {
                            ev.Description = p_AppointmentItem.HTMLBody;
                        }
                        if (p_AppointmentItem.BodyFormat == BodyFormatTyp.E_RTF)
                        {
                            ev.Description = p_AppointmentItem.RTFBody;
                        }
                        #region Recipients
                        string attendeemail;

                        // To, CC and BCC are each split on ';', and every piece becomes an
                        // attendee, so all three lists merge into one attendee list with no
                        // distinction between them.
                        if (!string.IsNullOrEmpty(p_AppointmentItem.To) && !string.IsNullOrWhiteSpace(p_AppointmentItem.To))
                        {
                            foreach (string itr in p_AppointmentItem.To.Split(new char[] { ';' }))
                            {
                                attendeemail = itr;
                                if (ev.Attendees == null)
                                    ev.Attendees = new List<Google.Apis.Calendar.v3.Data.EventAttendee>();
                                ev.Attendees.Add(new Google.Apis.Calendar.v3.Data.EventAttendee
                                {
                                    Email = attendeemail
                                });
                            }
                        }
                        if (!string.IsNullOrEmpty(p_AppointmentItem.CC) && !string.IsNullOrWhiteSpace(p_AppointmentItem.CC))
                        {
                            foreach (string itr in p_AppointmentItem.CC.Split(new char[] { ';' }))
                            {
                                attendeemail = itr;
                                if (ev.Attendees == null)
                                    ev.Attendees = new List<Google.Apis.Calendar.v3.Data.EventAttendee>();
                                ev.Attendees.Add(new Google.Apis.Calendar.v3.Data.EventAttendee
                                {
                                    Email = attendeemail
                                });
                            }
                        }
                        if (!string.IsNullOrEmpty(p_AppointmentItem.BCC) && !string.IsNullOrWhiteSpace(p_AppointmentItem.BCC))
                        {
                            foreach (string itr in p_AppointmentItem.BCC.Split(new char[] { ';' }))
                            {
                                attendeemail = itr;
                                if (ev.Attendees == null)
                                    ev.Attendees = new List<Google.Apis.Calendar.v3.Data.EventAttendee>();
                                ev.Attendees.Add(new Google.Apis.Calendar.v3.Data.EventAttendee
                                {
                                    Email = attendeemail
                                });
                            }
                        }

                        // A non-zero colour number is sent as its decimal text in the event's
                        // ColorId.
                        if (p_AppointmentItem.ApptColor != 0)
                        {
                            ev.ColorId = p_AppointmentItem.ApptColor.ToString();
                        }

                        if (!string.IsNullOrEmpty(p_AppointmentItem.Location) && !string.IsNullOrWhiteSpace(p_AppointmentItem.Location))
                        {
                            ev.Location = p_AppointmentItem.Location;
                        }
                        // The organizer is set only when the value contains '@'.
                        if (!string.IsNullOrEmpty(p_AppointmentItem.Organizer) && !string.IsNullOrWhiteSpace(p_AppointmentItem.Organizer) && (p_AppointmentItem.Organizer).Contains("@"))
                        {
                            ev.Organizer = new Google.Apis.Calendar.v3.Data.Event.OrganizerData();
                            ev.Organizer.Email = p_AppointmentItem.Organizer;
                        }

                        if (!string.IsNullOrEmpty(p_AppointmentItem.Subject) && !string.IsNullOrWhiteSpace(p_AppointmentItem.Subject))
                        {
                            ev.Summary = p_AppointmentItem.Subject;
                        }
                        #endregion
                        string rule = null;
                        // Only daily, weekly, monthly and yearly patterns produce a rule, which
                        // CreateRecurrence builds as a single string. Any other pattern leaves the
                        // event non-recurring.
                        if (p_AppointmentItem.RecurrenceObject != null)
                        {
                            switch (p_AppointmentItem.RecurrenceObject.RecurrencePattern)
                            {
                                case RecType.DAILY:
                                    rule = new CreateRecurrence().CreateDailyRecurrence(p_AppointmentItem);
                                    ev.Recurrence = new string[] { rule };
                                    break;
                                case RecType.MONTHLY:
                                    rule = new CreateRecurrence().CreateMonthlyRecurrence(p_AppointmentItem);
                                    ev.Recurrence = new string[] { rule };
                                    break;
                                case RecType.WEEKLY:
                                    rule = new CreateRecurrence().CreateWeeklyRecurrence(p_AppointmentItem);
                                    ev.Recurrence = new string[] { rule };
                                    break;
                                case RecType.YEARLY:
                                    rule = new CreateRecurrence().CreateYearlyRecurrence(p_AppointmentItem);
                                    ev.Recurrence = new string[] { rule };
                                    break;
                            }
                        }

                        #region Attachment
                        if (p_AppointmentItem.Attachments != null)
                        {
                            if (p_AppointmentItem.Attachments.Count > 0)
                            {
                                foreach (TORTEZA.SysMessagingItems.Attachment attItr in p_AppointmentItem.Attachments)
                                {
                                    // Each attachment is first uploaded to the Drive root and then
                                    // read back through the Drive v2 client, which supplies the
                                    // title, MIME type and alternate link that the event
                                    // attachment refers to. The v2 client is rebuilt for every
                                    // attachment.
                                    var docId = saveFileToDrive(attItr.PathName, null);
                                    createV2DriveService();
                                    Google.Apis.Drive.v2.Data.File createdFile = m_V2DriveService.Files.Get(docId).Execute();
                                    var attachment1 = new Google.Apis.Calendar.v3.Data.EventAttachment();
                                    attachment1.Title = createdFile.Title;
                                    attachment1.MimeType = createdFile.MimeType;
                                    attachment1.FileUrl = createdFile.AlternateLink;
                                    if (ev.Attachments == null)
                                        ev.Attachments = new List<Google.Apis.Calendar.v3.Data.EventAttachment>();
                                    ev.Attachments.Add(attachment1);
                                }
                            }
                        }
                        #endregion

                        var request = m_CalService.Events.Insert(ev, obj_addedCal);
                        // SupportsAttachments must be set for Calendar to accept the attachments
                        // on the new event.
                        request.SupportsAttachments = true;
                        Google.Apis.Calendar.v3.Data.Event createdEvent = request.Execute();
                        string eventId = createdEvent.Id;
                        bReturn = true;
                    }
                }
                catch (System.Exception ex)
                {
                    m_objLogFile.LogError("GmailEngine", "SaveAppointment", ex.Message);
                    m_objLogFile.LogError("GmailEngine", "SaveAppointment", ex.StackTrace);
                }
                finally
                {
                    // Cleared whatever happened, so addItem recreates the Calendar client before
                    // the next appointment.
                    m_CalService = null;
                }
            }
            else
            {
            }
            return bReturn;
        }
        /// <summary>
        /// Create V2 drive service
        /// </summary>
        private void createV2DriveService()
        {
            // Builds the Drive v2 client with the credential type that isDomain selects. A failure
            // is logged and leaves the previous client in place.
            try
            {
                if (isDomain)
                {
                    m_V2DriveService = new Google.Apis.Drive.v2.DriveService(new BaseClientService.Initializer
                    {
                        HttpClientFactory = m_objHttpFactory,
                        HttpClientInitializer = (ServiceAccountCredential)m_credential,
                        ApplicationName = "PrinoVex Google Writer"
                    });
                }
                else
                {
                    m_V2DriveService = new Google.Apis.Drive.v2.DriveService(new BaseClientService.Initializer
                    {
                        HttpClientFactory = m_objHttpFactory,
                        HttpClientInitializer = (UserCredential)m_credential,
                        ApplicationName = "PrinoVex Google Writer"
                    });
                }


            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("GmailEngine", "createV2DriveService", ex.Message);
                m_objLogFile.LogError("GmailEngine", "createV2DriveService", ex.StackTrace);
            }
        }
        #endregion

    }
}
