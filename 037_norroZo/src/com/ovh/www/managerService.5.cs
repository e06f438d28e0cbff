#pragma warning disable 1591

namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Adding the same handler twice puts it in the invocation list twice, so it runs twice;
        /// each -= removes only its last occurrence.
        /// </summary>
        public event sqlpriveMysqlRamUsedCompletedEventHandler sqlpriveMysqlRamUsedCompleted {
            add { fl += value; }
            remove { fl -= value; }
        }

        /// <summary>
        /// Each event works on a different member, so a subscriber added here is not invoked
        /// through any of the other events.
        /// </summary>
        public event telephonySmsCreditLeftCompletedEventHandler telephonySmsCreditLeftCompleted {
            add { fm += value; }
            remove { fm -= value; }
        }

        public event prepaidDomainCreateCompletedEventHandler prepaidDomainCreateCompleted {
            add { fn += value; }
            remove { fn -= value; }
        }

        public event telephonyDirectoryPJCodeCompletedEventHandler telephonyDirectoryPJCodeCompleted {
            add { fo += value; }
            remove { fo -= value; }
        }

        public event telephonyListSummationCallsFromBillingAccountCompletedEventHandler telephonyListSummationCallsFromBillingAccountCompleted {
            add { fp += value; }
            remove { fp -= value; }
        }

        public event rpsMigrationGetProgressStatusCompletedEventHandler rpsMigrationGetProgressStatusCompleted {
            add { fq += value; }
            remove { fq -= value; }
        }

        public event telephonyBillingAccountDescriptionModifyCompletedEventHandler telephonyBillingAccountDescriptionModifyCompleted {
            add { fs += value; }
            remove { fs -= value; }
        }

        /// <summary>
        /// Removing a handler that was never added leaves the member unchanged and raises no error.
        /// </summary>
        public event dedicatedNetbootGetAllCompletedEventHandler dedicatedNetbootGetAllCompleted {
            add { ft += value; }
            remove { ft -= value; }
        }

        public event emailDomainListByMasterNicCompletedEventHandler emailDomainListByMasterNicCompleted {
            add { fu += value; }
            remove { fu -= value; }
        }

        public event telephonyAbbreviatedNumberDelCompletedEventHandler telephonyAbbreviatedNumberDelCompleted {
            add { fv += value; }
            remove { fv -= value; }
        }

        public event resellerDomainTransferITCompletedEventHandler resellerDomainTransferITCompleted {
            add { fw += value; }
            remove { fw -= value; }
        }

        public event dedicatedVirtualMacIpAvailableGetListCompletedEventHandler dedicatedVirtualMacIpAvailableGetListCompleted {
            add { fx += value; }
            remove { fx -= value; }
        }

        public event telephonyFaxOptionsListCompletedEventHandler telephonyFaxOptionsListCompleted {
            add { fy += value; }
            remove { fy -= value; }
        }

        public event ticketListIncidentsCompletedEventHandler ticketListIncidentsCompleted {
            add { fz += value; }
            remove { fz -= value; }
        }

        /// <summary>
        /// Once every handler has been removed, the member becomes null because delegate removal
        /// yields null for an empty list.
        /// </summary>
        public event infrastructureReverseModifyCompletedEventHandler infrastructureReverseModifyCompleted {
            add { ga += value; }
            remove { ga -= value; }
        }
    }
}

#pragma warning restore 1591
