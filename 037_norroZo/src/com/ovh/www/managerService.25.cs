/*
 * Declares one completion event for each of many remote operations on a client that derives from
 * SoapHttpClientProtocol and so talks SOAP over HTTP. The operations span mail locking,
 * dedicated-server installs and RIPE records, monitoring, email, NIC contact, telephony and
 * ordering. Each event has its own delegate type, so a handler subscribes only to the operation it
 * cares about. Nothing here raises the events; the file holds only declarations.
 */
namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Field-like event: with no subscribers its delegate is null, so any code raising it must
        /// check for null first.
        /// </summary>
        public event automatedMailLockCompletedEventHandler automatedMailLockCompleted;
        
        public event dedicatedRipeDeleteOrganisationCompletedEventHandler dedicatedRipeDeleteOrganisationCompleted;
        
        public event dedicatedFailoverRipeGetIpCompletedEventHandler dedicatedFailoverRipeGetIpCompleted;
        
        public event responderEmailModifyCompletedEventHandler responderEmailModifyCompleted;
        
        public event dedicatedInstallBasicCompletedEventHandler dedicatedInstallBasicCompleted;
        
        public event emailGetDomainMxFilteringCompletedEventHandler emailGetDomainMxFilteringCompleted;
        
        public event managedServicesPartitionCreateCompletedEventHandler managedServicesPartitionCreateCompleted;
        
        public event telephonyLineGetSipDomainCompletedEventHandler telephonyLineGetSipDomainCompleted;
        
        public event nicModifyEmailCompletedEventHandler nicModifyEmailCompleted;
        
        public event telephonyToneDeleteCompletedEventHandler telephonyToneDeleteCompleted;
        
        public event telephonyLineSetMgcpIpRestrictionCompletedEventHandler telephonyLineSetMgcpIpRestrictionCompleted;
        
        public event dedicatedInstallResetCompletedEventHandler dedicatedInstallResetCompleted;
        
        public event dedicatedMonitoringServiceAddNotificationCompletedEventHandler dedicatedMonitoringServiceAddNotificationCompleted;
        
        public event orderDedicatedFailoverRipeCompletedEventHandler orderDedicatedFailoverRipeCompleted;
        
        /// <summary>
        /// Subscribing adds to a multicast list, so adding the same handler twice makes it run
        /// twice per raise, and removing it once leaves one copy.
        /// </summary>
        public event telephonyPhonebookOnGroupContactModifyCompletedEventHandler telephonyPhonebookOnGroupContactModifyCompleted;
    }
}
