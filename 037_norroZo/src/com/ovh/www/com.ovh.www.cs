/*
 * Declares public events on a partial SOAP client class derived from SoapHttpClientProtocol, each
 * event typed by its own delegate, so callers can subscribe handlers to it. Warning CS1591, which
 * reports missing XML documentation on public members, is turned off here and turned back on after
 * the namespace closes. Because the class is partial, these events merge with its other
 * declarations into a single type.
 */
#pragma warning disable 1591

namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// A field-like event stays null until a handler is added, so code that raises it must
        /// check for null first. Adding the same handler twice makes it run twice.
        /// </summary>
        public event telephonyDelClosureEventsCompletedEventHandler telephonyDelClosureEventsCompleted;
        
        public event telephonyFreefaxToVoicefaxCheckListCompletedEventHandler telephonyFreefaxToVoicefaxCheckListCompleted;
        
        public event telephonyVoicemailModifyPasswordCompletedEventHandler telephonyVoicemailModifyPasswordCompleted;
        
        public event telephonySpareCapabilitiesCompletedEventHandler telephonySpareCapabilitiesCompleted;
        
        public event dnsSoaModifyCompletedEventHandler dnsSoaModifyCompleted;
        
        public event telephonyPhonebookOnSmsDelCompletedEventHandler telephonyPhonebookOnSmsDelCompleted;
        
        public event telephonyPhonebookShareCompletedEventHandler telephonyPhonebookShareCompleted;
        
        public event telephonySmsSetUserQuotaCompletedEventHandler telephonySmsSetUserQuotaCompleted;
        
        public event cmsInstallCompletedEventHandler cmsInstallCompleted;
        
        public event dedicatedIpLoadBalancingAddCompletedEventHandler dedicatedIpLoadBalancingAddCompleted;
        
        public event supportGetAllVisibleCategoriesCompletedEventHandler supportGetAllVisibleCategoriesCompleted;
        
        public event telephonySmsHistoryCsvCompletedEventHandler telephonySmsHistoryCsvCompleted;
        
        public event telephonyAbbreviatedNumberOnGroupListCompletedEventHandler telephonyAbbreviatedNumberOnGroupListCompleted;
        
        public event dedicatedAvailableNotificationNicsGetCompletedEventHandler dedicatedAvailableNotificationNicsGetCompleted;
        
        public event telephonyLineLogsCompletedEventHandler telephonyLineLogsCompleted;
    }
}

#pragma warning restore 1591
