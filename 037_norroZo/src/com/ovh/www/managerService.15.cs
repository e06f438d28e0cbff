/*
 * Exposes public events on the SOAP client class, each with explicit add and remove accessors that
 * pass the subscriber's delegate to its own delegate field. Subscribing adds the handler to that
 * field's invocation list, and unsubscribing takes it out. That field is the only state each
 * accessor reads or changes. The accessors keep the handler lists current and do not invoke any
 * handler themselves.
 */
namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;

    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event dedicatedMonitoringServiceDelCompletedEventHandler dedicatedMonitoringServiceDelCompleted
        {
            // The += appends the handler to the end of the field's invocation list, so handlers
            // run in the order they were subscribed. Adding a null value leaves the field
            // unchanged.
            add
            {
                this.mt += value;
            }
            // The -= takes out the last matching occurrence of the handler. If the handler was
            // never added, the field stays as it was. Removing the only remaining handler returns
            // the field to null, so code that reads the field must allow for null.
            remove
            {
                this.mt -= value;
            }
        }

        /// <remarks/>
        public event telephonyFMHuntingModificationSimultaneousCallsCompletedEventHandler telephonyFMHuntingModificationSimultaneousCallsCompleted
        {
            // Duplicates are kept. For example, two += calls with the same handler make it run
            // twice per invocation, and a single -= afterwards leaves one copy in the list.
            add
            {
                this.mu += value;
            }
            remove
            {
                this.mu -= value;
            }
        }

        /// <remarks/>
        public event emailFilterPriorityCompletedEventHandler emailFilterPriorityCompleted
        {
            // Each event has its own field, so subscribing to this event has no effect on any
            // other event's handler list.
            add
            {
                this.mv += value;
            }
            remove
            {
                this.mv -= value;
            }
        }

        /// <remarks/>
        public event accountAlertThresholdSetCompletedEventHandler accountAlertThresholdSetCompleted
        {
            add
            {
                this.mw += value;
            }
            remove
            {
                this.mw -= value;
            }
        }

        /// <remarks/>
        public event emailFilterDelCompletedEventHandler emailFilterDelCompleted
        {
            add
            {
                this.my += value;
            }
            remove
            {
                this.my -= value;
            }
        }

        /// <remarks/>
        public event resellerDomainCreateCompletedEventHandler resellerDomainCreateCompleted
        {
            add
            {
                this.mz += value;
            }
            remove
            {
                this.mz -= value;
            }
        }

        /// <remarks/>
        public event managedServicesSnapshotUpdateCompletedEventHandler managedServicesSnapshotUpdateCompleted
        {
            // The remove below compares delegates by target and method. A new lambda with the same
            // body is a different delegate, so passing it to -= would not detach the handler added
            // here.
            add
            {
                this.na += value;
            }
            remove
            {
                this.na -= value;
            }
        }

        /// <remarks/>
        public event supportGetThreadTreeCompletedEventHandler supportGetThreadTreeCompleted
        {
            add
            {
                this.nb += value;
            }
            remove
            {
                this.nb -= value;
            }
        }

        /// <remarks/>
        public event emailSetDomainCatchAllCompletedEventHandler emailSetDomainCatchAllCompleted
        {
            add
            {
                this.nc += value;
            }
            remove
            {
                this.nc -= value;
            }
        }

        /// <remarks/>
        public event domainCapabilitiesCompletedEventHandler domainCapabilitiesCompleted
        {
            add
            {
                this.nd += value;
            }
            remove
            {
                this.nd -= value;
            }
        }

        /// <remarks/>
        public event dedicatedIpLoadBalancingServerStateModifyCompletedEventHandler dedicatedIpLoadBalancingServerStateModifyCompleted
        {
            add
            {
                this.ne += value;
            }
            remove
            {
                this.ne -= value;
            }
        }

        /// <remarks/>
        public event telephonyVoicemailMailboxDownloadCompletedEventHandler telephonyVoicemailMailboxDownloadCompleted
        {
            add
            {
                this.nf += value;
            }
            remove
            {
                this.nf -= value;
            }
        }

        /// <remarks/>
        public event dedicatedReverseModifyCompletedEventHandler dedicatedReverseModifyCompleted
        {
            add
            {
                this.ng += value;
            }
            remove
            {
                this.ng -= value;
            }
        }

        /// <remarks/>
        public event telephonyNicGetIpRestrictionCompletedEventHandler telephonyNicGetIpRestrictionCompleted
        {
            add
            {
                this.nh += value;
            }
            remove
            {
                this.nh -= value;
            }
        }

        /// <remarks/>
        public event telephonyGetClosureEventsAsArrayCompletedEventHandler telephonyGetClosureEventsAsArrayCompleted
        {
            // The field holds the whole invocation list, so every handler subscribed here shares
            // that one list.
            add
            {
                this.ni += value;
            }
            remove
            {
                this.ni -= value;
            }
        }
    }
}
