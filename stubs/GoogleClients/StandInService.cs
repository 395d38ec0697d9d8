// Stand-in base for the Google API clients in this folder (Gmail v1, Calendar v3, Drive v2,
// Admin Directory v1), which the package registries here do not serve. Each call goes through
// Google.Apis' own request and HTTP layer to Google's path for it.
using System;
using System.Collections.Generic;
using Google.Apis.Discovery;
using Google.Apis.Requests;
using Google.Apis.Services;

namespace Google.Apis.StandIn
{
    public abstract class StandInService : BaseClientService
    {
        private readonly string m_strName;
        private readonly string m_strBaseUri;

        protected StandInService(Initializer p_objInitializer, string p_strName, string p_strBaseUri) : base(p_objInitializer)
        {
            m_strName = p_strName;
            m_strBaseUri = p_strBaseUri;
        }

        public override string Name { get { return m_strName; } }
        public override string BaseUri { get { return m_strBaseUri; } }
        public override string BasePath { get { return ""; } }
        public override string BatchUri { get { return m_strBaseUri + "batch"; } }
        public override string BatchPath { get { return "batch"; } }
        public override IList<string> Features { get { return new string[0]; } }

        /// <summary>
        /// Escapes one segment of a REST path.
        /// </summary>
        public static string Segment(string p_strValue)
        {
            return Uri.EscapeDataString(p_strValue);
        }
    }

    /// <summary>
    /// One REST call: its method, HTTP verb, path below the service's root and JSON body.
    /// </summary>
    public class StandInRequest<TResponse> : ClientServiceRequest<TResponse>
    {
        private readonly string m_strMethodName;
        private readonly string m_strHttpMethod;
        private readonly string m_strRestPath;
        private readonly object m_objBody;

        public StandInRequest(IClientService p_objService, string p_strMethodName, string p_strHttpMethod, string p_strRestPath, object p_objBody = null)
            : base(p_objService)
        {
            m_strMethodName = p_strMethodName;
            m_strHttpMethod = p_strHttpMethod;
            m_strRestPath = p_strRestPath;
            m_objBody = p_objBody;
            InitParameters();
        }

        public override string MethodName { get { return m_strMethodName; } }
        public override string HttpMethod { get { return m_strHttpMethod; } }
        public override string RestPath { get { return m_strRestPath; } }

        protected override object GetBody()
        {
            return m_objBody;
        }
    }
}
