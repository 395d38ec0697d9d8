// Stand-in for the Google GData contacts client (Google.Contacts, Google.GData.Contacts,
// Google.GData.Client, Google.GData.Extensions), which the package registries here do not serve:
// only the members SysGappWriter uses. It sends each call over HTTP, with JSON bodies, to the
// contacts feeds under https://www.google.com/m8/feeds/, or under the appSettings GoogleApiRoot
// when that is set.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Google.GData.Client;
using Google.GData.Contacts;
using Google.GData.Extensions;
using Newtonsoft.Json;

namespace Google.GData.Client
{
    /// <summary>
    /// The library's OAuth2Parameters also carries the client id, secret, scope and redirect URI.
    /// Only the two tokens exist here.
    /// </summary>
    public class OAuth2Parameters
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }

    public class RequestSettings
    {
        public RequestSettings(string p_strApplication, string p_strAccessToken)
        {
            Application = p_strApplication;
            AccessToken = p_strAccessToken;
        }

        /// <summary>
        /// Only the access token is taken and the refresh token is ignored. So an expired token is
        /// never renewed, unlike the GData OAuth 2 request factory, which can renew it.
        /// </summary>
        public RequestSettings(string p_strApplication, OAuth2Parameters p_objParameters) : this(p_strApplication, p_objParameters.AccessToken)
        {
        }

        public string Application { get; private set; }
        public string AccessToken { get; private set; }
    }

    public class Entry
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    public class Feed<T>
    {
        [JsonProperty("entries")]
        public List<T> Entries { get; set; } = new List<T>();
    }
}

namespace Google.GData.Extensions
{
    public class Name
    {
        public string FullName { get; set; }
        public string NamePrefix { get; set; }
        public string NameSuffix { get; set; }
        public string GivenName { get; set; }
        public string AdditionalName { get; set; }
        public string FamilyName { get; set; }
    }

    public class Organization
    {
        public string Name { get; set; }
        public string Department { get; set; }
        public string Title { get; set; }
        public string Location { get; set; }
        public string JobDescription { get; set; }
        public string Label { get; set; }
    }

    public class PhoneNumber
    {
        public string Rel { get; set; }
        public string Value { get; set; }
    }

    public class StructuredPostalAddress
    {
        public bool Primary { get; set; }
        public string Rel { get; set; }
        public string Housename { get; set; }
        public string Street { get; set; }
        public string Pobox { get; set; }
        public string City { get; set; }
        public string Subregion { get; set; }
        public string Postcode { get; set; }
        public string Country { get; set; }
    }

    public class EMail
    {
        public bool Primary { get; set; }
        public string Rel { get; set; }
        public string Address { get; set; }
    }
}

namespace Google.GData.Contacts
{
    public static class ContactsQuery
    {
        public static string CreateContactsUri(string p_strUser)
        {
            return "https://www.google.com/m8/feeds/contacts/" + Uri.EscapeDataString(p_strUser) + "/full";
        }
    }

    public class Gender
    {
        public Gender(string p_strValue)
        {
            Value = p_strValue;
        }

        public string Value { get; private set; }
    }

    public class UserDefinedField
    {
        public UserDefinedField(string p_strValue, string p_strKey)
        {
            Value = p_strValue;
            Key = p_strKey;
        }

        public string Key { get; private set; }
        public string Value { get; private set; }
    }

    public class Hobby
    {
        public string Value { get; set; }
    }

    public class Language
    {
        public string Value { get; set; }
    }

    public class Birthday
    {
        public string When { get; set; }
    }

    public class GroupMembership
    {
        public string HRef { get; set; }
    }

    /// <summary>
    /// The contact's personal details; AddExtension adds one more element, such as its Gender.
    /// </summary>
    public class ContactEntry
    {
        public List<UserDefinedField> UserDefinedFields { get; set; } = new List<UserDefinedField>();
        public List<Hobby> Hobbies { get; set; } = new List<Hobby>();
        public string Language { get; set; }
        public string Birthday { get; set; }
        public List<object> Extensions { get; set; } = new List<object>();

        public void AddExtension(object p_objExtension)
        {
            Extensions.Add(p_objExtension);
        }
    }
}

namespace Google.Contacts
{
    public class Contact : Entry
    {
        public Name Name { get; set; }
        public string Content { get; set; }
        public string Summary { get; set; }
        public string Location { get; set; }
        public List<Organization> Organizations { get; set; } = new List<Organization>();
        public List<PhoneNumber> Phonenumbers { get; set; } = new List<PhoneNumber>();
        public List<StructuredPostalAddress> PostalAddresses { get; set; } = new List<StructuredPostalAddress>();
        public List<EMail> Emails { get; set; } = new List<EMail>();
        public List<GroupMembership> GroupMembership { get; set; } = new List<GroupMembership>();
        public ContactEntry ContactEntry { get; set; } = new ContactEntry();

        /// <summary>
        /// Where the contact's photo is put; the server names it.
        /// </summary>
        [JsonProperty("photoUri")]
        public string PhotoUri { get; set; }
    }

    public class Group : Entry
    {
        public string Title { get; set; }
    }

    public class ContactsRequest
    {
        private const string GOOGLE_ROOT = "https://www.google.com/";
        private static readonly HttpClient s_objClient = new HttpClient();
        private readonly RequestSettings m_objSettings;

        public ContactsRequest(RequestSettings p_objSettings)
        {
            m_objSettings = p_objSettings;
        }

        public Feed<Group> GetGroups()
        {
            // This makes a single request. The library's Feed<T> can page through further results,
            // but here Entries holds only what this one answer lists.
            return JsonConvert.DeserializeObject<Feed<Group>>(Send(HttpMethod.Get, GOOGLE_ROOT + "m8/feeds/groups/default/full", null));
        }

        /// <summary>
        /// The GData library exchanges Atom XML entries, but this stub posts and reads JSON. Each
        /// property uses Json.NET's default name unless it is marked.
        /// </summary>
        public T Insert<T>(Uri p_objFeedUri, T p_objEntry) where T : Entry
        {
            HttpContent objBody = new StringContent(JsonConvert.SerializeObject(p_objEntry), Encoding.UTF8, "application/json");
            return JsonConvert.DeserializeObject<T>(Send(HttpMethod.Post, p_objFeedUri.AbsoluteUri, objBody));
        }

        public void SetPhoto(Contact p_objContact, Stream p_objPhoto)
        {
            HttpContent objBody = new StreamContent(p_objPhoto);
            objBody.Headers.ContentType = new MediaTypeHeaderValue("image/*");
            Send(HttpMethod.Put, p_objContact.PhotoUri, objBody);
        }

        private string Send(HttpMethod p_objMethod, string p_strUri, HttpContent p_objBody)
        {
            string strRoot = ConfigurationManager.AppSettings["GoogleApiRoot"];
            if (!string.IsNullOrEmpty(strRoot))
                p_strUri = new Uri(new Uri(strRoot), new Uri(p_strUri).PathAndQuery).AbsoluteUri;
            HttpRequestMessage objRequest = new HttpRequestMessage(p_objMethod, p_strUri) { Content = p_objBody };
            objRequest.Headers.Authorization = new AuthenticationHeaderValue("Bearer", m_objSettings.AccessToken);
            HttpResponseMessage objResponse = s_objClient.SendAsync(objRequest).Result;
            objResponse.EnsureSuccessStatusCode();
            return objResponse.Content.ReadAsStringAsync().Result;
        }
    }
}
