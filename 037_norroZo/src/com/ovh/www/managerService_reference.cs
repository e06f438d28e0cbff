/*
 * Declares fifteen public completion events on a partial SOAP HTTP client proxy class, each with
 * explicit add and remove accessors instead of compiler-generated ones. Every event keeps its
 * subscribers in one field of this class, and its accessors read that field, build a new delegate
 * with System.Delegate.Combine or Remove, and assign the result back. No two events share a field,
 * so subscribing to one never affects another.
 */
namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event databaseListCompletedEventHandler databaseListCompleted {
            // Combine appends the new handler to the end of the field's invocation list; if the
            // field is null the result is just the handler, and if the handler is null the field
            // is left as it was.
            add {
                // The cast is required because Delegate.Combine returns the base Delegate type,
                // and the field must keep the specific handler type.
                this.tj = ((databaseListCompletedEventHandler)(System.Delegate.Combine(this.tj, value)));
            }
            // Delegates are immutable, so removal builds a new delegate and reassigns the field
            // rather than editing the existing list.
            remove {
                // Remove drops only the last occurrence of the handler; removing a handler that
                // was never added leaves the field unchanged, and removing the sole handler sets
                // the field to null.
                this.tj = ((databaseListCompletedEventHandler)(System.Delegate.Remove(this.tj, value)));
            }
        }
        /// <remarks/>
        public event dedicatedIpLoadBalancingServerAddCompletedEventHandler dedicatedIpLoadBalancingServerAddCompleted {
            add {
                // Worked example: adding handler H twice gives a list [H, H], so H runs twice when
                // the delegate is invoked; one removal leaves [H], and a second leaves null.
                this.tk = ((dedicatedIpLoadBalancingServerAddCompletedEventHandler)(System.Delegate.Combine(this.tk, value)));
            }
            remove {
                this.tk = ((dedicatedIpLoadBalancingServerAddCompletedEventHandler)(System.Delegate.Remove(this.tk, value)));
            }
        }
        /// <remarks/>
        public event resellerDomainCreateCATCompletedEventHandler resellerDomainCreateCATCompleted {
            add {
                // Handlers added here run in the order they were subscribed when the delegate in
                // this field is invoked.
                this.tl = ((resellerDomainCreateCATCompletedEventHandler)(System.Delegate.Combine(this.tl, value)));
            }
            remove {
                this.tl = ((resellerDomainCreateCATCompletedEventHandler)(System.Delegate.Remove(this.tl, value)));
            }
        }
        /// <remarks/>
        public event telephonySmsListCsvAttachmentCompletedEventHandler telephonySmsListCsvAttachmentCompleted {
            add {
                this.tm = ((telephonySmsListCsvAttachmentCompletedEventHandler)(System.Delegate.Combine(this.tm, value)));
            }
            remove {
                this.tm = ((telephonySmsListCsvAttachmentCompletedEventHandler)(System.Delegate.Remove(this.tm, value)));
            }
        }
        /// <remarks/>
        public event ftpChangePasswordCompletedEventHandler ftpChangePasswordCompleted {
            add {
                // Same combine-and-reassign step as the other events; only the field and the
                // delegate type in the cast differ.
                this.tn = ((ftpChangePasswordCompletedEventHandler)(System.Delegate.Combine(this.tn, value)));
            }
            remove {
                this.tn = ((ftpChangePasswordCompletedEventHandler)(System.Delegate.Remove(this.tn, value)));
            }
        }
        /// <remarks/>
        public event orderDedicatedFailoverCompletedEventHandler orderDedicatedFailoverCompleted {
            add {
                // A handler of a different delegate type cannot be passed here, because the
                // event's declared type is checked at compile time.
                this.tp = ((orderDedicatedFailoverCompletedEventHandler)(System.Delegate.Combine(this.tp, value)));
            }
            remove {
                this.tp = ((orderDedicatedFailoverCompletedEventHandler)(System.Delegate.Remove(this.tp, value)));
            }
        }
        /// <remarks/>
        public event rpsGetIoStatsCompletedEventHandler rpsGetIoStatsCompleted {
            add {
                this.tq = ((rpsGetIoStatsCompletedEventHandler)(System.Delegate.Combine(this.tq, value)));
            }
            remove {
                this.tq = ((rpsGetIoStatsCompletedEventHandler)(System.Delegate.Remove(this.tq, value)));
            }
        }
        /// <remarks/>
        public event dedicatedRipeUpdateOrganisationCompletedEventHandler dedicatedRipeUpdateOrganisationCompleted {
            add {
                this.tr = ((dedicatedRipeUpdateOrganisationCompletedEventHandler)(System.Delegate.Combine(this.tr, value)));
            }
            remove {
                this.tr = ((dedicatedRipeUpdateOrganisationCompletedEventHandler)(System.Delegate.Remove(this.tr, value)));
            }
        }
        /// <remarks/>
        public event cmsRenewAdminPasswordCompletedEventHandler cmsRenewAdminPasswordCompleted {
            add {
                // Combine with two non-null delegates creates a fresh delegate, so earlier copies
                // of the field are not changed by this assignment.
                this.ts = ((cmsRenewAdminPasswordCompletedEventHandler)(System.Delegate.Combine(this.ts, value)));
            }
            remove {
                this.ts = ((cmsRenewAdminPasswordCompletedEventHandler)(System.Delegate.Remove(this.ts, value)));
            }
        }
        /// <remarks/>
        public event dedicatedNetbootModifyByIdCompletedEventHandler dedicatedNetbootModifyByIdCompleted {
            add {
                this.tt = ((dedicatedNetbootModifyByIdCompletedEventHandler)(System.Delegate.Combine(this.tt, value)));
            }
            remove {
                this.tt = ((dedicatedNetbootModifyByIdCompletedEventHandler)(System.Delegate.Remove(this.tt, value)));
            }
        }
        /// <remarks/>
        public event telephonySmsCancelSendingCompletedEventHandler telephonySmsCancelSendingCompleted {
            add {
                // Adding the same handler instance again does not replace it; it adds a second
                // entry to the list.
                this.tu = ((telephonySmsCancelSendingCompletedEventHandler)(System.Delegate.Combine(this.tu, value)));
            }
            remove {
                this.tu = ((telephonySmsCancelSendingCompletedEventHandler)(System.Delegate.Remove(this.tu, value)));
            }
        }
        /// <remarks/>
        public event telephonyScreenListInfoCompletedEventHandler telephonyScreenListInfoCompleted {
            add {
                this.tv = ((telephonyScreenListInfoCompletedEventHandler)(System.Delegate.Combine(this.tv, value)));
            }
            remove {
                this.tv = ((telephonyScreenListInfoCompletedEventHandler)(System.Delegate.Remove(this.tv, value)));
            }
        }
        /// <remarks/>
        public event telephonyLineLogsOnGroupCompletedEventHandler telephonyLineLogsOnGroupCompleted {
            add {
                this.tw = ((telephonyLineLogsOnGroupCompletedEventHandler)(System.Delegate.Combine(this.tw, value)));
            }
            remove {
                this.tw = ((telephonyLineLogsOnGroupCompletedEventHandler)(System.Delegate.Remove(this.tw, value)));
            }
        }
        /// <remarks/>
        public event telephonyLineGetMgcpIpRestrictionCompletedEventHandler telephonyLineGetMgcpIpRestrictionCompleted {
            add {
                // When both the field and the handler are null, Combine returns null and the field
                // stays null.
                this.tx = ((telephonyLineGetMgcpIpRestrictionCompletedEventHandler)(System.Delegate.Combine(this.tx, value)));
            }
            remove {
                this.tx = ((telephonyLineGetMgcpIpRestrictionCompletedEventHandler)(System.Delegate.Remove(this.tx, value)));
            }
        }
        /// <remarks/>
        public event databaseDeleteCompletedEventHandler databaseDeleteCompleted {
            add {
                // Like the other accessors, this one rebuilds the list and writes the new delegate
                // back into its own field.
                this.ty = ((databaseDeleteCompletedEventHandler)(System.Delegate.Combine(this.ty, value)));
            }
            remove {
                // Removing from a null field returns null, so unsubscribing before any
                // subscription leaves the field null.
                this.ty = ((databaseDeleteCompletedEventHandler)(System.Delegate.Remove(this.ty, value)));
            }
        }
    }
}
