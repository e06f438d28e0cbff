namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event emailSetMasterNicCompletedEventHandler emailSetMasterNicCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlDatabaseListCompletedEventHandler sqlpriveMysqlDatabaseListCompleted;
        
        /// <remarks/>
        public event automatedMailReturnSetCompletedEventHandler automatedMailReturnSetCompleted;
        
        /// <remarks/>
        public event databaseRecreateCompletedEventHandler databaseRecreateCompleted;
        
        /// <remarks/>
        public event popModifyPasswordCompletedEventHandler popModifyPasswordCompleted;
        
        /// <remarks/>
        public event responderEmailAddCompletedEventHandler responderEmailAddCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlProcessListCompletedEventHandler sqlpriveMysqlProcessListCompleted;
        
        /// <remarks/>
        public event telephonySmsGetUserQuotaCompletedEventHandler telephonySmsGetUserQuotaCompleted;
        
        /// <remarks/>
        public event dedicatedGetRandomAvailableIpFromCountryCompletedEventHandler dedicatedGetRandomAvailableIpFromCountryCompleted;
        
        /// <remarks/>
        public event telephonySmsSenderDeleteCompletedEventHandler telephonySmsSenderDeleteCompleted;
        
        /// <remarks/>
        public event telephonyToneStatusCompletedEventHandler telephonyToneStatusCompleted;
        
        /// <remarks/>
        public event telephonyDdiInfoCompletedEventHandler telephonyDdiInfoCompleted;
        
        /// <remarks/>
        public event dedicatedInstallBasicProgressCompletedEventHandler dedicatedInstallBasicProgressCompleted;
        
        /// <remarks/>
        public event dedicatedAddServiceMonitoringAlertEmailCompletedEventHandler dedicatedAddServiceMonitoringAlertEmailCompleted;
        
        /// <remarks/>
        public event telephonyHuntingGroupListCompletedEventHandler telephonyHuntingGroupListCompleted;
    }
}
