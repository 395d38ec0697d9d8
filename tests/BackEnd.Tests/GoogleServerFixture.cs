/*
 * Starts one local Google API server for the test collection, with user data in a fresh temp
 * folder. The constructor copies saved token files for two of the three users into the layout the
 * writer reads, and creates a service-account key with openssl beside the writer assembly.
 * SignedIn gives tests a validated GmailEngine. LabelNames, Messages and StoredJson read back what
 * the server stored, each returning an empty array when the folder does not exist. Dispose stops
 * the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GoogleServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SysGappWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The stand-in Google server on the root the tests' config names, with the token files of an
    /// earlier sign-in in place and a throwaway service-account key beside SysGappWriter.dll.
    /// </summary>
    public sealed class GoogleServerFixture : IDisposable
    {
        /// <summary>
        /// All three addresses are known to the server; only ALICE and ADMIN get token files, which
        /// leaves BOB to sign in through ADMIN.
        /// </summary>
        public const string ALICE = "alice@example.com";
        public const string ADMIN = "admin@example.com";
        public const string BOB = "bob@example.com";
        /// <summary>
        /// A GUID in the folder name gives each fixture its own data, so stored labels and messages
        /// never come from an earlier run.
        /// </summary>
        public readonly string Data = Path.Combine(Path.GetTempPath(), "gserver-" + Guid.NewGuid().ToString("N"));
        public readonly string Tokens;
        private readonly StandInServer m_objServer;

        public GoogleServerFixture()
        {
            // The API root comes from the test config's GoogleApiRoot setting, which the writer
            // presumably also reads, so both reach the same server.
            m_objServer = new StandInServer(System.Configuration.ConfigurationManager.AppSettings["GoogleApiRoot"], new[] { ALICE, ADMIN, BOB }, Data);
            m_objServer.Start();
            Tokens = Path.Combine(Data, "tokens");
            foreach (string strUser in new[] { ALICE, ADMIN })
            {
                // The token folder takes the address's part before '@', so ALICE's tokens go under
                // tokens\alice.
                string strFolder = Path.Combine(Tokens, strUser.Substring(0, strUser.IndexOf('@')));
                Directory.CreateDirectory(strFolder);
                // The server keeps its tokens under the full address, and each file is copied
                // across under its own name.
                foreach (string strFile in Directory.GetFiles(Path.Combine(m_objServer.TokenFolder, strUser)))
                    File.Copy(strFile, Path.Combine(strFolder, Path.GetFileName(strFile)));
            }
            // The key file is written into the folder of the assembly that holds GmailEngine,
            // beside the writer DLL.
            string strKeyDir = Path.GetDirectoryName(typeof(GmailEngine).Assembly.Location);
            // Makes a self-signed certificate, valid one day, with an unencrypted RSA key, in the
            // data folder that serves as working directory.
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -subj /CN=writer -days 1 -keyout key.pem -out cert.pem", Data);
            // Packs that key and certificate into a PKCS#12 file, using SHA1 and 3DES for the key,
            // certificate and MAC protection.
            OpenSsl("pkcs12 -export -in cert.pem -inkey key.pem -passout pass:notasecret -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 -out \"" + Path.Combine(strKeyDir, "Prinovex_Google_Writer.p12") + "\"", Data);
        }

        private static void OpenSsl(string p_strArgs, string p_strFolder)
        {
            using (Process objSsl = Process.Start(new ProcessStartInfo("openssl", p_strArgs) { WorkingDirectory = p_strFolder, UseShellExecute = false, RedirectStandardError = true }))
            {
                // Standard error is read to its end before waiting, so a full redirected pipe
                // cannot stall openssl while the fixture waits for it to exit.
                objSsl.StandardError.ReadToEnd();
                objSsl.WaitForExit();
                // Any non-zero exit fails fixture construction, and with it every test in the
                // collection.
                Assert.Equal(0, objSsl.ExitCode);
            }
        }

        public GmailEngine SignedIn(string p_strUser, string p_strAdmin = null)
        {
            GmailEngine objEngine = new GmailEngine();
            // The admin stays null for a personal account. Sign-in must succeed, so a failing
            // validateUser fails the calling test here.
            Assert.True(objEngine.validateUser(new CreateMailboxWriterParams { UserId = p_strUser, AdminId = p_strAdmin, tokenPath = Tokens }));
            return objEngine;
        }

        /// <summary>
        /// The names of the user's labels that the server stored.
        /// </summary>
        public string[] LabelNames(string p_strUser)
        {
            string strFolder = Path.Combine(Data, p_strUser, "gmail", "labels");
            // Each label is one JSON file whose "name" field is read; file order from GetFiles is
            // not sorted, so tests only check membership or count.
            return Directory.Exists(strFolder) ? Directory.GetFiles(strFolder).Select(f => (string)JObject.Parse(File.ReadAllText(f))["name"]).ToArray() : new string[0];
        }

        /// <summary>
        /// The messages the server stored under one of the user's labels.
        /// </summary>
        public string[] Messages(string p_strUser, string p_strLabel)
        {
            // Messages sit as raw text files in a folder named after the label.
            string strFolder = Path.Combine(Data, p_strUser, "gmail", "mail", p_strLabel);
            return Directory.Exists(strFolder) ? Directory.GetFiles(strFolder).Select(File.ReadAllText).ToArray() : new string[0];
        }

        /// <summary>
        /// The items the server stored as JSON files in one folder of the user's data.
        /// </summary>
        public JObject[] StoredJson(string p_strUser, string p_strFolder)
        {
            string strFolder = Path.Combine(Data, p_strUser, p_strFolder);
            // DateParseHandling.None keeps date-like strings as the text the server wrote, instead
            // of turning them into DateTime values.
            return Directory.Exists(strFolder) ? Directory.GetFiles(strFolder, "*.json").Select(f => (JObject)JToken.ReadFrom(new JsonTextReader(new StringReader(File.ReadAllText(f))) { DateParseHandling = DateParseHandling.None })).ToArray() : new JObject[0];
        }

        public static Folder MailFolder(string p_strName)
        {
            // The path is the name under \Mail\, so a nested name such as Inbox\Personal keeps its
            // backslashes.
            return new Folder { m_folderPath = "\\Mail\\" + p_strName, m_strFolderName = p_strName, m_FolderType = FolderType.MAIL_FOLDER };
        }

        public void Dispose()
        {
            m_objServer.Dispose();
        }
    }

    /// <summary>
    /// The collection definition binds the name Google server to this fixture, so one instance
    /// serves every class in that collection.
    /// </summary>
    [CollectionDefinition("Google server")]
    public class GoogleServerCollection : ICollectionFixture<GoogleServerFixture>
    {
    }
}
