// Stand-in for Google.Apis.Drive.v2 (not served by the package registries here): files get,
// on Google.Apis' HTTP layer.
using Google.Apis.Services;
using Google.Apis.StandIn;
using Newtonsoft.Json;

namespace Google.Apis.Drive.v2
{
    public class DriveService : StandInService
    {
        public DriveService(Initializer p_objInitializer) : base(p_objInitializer, "drive", "https://www.googleapis.com/drive/v2/")
        {
            Files = new FilesResource(this);
        }

        public virtual FilesResource Files { get; private set; }
    }

    public class FilesResource
    {
        private readonly IClientService m_objService;

        public FilesResource(IClientService p_objService)
        {
            m_objService = p_objService;
        }

        public virtual StandInRequest<Data.File> Get(string p_strFileId)
        {
            return new StandInRequest<Data.File>(m_objService, "get", "GET", "files/" + StandInService.Segment(p_strFileId));
        }
    }
}

namespace Google.Apis.Drive.v2.Data
{
    /// <summary>
    /// The library's v2 File has many more fields, such as parents and modifiedDate. Only these
    /// four are sent and read.
    /// </summary>
    public class File
    {
        [JsonProperty("id")]
        public virtual string Id { get; set; }

        [JsonProperty("title")]
        public virtual string Title { get; set; }

        [JsonProperty("mimeType")]
        public virtual string MimeType { get; set; }

        [JsonProperty("alternateLink")]
        public virtual string AlternateLink { get; set; }
    }
}
