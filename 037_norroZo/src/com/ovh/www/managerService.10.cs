/*
 * Declares public events on a partial SOAP-over-HTTP client class (it derives from
 * SoapHttpClientProtocol), one per remote operation name, each typed by its own completion
 * delegate. No code here raises these events or holds any other state.
 */
namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Field-like event: its backing delegate stays null until a handler is attached, so code
        /// raising it must check for null first or it will throw.
        /// </summary>
        public event telephonyLineLogsNotificationOptionsCompletedEventHandler telephonyLineLogsNotificationOptionsCompleted;
        
        public event telephonyLineGetIpRestrictionCompletedEventHandler telephonyLineGetIpRestrictionCompleted;
        
        public event dedicatedInstallationTemplateListCompletedEventHandler dedicatedInstallationTemplateListCompleted;
        
        public event telephonyGetTimeZoneNumberCompletedEventHandler telephonyGetTimeZoneNumberCompleted;
        
        public event dedicatedBackupGetCalendarCompletedEventHandler dedicatedBackupGetCalendarCompleted;
        
        public event telephonyFMHuntingModificationMembersCompletedEventHandler telephonyFMHuntingModificationMembersCompleted;
        
        public event telephonyPhonebookAddCompletedEventHandler telephonyPhonebookAddCompleted;
        
        public event telephonyRestrictionModifyCompletedEventHandler telephonyRestrictionModifyCompleted;
        
        public event telephonyRatesListCompletedEventHandler telephonyRatesListCompleted;
        
        /// <summary>
        /// Handlers are combined in the order they are attached and run in that order; detaching a
        /// handler that was never attached leaves the list unchanged.
        /// </summary>
        public event crontabDelCompletedEventHandler crontabDelCompleted;
        
        public event telephonyHuntingGenericScreenOptionsCompletedEventHandler telephonyHuntingGenericScreenOptionsCompleted;
        
        public event telephonyBillingAccountAddCompletedEventHandler telephonyBillingAccountAddCompleted;
        
        public event managedServicesIpAccessChangeCompletedEventHandler managedServicesIpAccessChangeCompleted;
        
        public event accountHistoryCompletedEventHandler accountHistoryCompleted;
        
        /// <summary>
        /// Being public, this event lets any caller attach or detach handlers, but only code inside
        /// the class can raise it.
        /// </summary>
        public event dedicatedIpLoadBalancingServerDelCompletedEventHandler dedicatedIpLoadBalancingServerDelCompleted;
    }
}
