/*
 * Declares fifteen public events on the managerService SOAP client, each named after a service
 * operation and ending in Completed, and gives every one of them explicit add and remove
 * accessors. Each add accessor applies += with the incoming handler to one member, and the
 * matching remove accessor applies -= to that same member. Because no two events here share a
 * member, each event keeps its subscribers apart from the others. Warning 1591, which flags public
 * members that lack XML documentation comments, is turned off before the namespace and restored
 * after it.
 */
#pragma warning disable 1591

namespace norroZo.com.ovh.www {
    using System.Xml.Serialization;
    using System.Web.Services;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event telephonySmsplusServiceListCompletedEventHandler telephonySmsplusServiceListCompleted {
            // The subscriber's handler arrives as value and is added to oo, which no other event
            // here uses; pointing two events at one member would make each event's subscribers
            // reachable through the other.
            add {
                this.oo += value;
            }
            // Must name the same member as the add accessor above, or a handler removed through
            // this event would stay attached to oo.
            remove {
                this.oo -= value;
            }
        }
        
        /// <remarks/>
        public event telephonyHuntingModificationAnonymousCallRejectionCompletedEventHandler telephonyHuntingModificationAnonymousCallRejectionCompleted {
            add {
                this.op += value;
            }
            remove {
                this.op -= value;
            }
        }
        
        /// <remarks/>
        public event dedicatedFilterIrcServerRuleListCompletedEventHandler dedicatedFilterIrcServerRuleListCompleted {
            add {
                this.oq += value;
            }
            remove {
                this.oq -= value;
            }
        }
        
        /// <remarks/>
        public event telephonyNumberGetBillingAccountCompletedEventHandler telephonyNumberGetBillingAccountCompleted {
            // The billing account event pairs ot in both accessors, the same way every event in
            // this class pairs its own member.
            add {
                this.ot += value;
            }
            remove {
                this.ot -= value;
            }
        }
        
        /// <remarks/>
        public event managedServicesPartitionDeleteCompletedEventHandler managedServicesPartitionDeleteCompleted {
            // The partition delete event keeps its handlers in ou, with -= undoing what += did.
            add {
                this.ou += value;
            }
            remove {
                this.ou -= value;
            }
        }
        
        /// <remarks/>
        public event telephonyTonesOptionsListCompletedEventHandler telephonyTonesOptionsListCompleted {
            add {
                this.ov += value;
            }
            remove {
                this.ov -= value;
            }
        }
        
        /// <remarks/>
        public event telephonySpareListCompletedEventHandler telephonySpareListCompleted {
            add {
                this.ow += value;
            }
            remove {
                this.ow -= value;
            }
        }
        
        /// <remarks/>
        public event supportReportAnswerProblemCompletedEventHandler supportReportAnswerProblemCompleted {
            add {
                this.ox += value;
            }
            remove {
                this.ox -= value;
            }
        }
        
        /// <remarks/>
        public event multiDomainListCompletedEventHandler multiDomainListCompleted {
            add {
                this.oy += value;
            }
            remove {
                this.oy -= value;
            }
        }
        
        /// <remarks/>
        public event ticketCloseCompletedEventHandler ticketCloseCompleted {
            // ticketCloseCompleted follows the identical pattern with oz, so a new event added
            // here needs its own member named in both of its accessors.
            add {
                this.oz += value;
            }
            remove {
                this.oz -= value;
            }
        }
        
        /// <remarks/>
        public event dedicatedRipeCreateOrganisationCompletedEventHandler dedicatedRipeCreateOrganisationCompleted {
            add {
                this.pa += value;
            }
            remove {
                this.pa -= value;
            }
        }
        
        /// <remarks/>
        public event telephonyListSummationCallsFromNumberCompletedEventHandler telephonyListSummationCallsFromNumberCompleted {
            add {
                this.pb += value;
            }
            remove {
                this.pb -= value;
            }
        }
        
        /// <remarks/>
        public event telephonyConferenceGetParamsCompletedEventHandler telephonyConferenceGetParamsCompleted {
            add {
                this.pc += value;
            }
            remove {
                this.pc -= value;
            }
        }
        
        /// <remarks/>
        public event telephonyPhonebookContactModifyCompletedEventHandler telephonyPhonebookContactModifyCompleted {
            add {
                this.pd += value;
            }
            remove {
                this.pd -= value;
            }
        }
        
        /// <remarks/>
        public event domainDnsGetOvhDefaultCompletedEventHandler domainDnsGetOvhDefaultCompleted {
            // The last event stores handlers in pe; from one event to the next, the add and remove
            // bodies differ only in the member they name.
            add {
                this.pe += value;
            }
            remove {
                this.pe -= value;
            }
        }
    }
}

#pragma warning restore 1591
