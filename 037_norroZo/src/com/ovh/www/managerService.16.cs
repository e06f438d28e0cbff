namespace norroZo.com.ovh.www {
    /// <remarks/>
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public event telephonyPhonebookOnSmsContactDelCompletedEventHandler telephonyPhonebookOnSmsContactDelCompleted;

        /// <remarks/>
        public event telephonyReversmentsRefundIsPendingCompletedEventHandler telephonyReversmentsRefundIsPendingCompleted;

        /// <remarks/>
        public event serviceModifyContactCompletedEventHandler serviceModifyContactCompleted;

        /// <remarks/>
        public event telephonyScreenListInfoModifyCompletedEventHandler telephonyScreenListInfoModifyCompleted;

        /// <remarks/>
        public event domainDnsListCompletedEventHandler domainDnsListCompleted;

        /// <remarks/>
        public event dedicatedFailoverListCompletedEventHandler dedicatedFailoverListCompleted;

        /// <remarks/>
        public event emailDomainMxListCompletedEventHandler emailDomainMxListCompleted;

        /// <remarks/>
        public event managedServicesHostMasterIpGetCompletedEventHandler managedServicesHostMasterIpGetCompleted;

        /// <remarks/>
        public event dedicatedSecondaryDNSInfoCompletedEventHandler dedicatedSecondaryDNSInfoCompleted;

        /// <remarks/>
        public event telephonySmsplusServiceReversableTicketsListCompletedEventHandler telephonySmsplusServiceReversableTicketsListCompleted;

        /// <remarks/>
        public event dedicatedRipeUpdateInetnumCompletedEventHandler dedicatedRipeUpdateInetnumCompleted;

        /// <remarks/>
        public event ortDomainListCompletedEventHandler ortDomainListCompleted;

        /// <remarks/>
        public event telephonyHuntingGenericScreenStatusModifyCompletedEventHandler telephonyHuntingGenericScreenStatusModifyCompleted;

        /// <remarks/>
        public event telephonySmsBlacklistedSendersListCompletedEventHandler telephonySmsBlacklistedSendersListCompleted;

        /// <remarks/>
        public event telephonyPhonebookContactAddCompletedEventHandler telephonyPhonebookContactAddCompleted;
    }
}
