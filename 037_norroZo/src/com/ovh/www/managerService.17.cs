namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event domainOperationInfoCompletedEventHandler domainOperationInfoCompleted;
        
        /// <remarks/>
        public event dedicatedGetAvailableNetworkFromCountryCompletedEventHandler dedicatedGetAvailableNetworkFromCountryCompleted;
        
        /// <remarks/>
        public event telephonyPortabilityOrderSpecialNumberCompletedEventHandler telephonyPortabilityOrderSpecialNumberCompleted;
        
        /// <remarks/>
        public event billingGetReferencesToExpiredCompletedEventHandler billingGetReferencesToExpiredCompleted;
        
        /// <remarks/>
        public event dedicatedFailoverAddCompletedEventHandler dedicatedFailoverAddCompleted;
        
        /// <remarks/>
        public event telephonySmsUserSetCallBackCompletedEventHandler telephonySmsUserSetCallBackCompleted;
        
        /// <remarks/>
        public event prepaidGetSummaryCompletedEventHandler prepaidGetSummaryCompleted;
        
        /// <remarks/>
        public event domainDnsUpdateCompletedEventHandler domainDnsUpdateCompleted;
        
        /// <remarks/>
        public event emailFilterRuleAddCompletedEventHandler emailFilterRuleAddCompleted;
        
        /// <remarks/>
        public event ripeUpdateInetnumCompletedEventHandler ripeUpdateInetnumCompleted;
        
        /// <remarks/>
        public event domainResellerDelCompletedEventHandler domainResellerDelCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupModifyCompletedEventHandler telephonyPhonebookOnGroupModifyCompleted;
        
        /// <remarks/>
        public event telephonyLineSwitchOldOfferPossibilityCompletedEventHandler telephonyLineSwitchOldOfferPossibilityCompleted;
        
        /// <remarks/>
        public event resellerDomainCreateITCompletedEventHandler resellerDomainCreateITCompleted;
        
        /// <remarks/>
        public event notepadGetCompletedEventHandler notepadGetCompleted;
    }
}
