// Stand-in for Google.Apis.Gmail.v1 (not served by the package registries here): labels
// list/create/get and message insert, on Google.Apis' HTTP layer.
using System.Collections.Generic;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Services;
using Google.Apis.StandIn;
using Google.Apis.Util;
using Newtonsoft.Json;

namespace Google.Apis.Gmail.v1
{
    public class GmailService : StandInService
    {
        public GmailService(Initializer p_objInitializer) : base(p_objInitializer, "gmail", "https://gmail.googleapis.com/")
        {
            Users = new UsersResource(this);
        }

        public virtual UsersResource Users { get; private set; }
    }

    /// <summary>
    /// Only the labels and messages resources exist here. The library's UsersResource also has
    /// drafts, threads, history and settings, and a GetProfile call.
    /// </summary>
    public class UsersResource
    {
        public UsersResource(IClientService p_objService)
        {
            Labels = new LabelsResource(p_objService);
            Messages = new MessagesResource(p_objService);
        }

        public virtual LabelsResource Labels { get; private set; }
        public virtual MessagesResource Messages { get; private set; }

        private static string UserPath(string p_strUserId)
        {
            return "gmail/v1/users/" + StandInService.Segment(p_strUserId);
        }

        public class LabelsResource
        {
            private readonly IClientService m_objService;

            public LabelsResource(IClientService p_objService)
            {
                m_objService = p_objService;
            }

            public virtual StandInRequest<ListLabelsResponse> List(string p_strUserId)
            {
                return new StandInRequest<ListLabelsResponse>(m_objService, "list", "GET", UserPath(p_strUserId) + "/labels");
            }

            public virtual StandInRequest<Label> Create(Label p_objBody, string p_strUserId)
            {
                return new StandInRequest<Label>(m_objService, "create", "POST", UserPath(p_strUserId) + "/labels", p_objBody);
            }

            public virtual StandInRequest<Label> Get(string p_strUserId, string p_strId)
            {
                return new StandInRequest<Label>(m_objService, "get", "GET", UserPath(p_strUserId) + "/labels/" + StandInService.Segment(p_strId));
            }
        }

        public class MessagesResource
        {
            private readonly IClientService m_objService;

            public MessagesResource(IClientService p_objService)
            {
                m_objService = p_objService;
            }

            public virtual InsertRequest Insert(Message p_objBody, string p_strUserId)
            {
                return new InsertRequest(m_objService, p_objBody, p_strUserId);
            }

            public class InsertRequest : StandInRequest<Message>
            {
                public InsertRequest(IClientService p_objService, Message p_objBody, string p_strUserId)
                    : base(p_objService, "insert", "POST", UserPath(p_strUserId) + "/messages", p_objBody)
                {
                }

                public enum InternalDateSourceEnum
                {
                    [StringValue("receivedTime")]
                    ReceivedTime,
                    [StringValue("dateHeader")]
                    DateHeader
                }

                /// <summary>
                /// The library's insert request also has a deleted flag, which is missing here.
                /// Only internalDateSource can be set.
                /// </summary>
                [RequestParameter("internalDateSource", RequestParameterType.Query)]
                public virtual InternalDateSourceEnum? InternalDateSource { get; set; }

                protected override void InitParameters()
                {
                    base.InitParameters();
                    RequestParameters.Add("internalDateSource", new Discovery.Parameter { Name = "internalDateSource", IsRequired = false, ParameterType = "query" });
                }
            }
        }
    }
}

namespace Google.Apis.Gmail.v1.Data
{
    public class Label
    {
        [JsonProperty("id")]
        public virtual string Id { get; set; }

        [JsonProperty("name")]
        public virtual string Name { get; set; }
    }

    public class ListLabelsResponse
    {
        [JsonProperty("labels")]
        public virtual IList<Label> Labels { get; set; }
    }

    /// <summary>
    /// The library's Message also has threadId, snippet, payload and internalDate. Only these three
    /// fields are sent and read.
    /// </summary>
    public class Message
    {
        [JsonProperty("id")]
        public virtual string Id { get; set; }

        [JsonProperty("labelIds")]
        public virtual IList<string> LabelIds { get; set; }

        [JsonProperty("raw")]
        public virtual string Raw { get; set; }
    }
}
