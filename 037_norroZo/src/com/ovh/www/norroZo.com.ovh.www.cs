/*
 * Turns off the missing-XML-documentation warning, then extends the managerService SOAP HTTP
 * client proxy with sixteen public events whose explicit accessors subscribe and unsubscribe
 * handlers on matching delegate fields. Each event pairs with its own field, so handlers
 * registered for one event are never reached through another. The warning is turned back on after
 * the namespace closes.
 */
#pragma warning disable 1591

namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event dedicatedBackupIncludeDelCompletedEventHandler dedicatedBackupIncludeDelCompleted {
            // Delegate combination appends the handler to the invocation list, so subscribing the
            // same handler twice makes it run twice, while adding null leaves the list unchanged.
            add { st += value; }
            // Removal drops only the last matching occurrence; removing a handler that was never
            // added changes nothing, and removing the final one leaves the field null.
            remove { st -= value; }
        }
        
        /// <remarks/>
        public event dedicatedBandwidthSwitchingCompletedEventHandler dedicatedBandwidthSwitchingCompleted {
            add { su += value; }
            remove { su -= value; }
        }
        
        /// <remarks/>
        public event dedicatedIpLoadBalancingDelCompletedEventHandler dedicatedIpLoadBalancingDelCompleted {
            add { sv += value; }
            remove { sv -= value; }
        }
        
        /// <remarks/>
        public event sqlpriveMysqlOvhMyAdminCompletedEventHandler sqlpriveMysqlOvhMyAdminCompleted {
            add { sw += value; }
            remove { sw -= value; }
        }
        
        /// <remarks/>
        public event ftpInfoCompletedEventHandler ftpInfoCompleted {
            add { sx += value; }
            remove { sx -= value; }
        }
        
        /// <remarks/>
        public event telephonyPortabilityStatusCompletedEventHandler telephonyPortabilityStatusCompleted {
            add { sy += value; }
            remove { sy -= value; }
        }
        
        /// <remarks/>
        public event hostingListCompletedEventHandler hostingListCompleted {
            add { sz += value; }
            remove { sz -= value; }
        }
        
        /// <remarks/>
        public event orderEmailMxPlanCompletedEventHandler orderEmailMxPlanCompleted {
            add { ta += value; }
            remove { ta -= value; }
        }
        
        /// <remarks/>
        public event dedicatedInstallationTemplateUseCompletedEventHandler dedicatedInstallationTemplateUseCompleted {
            // Same add and remove pattern as above, with tb holding only this event's handlers.
            add { tb += value; }
            remove { tb -= value; }
        }
        
        /// <remarks/>
        public event mailingListSubscriberListCompletedEventHandler mailingListSubscriberListCompleted {
            add { tc += value; }
            remove { tc -= value; }
        }
        
        /// <remarks/>
        public event mailingListSubscriberDelCompletedEventHandler mailingListSubscriberDelCompleted {
            add { td += value; }
            remove { td -= value; }
        }
        
        /// <remarks/>
        public event domainLockStatusCompletedEventHandler domainLockStatusCompleted {
            // te is the field read for domainLockStatusCompleted subscribers, separate from the tf
            // field used by the renewal event below.
            add { te += value; }
            remove { te -= value; }
        }
        
        /// <remarks/>
        public event prepaidDomainRenewCompletedEventHandler prepaidDomainRenewCompleted {
            add { tf += value; }
            remove { tf -= value; }
        }
        
        /// <remarks/>
        public event orderEmailMxLargeCompletedEventHandler orderEmailMxLargeCompleted {
            add { tg += value; }
            remove { tg -= value; }
        }
        
        /// <remarks/>
        public event emailFilterActiveCompletedEventHandler emailFilterActiveCompleted {
            add { th += value; }
            remove { th -= value; }
        }
        
        /// <remarks/>
        public event telephonySecurityDepositInfoCompletedEventHandler telephonySecurityDepositInfoCompleted {
            // The fields run in letter order from st to ti, one per event, so a new event needs
            // its own unused field rather than sharing one, or handlers would mix.
            add { ti += value; }
            remove { ti -= value; }
        }
    }
}

#pragma warning restore 1591
