namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event telephonySmsplusServiceAddCompletedEventHandler telephonySmsplusServiceAddCompleted;
        
        /// <remarks/>
        public event multiDomainDelCompletedEventHandler multiDomainDelCompleted;
        
        /// <remarks/>
        public event telephonySpareCreateRMACompletedEventHandler telephonySpareCreateRMACompleted;
        
        /// <remarks/>
        public event telephonySmsplusServiceEditCompletedEventHandler telephonySmsplusServiceEditCompleted;
        
        /// <remarks/>
        public event dedicatedMailinglistSubscribeCompletedEventHandler dedicatedMailinglistSubscribeCompleted;
        
        /// <remarks/>
        public event serviceGroupInfoCompletedEventHandler serviceGroupInfoCompleted;
        
        /// <remarks/>
        public event automatedMailFlushCompletedEventHandler automatedMailFlushCompleted;
        
        /// <remarks/>
        public event managedServicesNameUpdateCompletedEventHandler managedServicesNameUpdateCompleted;
        
        /// <remarks/>
        public event popGetQuotaCompletedEventHandler popGetQuotaCompleted;
        
        /// <remarks/>
        public event telephonyHuntingGenericScreenOptionsModifyCompletedEventHandler telephonyHuntingGenericScreenOptionsModifyCompleted;
        
        /// <remarks/>
        public event ripeCreateOrganisationCompletedEventHandler ripeCreateOrganisationCompleted;
        
        /// <remarks/>
        public event telephonyPlugAndPhoneInfoCompletedEventHandler telephonyPlugAndPhoneInfoCompleted;
        
        /// <remarks/>
        public event telephonyFaxCampaignDeleteCompletedEventHandler telephonyFaxCampaignDeleteCompleted;
        
        /// <remarks/>
        public event telephonyReversmentsRefundFromBillingAccountCompletedEventHandler telephonyReversmentsRefundFromBillingAccountCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailMessageDeleteCompletedEventHandler telephonyVoicemailMessageDeleteCompleted;
    }
}
