using System;
using System.Configuration;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Http;

namespace SysGappWriter
{
    /// <summary>
    /// Makes the HTTP clients of the Google services and credentials. With the appSettings
    /// GoogleApiRoot set, each request goes to that root with Google's own path; without it, to
    /// Google.
    /// </summary>
    public class GoogleApiRootHttpClientFactory : HttpClientFactory
    {
        protected override HttpMessageHandler CreateHandler(CreateHttpClientArgs args)
        {
            HttpMessageHandler objHandler = base.CreateHandler(args);
            string strRoot = ConfigurationManager.AppSettings["GoogleApiRoot"];
            return string.IsNullOrEmpty(strRoot) ? objHandler : new RootHandler(new Uri(strRoot), objHandler);
        }

        private class RootHandler : DelegatingHandler
        {
            private readonly Uri m_objRoot;

            public RootHandler(Uri p_objRoot, HttpMessageHandler p_objInner) : base(p_objInner)
            {
                m_objRoot = p_objRoot;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                request.RequestUri = new Uri(m_objRoot, request.RequestUri.PathAndQuery);
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
