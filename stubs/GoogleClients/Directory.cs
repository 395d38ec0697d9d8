// Stand-in for Google.Apis.Admin.Directory.directory_v1 (not served by the package registries
// here): users get, on Google.Apis' HTTP layer.
using Google.Apis.Services;
using Google.Apis.StandIn;
using Newtonsoft.Json;

namespace Google.Apis.Admin.Directory.directory_v1
{
    public class DirectoryService : StandInService
    {
        public DirectoryService(Initializer p_objInitializer) : base(p_objInitializer, "admin", "https://admin.googleapis.com/")
        {
            Users = new UsersResource(this);
        }

        public virtual UsersResource Users { get; private set; }
    }

    public class UsersResource
    {
        private readonly IClientService m_objService;

        public UsersResource(IClientService p_objService)
        {
            m_objService = p_objService;
        }

        /// <summary>
        /// The library's Get returns a GetRequest with options such as projection, while this
        /// request has none.
        /// </summary>
        public virtual StandInRequest<Data.User> Get(string p_strUserKey)
        {
            return new StandInRequest<Data.User>(m_objService, "get", "GET", "admin/directory/v1/users/" + StandInService.Segment(p_strUserKey));
        }
    }
}

namespace Google.Apis.Admin.Directory.directory_v1.Data
{
    public class User
    {
        [JsonProperty("id")]
        public virtual string Id { get; set; }

        [JsonProperty("primaryEmail")]
        public virtual string PrimaryEmail { get; set; }
    }
}
