#if !NO_ERGOSTATION
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using NetworkLayer.Utilitaires;
using IOLicence;
using Newtonsoft.Json;
using TemplateObjet;
using TemplateObjet.API;
using TemplateObjet.ParamsControl;
using logger;
using System.Net.Sockets;

namespace RepClient
{
    public class MetricsManager
    {
        public class MetricMsg
        {
            public MetricData[] measures = new MetricData[0];
        }

        public class MetricResponse
        {
            public string endpointGUID = "";
            public int waitBeforeAnotherCollect = 60;
        }

        public class MetricData
        {
            public string code;
            public string value;
        }

        public static MetricsManager App = new MetricsManager(10);


        public delegate IParamsValues GetParamsEventHandler(MetricsManager manager);
        public event NewMetricsGuidEventHandler NewMetricsGuid;
        public event GetParamsEventHandler GetParams;
        private const string DCC_URL = "https://dcc.example/";

        public delegate void NewMetricsGuidEventHandler(MetricsManager manager, string guid);
        protected int _RetentionTime;

        protected Queue<MetricData> _Metrics = new Queue<MetricData>();
        private MemoryStream _MetricsToSend;
        private string _URL = "core/api/Logs.Metrics";
        protected string _EndPointGUID = "";
        private HttpClient _HttpClient;
        private bool hasProblems;

        public MetricsManager(int retentionTime = 60)
        {
            SetRetentionTime(retentionTime);

            TemplateObjet.ExecutionPlan.Delay(_RetentionTime, () => { HandleMetrics(); });
        }

        public void SetRetentionTime(int retentionTime = 0)
        {
            if (retentionTime > 0)
            {
                _RetentionTime = retentionTime * 1000;
            }
        }

        public void SetHTTPClient(HttpClient httpClient = null)
        {
            _HttpClient = httpClient;
        }

        public void SetAuth(string endpoint_guid, IOLicence.IOLicence licence)
        {
            if (licence == null)
            {
                _HttpClient = null;
                _EndPointGUID = "";
                return;
            }
            string encoded_token = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}\"type\": \"service\", \"product\": \"polaris\", \"service\": \"{1}\", \"passwd\": \"{2}\"{3}", "{", FormatString.Escape(licence.LicenceID, false, true, false, false), FormatString.Escape(licence.Passphrase, false, true, false, false), "}")));
            _EndPointGUID = FormatString.Escape(endpoint_guid, false, true, false, false);
            //Pas de WebAPI. On va utiliser directement le HttpClient
            var httpClient = new HttpClient();
            httpClient.AllowAutoRedirect = true;
            httpClient.BaseAddress = DCC_URL;
            httpClient.SetBearer(encoded_token);
            _URL = "api/metrics";
            _HttpClient = httpClient;
        }

        private void HandleMetrics()
        {
            int sleepingTime = _RetentionTime;
            try
            {
                if (_HttpClient == null)
                {
                    return;
                }
                if (_MetricsToSend == null && _Metrics.Count > 0)
                {
                    //Construction d'un identifiant de session pour cet envoi
                    string md5 = Sha1Hash.HexaHash(Encoding.UTF8.GetBytes(string.Format("{0}_{1}_{2}", Process.GetCurrentProcess().Id, Environment.MachineName, DateTime.Now.Ticks)));
                    _MetricsToSend = new MemoryStream();
                    using (StreamWriter os = new StreamWriter(new NonClosingStream(_MetricsToSend)))
                    {
                        os.Write("{");
                        os.Write("\"endpoint_guid\": \"");
                        os.Write(_EndPointGUID);
                        os.Write("\", \"endpoint_name\": \"");
                        os.Write(System.Environment.MachineName);
                        os.Write("\", \"token\": \"");
                        os.Write(md5);
                        os.Write("\", \"measures\": [");
                        int nb = 0;
                        lock (_Metrics)
                        {
                            while (_Metrics.Count > 0)
                            {
                                MetricData data = _Metrics.Dequeue();
                                if (nb++ > 0)
                                {
                                    os.Write(", ");
                                }
                                os.Write("{");
                                os.Write("\"code\": \"");
                                os.Write(FormatString.Escape(data.code, false, true, false, false));
                                os.Write("\", \"value\": \"");
                                os.Write(FormatString.Escape(data.value, false, true, false, false));
                                os.Write("\"}");
                            }
                        }
                        os.Write("]");
                        os.Write("}");
                        os.Flush();
                    }
                }
                if (_MetricsToSend != null)
                {
                    _MetricsToSend.Seek(0, System.IO.SeekOrigin.Begin);
                    var result = _HttpClient.Upload(null, _HttpClient.BaseAddress + _URL, _MetricsToSend, -1, true, "application/json");
                    sleepingTime = 60000; //60 secondes entre deux essais (valeur par défaut, cela peut changer)
                    if (result != "")
                    {
                        MetricResponse dccResponse = JsonConvert.DeserializeObject<MetricResponse>(result);
                        if (dccResponse != null)
                        {
                            if (dccResponse.endpointGUID != _EndPointGUID)
                            {
                                _EndPointGUID = dccResponse.endpointGUID;
                                sleepingTime = dccResponse.waitBeforeAnotherCollect * 1000;
                                if (NewMetricsGuid != null)
                                    NewMetricsGuid(this, dccResponse.endpointGUID);
                            }
                        }
                    }
                    _MetricsToSend = null;
                    hasProblems = false;
                }
            }
            catch (Exception e)
            {
                if (!hasProblems)
                    ULog.AppLog.Warning(e, "problème dans l'envoi des métriques");
                hasProblems = true;
            }
            finally
            {
                TemplateObjet.ExecutionPlan.Delay(sleepingTime, () => { HandleMetrics(); });
            }
        }

        public void AddMandatory(string code, object value)
        {
            if (code == null) return;
            if (value == null) return;
            MetricData m = new MetricData();
            m.code = code;
            m.value = value.ToString();
            lock (_Metrics)
            {
                _Metrics.Enqueue(m);
            }
        }

        public void AddStats(string code, object value)
        {
            if (code == null) return;
            if (value == null) return;
            if (GetParams != null)
            {
                IParamsValues param = GetParams(this);
                if (param != null && param.GetBool("ParamsAllowUsingMetrics"))
                {
                    MetricData m = new MetricData();
                    m.code = code;
                    m.value = value.ToString();
                    lock (_Metrics)
                    {
                        _Metrics.Enqueue(m);
                    }
                }
            }
        }
    }

}
#endif
