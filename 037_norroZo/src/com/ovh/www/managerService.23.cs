namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public event resellerDomainCreateASIACompletedEventHandler resellerDomainCreateASIACompleted;
        
        /// <remarks/>
        public event telephonyLineDetailsCompletedEventHandler telephonyLineDetailsCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookContactDelCompletedEventHandler telephonyPhonebookContactDelCompleted;
        
        /// <remarks/>
        public event ticketCreateCompletedEventHandler ticketCreateCompleted;
        
        /// <remarks/>
        public event notepadAddCompletedEventHandler notepadAddCompleted;
        
        /// <remarks/>
        public event subDomainAddCompletedEventHandler subDomainAddCompleted;
        
        /// <remarks/>
        public event dedicatedBackupGetDateCompletedEventHandler dedicatedBackupGetDateCompleted;
        
        /// <remarks/>
        public event dedicatedSecondaryDNSDelCompletedEventHandler dedicatedSecondaryDNSDelCompleted;
        
        /// <remarks/>
        public event domainLockCompletedEventHandler domainLockCompleted;
        
        /// <remarks/>
        public event telephonyRatesListCsvCompletedEventHandler telephonyRatesListCsvCompleted;
        
        /// <remarks/>
        public event emailFilterListCompletedEventHandler emailFilterListCompleted;
        
        /// <remarks/>
        public event zoneEntryAddCompletedEventHandler zoneEntryAddCompleted;
        
        /// <remarks/>
        public event telephonyConferenceGetInfosCompletedEventHandler telephonyConferenceGetInfosCompleted;
        
        /// <remarks/>
        public event dedicatedSecondaryDNSGetAllCompletedEventHandler dedicatedSecondaryDNSGetAllCompleted;
        
        /// <remarks/>
        public event infrastructureIpListGetCompletedEventHandler infrastructureIpListGetCompleted;
        
        /// <remarks/>
        public event mailingListInfoCompletedEventHandler mailingListInfoCompleted;
    }
}
