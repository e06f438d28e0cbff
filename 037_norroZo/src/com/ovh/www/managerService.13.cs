namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event dedicatedVirtualMacIpUsedGetListCompletedEventHandler dedicatedVirtualMacIpUsedGetListCompleted;
        
        /// <remarks/>
        public event telephonyLineSwitchOfferPossibilityCompletedEventHandler telephonyLineSwitchOfferPossibilityCompleted;
        
        /// <remarks/>
        public event telephonySmsSenderListCompletedEventHandler telephonySmsSenderListCompleted;
        
        /// <remarks/>
        public event resellerDomainRestoreCompletedEventHandler resellerDomainRestoreCompleted;
        
        /// <remarks/>
        public event ticketAnswerCompletedEventHandler ticketAnswerCompleted;
        
        /// <remarks/>
        public event sqlpriveCronSetCompletedEventHandler sqlpriveCronSetCompleted;
        
        /// <remarks/>
        public event telephonySipToAliasOfferCompletedEventHandler telephonySipToAliasOfferCompleted;
        
        /// <remarks/>
        public event telephonyFunctionKeyListCompletedEventHandler telephonyFunctionKeyListCompleted;
        
        /// <remarks/>
        public event dedicatedNetbootInfoCompletedEventHandler dedicatedNetbootInfoCompleted;
        
        /// <remarks/>
        public event telephonySmsGetCallBackCompletedEventHandler telephonySmsGetCallBackCompleted;
        
        /// <remarks/>
        public event telephonySviModifyCompletedEventHandler telephonySviModifyCompleted;
        
        /// <remarks/>
        public event telephonySmsplusServiceDeleteCompletedEventHandler telephonySmsplusServiceDeleteCompleted;
        
        /// <remarks/>
        public event domainOperationRelaunchCompletedEventHandler domainOperationRelaunchCompleted;
        
        /// <remarks/>
        public event telephonyLineSwitchOfferCompletedEventHandler telephonyLineSwitchOfferCompleted;
        
        /// <remarks/>
        public event telephonyTrunkExternalDisplayedNumberCheckCompletedEventHandler telephonyTrunkExternalDisplayedNumberCheckCompleted;
    }
}
