// Stand-in for Google.Apis.Calendar.v3 (not served by the package registries here): calendars
// insert/get and events insert, on Google.Apis' HTTP layer.
using System;
using System.Collections.Generic;
using Google.Apis.Calendar.v3.Data;
using Google.Apis.Services;
using Google.Apis.StandIn;
using Google.Apis.Util;
using Newtonsoft.Json;

namespace Google.Apis.Calendar.v3
{
    public class CalendarService : StandInService
    {
        public CalendarService(Initializer p_objInitializer) : base(p_objInitializer, "calendar", "https://www.googleapis.com/calendar/v3/")
        {
            Calendars = new CalendarsResource(this);
            Events = new EventsResource(this);
        }

        public virtual CalendarsResource Calendars { get; private set; }
        public virtual EventsResource Events { get; private set; }
    }

    public class CalendarsResource
    {
        private readonly IClientService m_objService;

        public CalendarsResource(IClientService p_objService)
        {
            m_objService = p_objService;
        }

        /// <summary>
        /// In Google.Apis.Calendar.v3, Insert and Get return their own InsertRequest and GetRequest
        /// classes. Here both give a plain StandInRequest&lt;Calendar&gt;, which has no
        /// request-specific parameters.
        /// </summary>
        public virtual StandInRequest<Data.Calendar> Insert(Data.Calendar p_objBody)
        {
            return new StandInRequest<Data.Calendar>(m_objService, "insert", "POST", "calendars", p_objBody);
        }

        public virtual StandInRequest<Data.Calendar> Get(string p_strCalendarId)
        {
            return new StandInRequest<Data.Calendar>(m_objService, "get", "GET", "calendars/" + StandInService.Segment(p_strCalendarId));
        }
    }

    public class EventsResource
    {
        private readonly IClientService m_objService;

        public EventsResource(IClientService p_objService)
        {
            m_objService = p_objService;
        }

        public virtual InsertRequest Insert(Event p_objBody, string p_strCalendarId)
        {
            return new InsertRequest(m_objService, p_objBody, p_strCalendarId);
        }

        public class InsertRequest : StandInRequest<Event>
        {
            public InsertRequest(IClientService p_objService, Event p_objBody, string p_strCalendarId)
                : base(p_objService, "insert", "POST", "calendars/" + StandInService.Segment(p_strCalendarId) + "/events", p_objBody)
            {
            }

            /// <summary>
            /// The library's events InsertRequest offers more query parameters, such as sendUpdates
            /// and conferenceDataVersion. Only supportsAttachments is kept here.
            /// </summary>
            [RequestParameter("supportsAttachments", RequestParameterType.Query)]
            public virtual bool? SupportsAttachments { get; set; }

            protected override void InitParameters()
            {
                base.InitParameters();
                RequestParameters.Add("supportsAttachments", new Discovery.Parameter { Name = "supportsAttachments", IsRequired = false, ParameterType = "query" });
            }
        }
    }
}

namespace Google.Apis.Calendar.v3.Data
{
    public class Calendar
    {
        [JsonProperty("id")]
        public virtual string Id { get; set; }

        [JsonProperty("summary")]
        public virtual string Summary { get; set; }

        [JsonProperty("timeZone")]
        public virtual string TimeZone { get; set; }
    }

    /// <summary>
    /// Only these event fields are carried. The library's Event also has reminders, status,
    /// visibility and more, and none of those are sent or read back.
    /// </summary>
    public class Event
    {
        [JsonProperty("id")]
        public virtual string Id { get; set; }

        [JsonProperty("summary")]
        public virtual string Summary { get; set; }

        [JsonProperty("description")]
        public virtual string Description { get; set; }

        [JsonProperty("location")]
        public virtual string Location { get; set; }

        [JsonProperty("colorId")]
        public virtual string ColorId { get; set; }

        [JsonProperty("start")]
        public virtual EventDateTime Start { get; set; }

        [JsonProperty("end")]
        public virtual EventDateTime End { get; set; }

        [JsonProperty("attendees")]
        public virtual IList<EventAttendee> Attendees { get; set; }

        [JsonProperty("organizer")]
        public virtual OrganizerData Organizer { get; set; }

        [JsonProperty("recurrence")]
        public virtual IList<string> Recurrence { get; set; }

        [JsonProperty("attachments")]
        public virtual IList<EventAttachment> Attachments { get; set; }

        public class OrganizerData
        {
            [JsonProperty("email")]
            public virtual string Email { get; set; }
        }
    }

    public class EventDateTime
    {
        /// <summary>
        /// Local time of the event in TimeZone, sent without an offset.
        /// </summary>
        [JsonProperty("dateTime")]
        public virtual string DateTimeRaw { get; set; }

        [JsonIgnore]
        public virtual DateTime? DateTime
        {
            get { return DateTimeRaw == null ? (DateTime?)null : System.DateTime.Parse(DateTimeRaw, System.Globalization.CultureInfo.InvariantCulture); }
            set { DateTimeRaw = value == null ? null : value.Value.ToString("yyyy-MM-dd'T'HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture); }
        }

        [JsonProperty("timeZone")]
        public virtual string TimeZone { get; set; }
    }

    public class EventAttendee
    {
        [JsonProperty("email")]
        public virtual string Email { get; set; }
    }

    public class EventAttachment
    {
        [JsonProperty("title")]
        public virtual string Title { get; set; }

        [JsonProperty("mimeType")]
        public virtual string MimeType { get; set; }

        [JsonProperty("fileUrl")]
        public virtual string FileUrl { get; set; }
    }
}
