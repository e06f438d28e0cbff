/*
 * Declares, in one part of the managerService SOAP client class, sixteen completion events whose
 * add and remove accessors are written out explicitly. Each event forwards subscription and
 * unsubscription to its own private field through += and -=, so no two events share a handler
 * store. The events cover FTP, telephony, MySQL privilege, email, DNS zone, prepaid threshold,
 * domain renewal and POP operations.
 */
namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event multiFtpListCompletedEventHandler multiFtpListCompleted {
            // Combining with += appends the handler, so subscribing the same handler twice makes
            // it run twice each time mc is invoked.
            add { this.mc += value; }
            // Removal takes away only the last matching registration, and removing a handler that
            // was never added leaves mc unchanged.
            remove { this.mc -= value; }
        }

        /// <remarks/>
        public event telephonySpareReplaceCompletedEventHandler telephonySpareReplaceCompleted {
            add { this.md += value; }
            remove { this.md -= value; }
        }

        /// <remarks/>
        public event multiFtpAddCompletedEventHandler multiFtpAddCompleted {
            add { this.me += value; }
            remove { this.me -= value; }
        }

        /// <remarks/>
        public event sqlpriveMysqlDatabasePrivilegeListCompletedEventHandler sqlpriveMysqlDatabasePrivilegeListCompleted {
            add { this.mf += value; }
            remove { this.mf -= value; }
        }

        /// <remarks/>
        public event emailAccessByNicCompletedEventHandler emailAccessByNicCompleted {
            add { this.mg += value; }
            remove { this.mg -= value; }
        }

        /// <remarks/>
        public event telephonyClick2CallUserListCompletedEventHandler telephonyClick2CallUserListCompleted {
            add { this.mh += value; }
            remove { this.mh -= value; }
        }

        /// <remarks/>
        public event zoneEntryDelCompletedEventHandler zoneEntryDelCompleted {
            add { this.mi += value; }
            remove { this.mi -= value; }
        }

        /// <remarks/>
        public event prepaidSetThresholdCompletedEventHandler prepaidSetThresholdCompleted {
            add { this.mj += value; }
            remove { this.mj -= value; }
        }

        /// <remarks/>
        public event telephonyVoicemailMailboxListCompletedEventHandler telephonyVoicemailMailboxListCompleted {
            add { this.mk += value; }
            remove { this.mk -= value; }
        }

        /// <remarks/>
        public event resellerDomainRenewCompletedEventHandler resellerDomainRenewCompleted {
            // As with every event here, resellerDomainRenewCompleted writes only to its own field,
            // so detaching handlers from it leaves every other event's subscribers in place.
            add { this.mm += value; }
            remove { this.mm -= value; }
        }

        /// <remarks/>
        public event popDelCompletedEventHandler popDelCompleted {
            add { this.mn += value; }
            remove { this.mn -= value; }
        }

        /// <remarks/>
        public event telephonyFaxCampaignDetailsCompletedEventHandler telephonyFaxCampaignDetailsCompleted {
            add { this.mo += value; }
            remove { this.mo -= value; }
        }

        /// <remarks/>
        public event emailFilterRuleDelCompletedEventHandler emailFilterRuleDelCompleted {
            add { this.mp += value; }
            remove { this.mp -= value; }
        }

        /// <remarks/>
        public event telephonyPhonebookOnGroupDelCompletedEventHandler telephonyPhonebookOnGroupDelCompleted {
            add { this.mq += value; }
            remove { this.mq -= value; }
        }

        /// <remarks/>
        public event telephonyPhonebookOnGroupListCompletedEventHandler telephonyPhonebookOnGroupListCompleted {
            add { this.mr += value; }
            remove { this.mr -= value; }
        }

        /// <remarks/>
        public event telephonySpecialNumberCustomListCompletedEventHandler telephonySpecialNumberCustomListCompleted {
            // Subscribing a null handler through += leaves ms as it was, so a null subscription
            // adds nothing to invoke.
            add { this.ms += value; }
            remove { this.ms -= value; }
        }
    }
}
