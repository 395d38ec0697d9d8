/*
 * Checks how GmailEngine turns ContactItem objects into contacts stored on the shared fixture
 * server. Each test adds contacts through a contact-type Folder built from the item's FoldePath,
 * then reads the server's stored contacts and groups as JSON. Stored picks one contact by given
 * name and Groups lists groups by title, so tests can check both field mapping and group
 * membership. The cases are a fully filled contact with a photo, group reuse, the built-in "My
 * Contacts" folder, and an admin sign-in writing into another user's contacts.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SysGappWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace BackEnd.Tests
{
    [Collection("Google server")]
    public class GmailEngineContactTests
    {
        private readonly GoogleServerFixture m_objServer;

        public GmailEngineContactTests(GoogleServerFixture p_objServer)
        {
            m_objServer = p_objServer;
        }

        private static bool Add(GmailEngine p_objEngine, ContactItem p_objContact)
        {
            // CONTACT_FOLDER makes addItem treat the item as a contact, and the folder path
            // becomes the title of the group the contact joins.
            return p_objEngine.addItem(new Folder { m_folderPath = p_objContact.FoldePath, m_FolderType = FolderType.CONTACT_FOLDER }, new CreateParams { objGenericMsgItem = p_objContact });
        }

        private JObject Stored(string p_strUser, string p_strGivenName)
        {
            // Single throws if the given name is missing or repeated. The fixture's data is shared
            // across tests, so each test uses first names of its own.
            return m_objServer.StoredJson(p_strUser, "contacts").Single(c => (string)c["Name"]["GivenName"] == p_strGivenName);
        }

        private JObject[] Groups(string p_strUser, string p_strTitle)
        {
            // An array is returned so tests can assert a count, such as none for "My Contacts" and
            // exactly one for a reused group.
            return m_objServer.StoredJson(p_strUser, Path.Combine("contacts", "groups")).Where(g => (string)g["Title"] == p_strTitle).ToArray();
        }

        [Fact]
        public void Contact_CarriesWhatSaveContactsMaps_JoinsANewGroup_AndGetsItsPhoto()
        {
            ContactItem objItem = new ContactItem
            {
                FoldePath = "Vendors", Title = "Dr.", FirstName = "Mira", NickName = "M", LastName = "Shah", Suffix = "Jr.", FullName = "Dr. Mira Shah",
                CompanyName = "Shah Labs", Department = "R&D", JobTitle = "Chemist",
                BusinessTelephoneNumber = "100", MobileTelephoneNumber = "200", HomeFaxNumber = "300",
                HomeAddressCity = "Pune", BusinessAddressStreet = "1 Lab Road", OtherAddressCountry = "India",
                Email1Address = "mira@shah.example;m.shah@example.com", Email2Address = "work@shah.example", Email3Address = "third@example.com",
                CustomerID = "C-7", Hobby = "Chess", Language = "Marathi", Location = "Lab 2", Body = "Met in Pune.",
                Birthday = new DateTime(1975, 4, 3), Gender = 0
            };
            // The photo file gets a unique temp name, and AttachmentContactPhoto marks it to be
            // stored as the contact's photo.
            string strPhoto = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(strPhoto, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
            objItem.Attachments.Add(new Attachment { PathName = strPhoto, AttachmentContactPhoto = true });

            Assert.True(Add(m_objServer.SignedIn(GoogleServerFixture.ALICE), objItem));
            JObject objContact = Stored(GoogleServerFixture.ALICE, "Mira");
            // Expected mapping: FullName stays FullName, Title becomes NamePrefix, Suffix becomes
            // NameSuffix, NickName becomes AdditionalName and LastName becomes FamilyName.
            Assert.Equal(new[] { "Dr. Mira Shah", "Dr.", "Jr.", "M", "Shah" }, new[] { "FullName", "NamePrefix", "NameSuffix", "AdditionalName", "FamilyName" }.Select(k => (string)objContact["Name"][k]));
            Assert.Equal("Shah Labs|R&D|Chemist", string.Join("|", new[] { "Name", "Department", "Title" }.Select(k => (string)objContact["Organizations"][0][k])));
            // Rel values carry a '#' fragment, and Split('#')[1] keeps it. For example, the
            // business number is expected as "work:100".
            Assert.Equal(new[] { "work:100", "mobile:200", "home_fax:300" }, objContact["Phonenumbers"].Select(p => ((string)p["Rel"]).Split('#')[1] + ":" + p["Value"]));
            // Each address has only one part set here, so concatenating City, Street and Country
            // yields just that part.
            Assert.Equal(new[] { "home:Pune", "work:1 Lab Road", "other:India" }, objContact["PostalAddresses"].Select(a => ((string)a["Rel"]).Split('#')[1] + ":" + (a["City"].ToString() + a["Street"] + a["Country"])));
            // Email1Address holds two addresses split on ';', so four entries are expected, ahead
            // of Email2 and Email3 in order.
            Assert.Equal(new[] { "mira@shah.example", "m.shah@example.com", "work@shah.example", "third@example.com" }, objContact["Emails"].Select(e => (string)e["Address"]));
            JObject objEntry = (JObject)objContact["ContactEntry"];
            // CustomerID is expected to be the only user-defined field.
            Assert.Equal("CustomerID=C-7", string.Join(",", objEntry["UserDefinedFields"].Select(f => f["Key"] + "=" + f["Value"])));
            // Gender 0 is expected to become a single extension with the value "male".
            Assert.Equal("male", (string)Assert.Single(objEntry["Extensions"])["Value"]);
            Assert.Equal("Chess", (string)Assert.Single(objEntry["Hobbies"])["Value"]);
            // The birthday is expected as a date only, with no time part.
            Assert.Equal("Marathi|1975-04-03", objEntry["Language"] + "|" + objEntry["Birthday"]);
            Assert.Equal("Lab 2|Met in Pune.", objContact["Location"] + "|" + objContact["Content"]);

            JObject objGroup = Assert.Single(Groups(GoogleServerFixture.ALICE, "Vendors"));
            Assert.Equal((string)objGroup["id"], (string)Assert.Single(objContact["GroupMembership"])["HRef"]);
            // The last segment of the contact id names the photo file the fixture keeps under its
            // data directory.
            string strId = ((string)objContact["id"]).Split('/').Last();
            Assert.Equal(File.ReadAllBytes(strPhoto), File.ReadAllBytes(Path.Combine(m_objServer.Data, GoogleServerFixture.ALICE, "contacts", strId + ".photo")));
        }

        [Fact]
        public void Contacts_ReuseTheirGroup_AndMyContactsJoinsTheSystemGroup()
        {
            GmailEngine objEngine = m_objServer.SignedIn(GoogleServerFixture.ALICE);
            Assert.True(Add(objEngine, new ContactItem { FoldePath = "Family", FirstName = "Ravi" }));
            // A second contact in "Family" must reuse the group made for the first. Its RTFBody is
            // expected verbatim as Content.
            Assert.True(Add(objEngine, new ContactItem { FoldePath = "Family", FirstName = "Sita", RTFBody = "{\\rtf1 notes}" }));
            Assert.True(Add(objEngine, new ContactItem { FoldePath = "My Contacts", FirstName = "Lone" }));

            string strFamily = (string)Assert.Single(Groups(GoogleServerFixture.ALICE, "Family"))["id"];
            Assert.Equal(strFamily, (string)Stored(GoogleServerFixture.ALICE, "Ravi")["GroupMembership"][0]["HRef"]);
            // A contact added with no birthday is expected to store a null Birthday.
            Assert.Null((string)Stored(GoogleServerFixture.ALICE, "Ravi")["ContactEntry"]["Birthday"]);
            Assert.Equal(strFamily, (string)Stored(GoogleServerFixture.ALICE, "Sita")["GroupMembership"][0]["HRef"]);
            Assert.Equal("{\\rtf1 notes}", (string)Stored(GoogleServerFixture.ALICE, "Sita")["Content"]);
            // "My Contacts" is expected to point at an existing group whose href ends in
            // "/base/6", and no group with that title is created.
            Assert.EndsWith("/base/6", (string)Stored(GoogleServerFixture.ALICE, "Lone")["GroupMembership"][0]["HRef"]);
            Assert.Empty(Groups(GoogleServerFixture.ALICE, "My Contacts"));
        }

        [Fact]
        public void DomainUserContact_ArrivesInTheirContacts()
        {
            // Signed in with a second account, the engine is expected to store the contact and its
            // group under BOB's data.
            GmailEngine objEngine = m_objServer.SignedIn(GoogleServerFixture.BOB, GoogleServerFixture.ADMIN);
            Assert.True(Add(objEngine, new ContactItem { FoldePath = "Partners", FirstName = "Omar", Email1Address = "omar@example.com" }));
            Assert.Equal("omar@example.com", (string)Stored(GoogleServerFixture.BOB, "Omar")["Emails"][0]["Address"]);
            Assert.Single(Groups(GoogleServerFixture.BOB, "Partners"));
        }
    }
}
