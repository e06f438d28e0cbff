#if !NO_ERGOSTATION
using System;
using System.Linq;
using System.Text;
using System.Net;
using NetworkLayer;
using TemplateObjet;
using TemplateObjet.API;
using TemplateObjet.Traitement;
using TemplateObjet.Cryptography;
using TemplateObjet.ParamsControl;
using logger;
using System.Net.Http;
using Newtonsoft.Json;
using NetworkLayer.Utilitaires;
using System.IO;
using RepCommon.api;

namespace RepClient
{
    public class WebAPIv2 : System.Net.Http.HttpClient
    {

        private string _WebServiceURI;
        private int _ServicePort;
        private string _SessionID;

        // http://127.0.0.1:50006
        public string WebServiceURI { get { return _WebServiceURI; } }
        public string SessionID { get { return _SessionID; } }

        public WebAPIv2(string host, int port, string sessionID = null) : base(GetHttpClientHandler())
        {
            if (host == null) // CassiniServer
                return;

            _WebServiceURI = "http://";
            var hostOk = host;
            if (System.Net.IPAddress.TryParse(hostOk, out System.Net.IPAddress ip) && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                hostOk = "[" + hostOk + "]";
            }
            _WebServiceURI = "http://" + hostOk + ":" + port;
            _ServicePort = port;

            BaseAddress = new Uri(_WebServiceURI);

            UpdateSessionId(sessionID);
        }


        private static HttpClientHandler GetHttpClientHandler()
        {

            return new HttpClientHandler() { AllowAutoRedirect = true, UseCookies = true };
        }

        public void Init()
        {
            // HTTPS
            if (!_WebServiceURI.StartsWith("https://"))
            {
                var req = GetAsync("/core/api/ACL.SSL?onlyIfUnsecure=true").Result;
                var location = req.Headers.Location ?? req.RequestMessage.RequestUri;
                if (location != null)
                {
                    // Recupération de la nouvelle adresse
                    _WebServiceURI = location.Scheme + "://" + location.Host + ":" + location.Port;
                    _ServicePort = location.Port;
                }
            }

            if (_SessionID != null)
            {
                // Cette requête n'attend pas de résultat donc elle est synchrone
                // informe le service que la session en cours sera bientôt utilisée
                var req = GetAsync(_WebServiceURI + string.Format("/core/api/ACL.WhoAmI?sessionId={0}", WebUtility.UrlEncode(_SessionID))).Result;
            }
        }

        public void UpdateSessionId(string newSessionId)
        {
            _SessionID = newSessionId;
            Init(); // Met à jour la zone d'écoute et marque la session id comme en cours d'utilisation

        }

        public class WebAPIResponse
        {
            HttpResponseMessage _HttpResponse;
            public HttpResponseMessage HttpResponse
            {
                get { return _HttpResponse; }
            }

            public TypeObject ToJson<TypeObject>()
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.DateFormatHandling = DateFormatHandling.IsoDateFormat;
                serializer.DefaultValueHandling = DefaultValueHandling.Include;
                var stream = _HttpResponse.Content.ReadAsStreamAsync().Result;
                var rdr = new StreamReader(stream);
                var textRdr = new JsonTextReader(rdr);
                var obj = serializer.Deserialize<TypeObject>(textRdr);
                return obj;
            }

            internal WebAPIResponse(HttpResponseMessage httpResponse)
            {
                _HttpResponse = httpResponse;
            }
        }


        public async System.Threading.Tasks.Task<WebAPIResponse> GetWebApiAsync(ProgressTraitment tt, string apiName, params string[] args)
        {

            StringBuilder fullUri = new StringBuilder();

            if (!apiName.StartsWith("/")) // Si on commence par "/", on a décidé de donner vraiment l'api
            {
                fullUri.Append("/core/api/");
            }
            fullUri.Append(apiName);
            if (args != null && args.Length > 0)
            {
                if (!apiName.Contains("?"))
                    fullUri.Append("?");
                WebAPI.AppendURIWithArgs(fullUri, args);
            }

            var httpResult = await GetAsync(_WebServiceURI + fullUri.ToString());

            return new WebAPIResponse(httpResult);
        }

        public async System.Threading.Tasks.Task<TypeResponse> GetWebApiAsync<TypeResponse>(ProgressTraitment tt, string apiName, params string[] args)
        {
            var req = await GetWebApiAsync(tt, apiName + (apiName.Contains("?") ? "&" : "?") + "output=json", args);
            return req.ToJson<TypeResponse>();
        }
    }
}
#endif
