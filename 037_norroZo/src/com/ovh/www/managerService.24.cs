/*
 * Declares fifteen public events on the managerService SOAP client class, each with explicit add
 * and remove accessors that keep its handler delegate in its own field, uq through ve in order.
 * Every accessor runs the same lock-free loop. It takes a snapshot of the field, builds a new
 * delegate with System.Delegate.Combine or Remove, and publishes it with
 * Interlocked.CompareExchange only if the field still holds the snapshot; otherwise it retries.
 * The events share no state, so subscribing to one never touches another's field, and no call
 * order is required. The accessors only change which handlers are subscribed.
 */
namespace norroZo.com.ovh.www {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event serviceListCompletedEventHandler serviceListCompleted {
            // Subscribes a handler without taking a lock, so concurrent add and remove calls from
            // several threads cannot lose one another's changes.
            add {
                serviceListCompletedEventHandler handler2;
                // Reads uq once as the starting guess; after a failed exchange the loop reuses the
                // value CompareExchange returned instead of reading the field again.
                serviceListCompletedEventHandler serviceListCompleted1 = this.uq;
                do {
                    handler2 = serviceListCompleted1;
                    // Delegates are immutable, so Combine returns a new delegate whose invocation
                    // list is the snapshot's followed by value's; handler2 stays unchanged and
                    // valid for the comparison below. If handler2 is null the result is value
                    // itself, and if value is null the result is handler2.
                    serviceListCompletedEventHandler handler3 = ((serviceListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Stores handler3 into uq only if uq still refers to handler2, and returns
                    // whatever uq held just before. Example: uq holds A, this thread adds B, and
                    // another thread adds C first; the exchange sees A+C instead of A, writes
                    // nothing and returns A+C, so the next pass combines A+C with B and publishes
                    // A+C+B, keeping C.
                    serviceListCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uq, handler3, handler2);
                }
                while ((object.ReferenceEquals(serviceListCompleted1, handler2) == false));
            }
            // Unsubscribes with the same retry loop as add, differing only in calling Remove
            // instead of Combine.
            remove {
                serviceListCompletedEventHandler handler2;
                serviceListCompletedEventHandler serviceListCompleted1 = this.uq;
                do {
                    handler2 = serviceListCompleted1;
                    // Remove deletes the last occurrence of value's invocation list from the
                    // snapshot; for example, snapshot A+B+A and value A give A+B. If value is not
                    // present the snapshot comes back unchanged, and removing the sole handler
                    // yields null, which the exchange then stores.
                    serviceListCompletedEventHandler handler3 = ((serviceListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    serviceListCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uq, handler3, handler2);
                }
                while ((object.ReferenceEquals(serviceListCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event serviceGroupSetCommentCompletedEventHandler serviceGroupSetCommentCompleted {
            // Adds a handler to the delegate in ur; under contention the loop can run more than
            // once, but it ends as soon as one exchange finds the snapshot it started from.
            add {
                serviceGroupSetCommentCompletedEventHandler handler2;
                serviceGroupSetCommentCompletedEventHandler serviceGroupSetCommentCompleted1 = this.ur;
                do {
                    // Moves the snapshot to the latest observed value at the start of each pass,
                    // which lets a retry build on another thread's published change.
                    handler2 = serviceGroupSetCommentCompleted1;
                    // Subscribing the same handler twice places it twice in the list, so it needs
                    // two removals before it is gone completely.
                    serviceGroupSetCommentCompletedEventHandler handler3 = ((serviceGroupSetCommentCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    serviceGroupSetCommentCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.ur, handler3, handler2);
                }
                while ((object.ReferenceEquals(serviceGroupSetCommentCompleted1, handler2) == false));
            }
            // Removing a handler that was never added still finishes in one pass when no other
            // thread interferes, because Remove returns handler2 itself and the exchange writes
            // that same reference back.
            remove {
                serviceGroupSetCommentCompletedEventHandler handler2;
                serviceGroupSetCommentCompletedEventHandler serviceGroupSetCommentCompleted1 = this.ur;
                do {
                    handler2 = serviceGroupSetCommentCompleted1;
                    serviceGroupSetCommentCompletedEventHandler handler3 = ((serviceGroupSetCommentCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    serviceGroupSetCommentCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.ur, handler3, handler2);
                }
                while ((object.ReferenceEquals(serviceGroupSetCommentCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyPhonebookOnSmsContactListCompletedEventHandler telephonyPhonebookOnSmsContactListCompleted {
            // Handles subscription to the event held in us and, like the other accessors, never
            // blocks; a thread that loses a race recomputes and tries again.
            add {
                telephonyPhonebookOnSmsContactListCompletedEventHandler handler2;
                telephonyPhonebookOnSmsContactListCompletedEventHandler telephonyPhonebookOnSmsContactListCompleted1 = this.us;
                do {
                    handler2 = telephonyPhonebookOnSmsContactListCompleted1;
                    telephonyPhonebookOnSmsContactListCompletedEventHandler handler3 = ((telephonyPhonebookOnSmsContactListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // The loop test uses the reference returned here: if it equals handler2 the
                    // write happened, and any other reference means another thread changed us
                    // first, so the work must be redone.
                    telephonyPhonebookOnSmsContactListCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.us, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonyPhonebookOnSmsContactListCompleted1, handler2) == false));
            }
            // Mirrors the add accessor for us; callers may remove from any thread, including while
            // another thread is subscribing.
            remove {
                telephonyPhonebookOnSmsContactListCompletedEventHandler handler2;
                telephonyPhonebookOnSmsContactListCompletedEventHandler telephonyPhonebookOnSmsContactListCompleted1 = this.us;
                do {
                    handler2 = telephonyPhonebookOnSmsContactListCompleted1;
                    // When value is multicast, Remove looks for its whole invocation list as one
                    // contiguous run. With snapshot A+B+C, removing B+C gives A, while removing
                    // A+C leaves A+B+C as it was.
                    telephonyPhonebookOnSmsContactListCompletedEventHandler handler3 = ((telephonyPhonebookOnSmsContactListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    telephonyPhonebookOnSmsContactListCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.us, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonyPhonebookOnSmsContactListCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event nicCreateITCompletedEventHandler nicCreateITCompleted {
            // Updates ut by compare-and-swap; with a plain read-modify-write, two simultaneous
            // subscriptions could both start from the same old list and only one would be stored.
            add {
                nicCreateITCompletedEventHandler handler2;
                nicCreateITCompletedEventHandler nicCreateITCompleted1 = this.ut;
                do {
                    handler2 = nicCreateITCompleted1;
                    // The cast is needed because Delegate.Combine returns the base Delegate type;
                    // both operands have the same event handler type, so the result has that type
                    // too.
                    nicCreateITCompletedEventHandler handler3 = ((nicCreateITCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    nicCreateITCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.ut, handler3, handler2);
                }
                while ((object.ReferenceEquals(nicCreateITCompleted1, handler2) == false));
            }
            // Removes a handler from ut without a lock, using the same snapshot, rebuild and
            // exchange steps as the add accessor above.
            remove {
                nicCreateITCompletedEventHandler handler2;
                nicCreateITCompletedEventHandler nicCreateITCompleted1 = this.ut;
                do {
                    handler2 = nicCreateITCompleted1;
                    nicCreateITCompletedEventHandler handler3 = ((nicCreateITCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    nicCreateITCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.ut, handler3, handler2);
                }
                while ((object.ReferenceEquals(nicCreateITCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyPhonebookOnSmsContactAddCompletedEventHandler telephonyPhonebookOnSmsContactAddCompleted {
            // Subscribing a null handler leaves uu as it was: Combine hands back the snapshot, and
            // the exchange writes that same reference back.
            add {
                telephonyPhonebookOnSmsContactAddCompletedEventHandler handler2;
                telephonyPhonebookOnSmsContactAddCompletedEventHandler telephonyPhonebookOnSmsContactAddCompleted1 = this.uu;
                do {
                    handler2 = telephonyPhonebookOnSmsContactAddCompleted1;
                    telephonyPhonebookOnSmsContactAddCompletedEventHandler handler3 = ((telephonyPhonebookOnSmsContactAddCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Publication is all or nothing: a reader of uu sees either the old delegate
                    // or the complete new one, never a half-built list.
                    telephonyPhonebookOnSmsContactAddCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uu, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonyPhonebookOnSmsContactAddCompleted1, handler2) == false));
            }
            // Removal for uu; a null value leaves the delegate unchanged because Remove with a
            // null value returns the source.
            remove {
                telephonyPhonebookOnSmsContactAddCompletedEventHandler handler2;
                telephonyPhonebookOnSmsContactAddCompletedEventHandler telephonyPhonebookOnSmsContactAddCompleted1 = this.uu;
                do {
                    handler2 = telephonyPhonebookOnSmsContactAddCompleted1;
                    telephonyPhonebookOnSmsContactAddCompletedEventHandler handler3 = ((telephonyPhonebookOnSmsContactAddCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    telephonyPhonebookOnSmsContactAddCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uu, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonyPhonebookOnSmsContactAddCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedMonitoringNotificationDelCompletedEventHandler dedicatedMonitoringNotificationDelCompleted {
            // A pass that loses the race throws away the delegate it built before retrying, so
            // each retry may allocate a new combined delegate.
            add {
                dedicatedMonitoringNotificationDelCompletedEventHandler handler2;
                dedicatedMonitoringNotificationDelCompletedEventHandler dedicatedMonitoringNotificationDelCompleted1 = this.uv;
                do {
                    handler2 = dedicatedMonitoringNotificationDelCompleted1;
                    dedicatedMonitoringNotificationDelCompletedEventHandler handler3 = ((dedicatedMonitoringNotificationDelCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // ReferenceEquals in the loop test matches how CompareExchange compares, by
                    // identity; two distinct delegates with equal invocation lists count as
                    // different, so only the exact instance taken as the snapshot signals success.
                    dedicatedMonitoringNotificationDelCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uv, handler3, handler2);
                }
                while ((object.ReferenceEquals(dedicatedMonitoringNotificationDelCompleted1, handler2) == false));
            }
            // Unsubscribe path for uv; when the removed handler was the last one, the field ends
            // up null rather than holding an empty delegate.
            remove {
                dedicatedMonitoringNotificationDelCompletedEventHandler handler2;
                dedicatedMonitoringNotificationDelCompletedEventHandler dedicatedMonitoringNotificationDelCompleted1 = this.uv;
                do {
                    handler2 = dedicatedMonitoringNotificationDelCompleted1;
                    dedicatedMonitoringNotificationDelCompletedEventHandler handler3 = ((dedicatedMonitoringNotificationDelCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    dedicatedMonitoringNotificationDelCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uv, handler3, handler2);
                }
                while ((object.ReferenceEquals(dedicatedMonitoringNotificationDelCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event domainOperationCancelCompletedEventHandler domainOperationCancelCompleted {
            // Adds to uw while keeping order: handlers already in the snapshot come before value
            // in the combined invocation list.
            add {
                domainOperationCancelCompletedEventHandler handler2;
                domainOperationCancelCompletedEventHandler domainOperationCancelCompleted1 = this.uw;
                do {
                    handler2 = domainOperationCancelCompleted1;
                    domainOperationCancelCompletedEventHandler handler3 = ((domainOperationCancelCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    domainOperationCancelCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uw, handler3, handler2);
                }
                while ((object.ReferenceEquals(domainOperationCancelCompleted1, handler2) == false));
            }
            // Takes handlers out of uw; nothing here checks whether value was subscribed, so a
            // stray removal is ignored rather than reported.
            remove {
                domainOperationCancelCompletedEventHandler handler2;
                domainOperationCancelCompletedEventHandler domainOperationCancelCompleted1 = this.uw;
                do {
                    handler2 = domainOperationCancelCompleted1;
                    domainOperationCancelCompletedEventHandler handler3 = ((domainOperationCancelCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    domainOperationCancelCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uw, handler3, handler2);
                }
                while ((object.ReferenceEquals(domainOperationCancelCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyFMHuntingModificationAnonymousCallRejectionCompletedEventHandler telephonyFMHuntingModificationAnonymousCallRejectionCompleted {
            // Same lock-free subscription scheme, applied to the delegate held in ux.
            add {
                telephonyFMHuntingModificationAnonymousCallRejectionCompletedEventHandler handler2;
                telephonyFMHuntingModificationAnonymousCallRejectionCompletedEventHandler telephonyFMHuntingModificationAnonymousCallRejectionCompleted1 = this.ux;
                do {
                    handler2 = telephonyFMHuntingModificationAnonymousCallRejectionCompleted1;
                    telephonyFMHuntingModificationAnonymousCallRejectionCompletedEventHandler handler3 = ((telephonyFMHuntingModificationAnonymousCallRejectionCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Under heavy contention a thread may retry several times, but each failure
                    // means some other thread's exchange succeeded, so the threads as a whole keep
                    // making progress.
                    telephonyFMHuntingModificationAnonymousCallRejectionCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.ux, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonyFMHuntingModificationAnonymousCallRejectionCompleted1, handler2) == false));
            }
            // Removal for ux follows the identical retry pattern; keep the add and remove bodies
            // in step if either is edited, since both rely on the same snapshot-and-compare rule.
            remove {
                telephonyFMHuntingModificationAnonymousCallRejectionCompletedEventHandler handler2;
                telephonyFMHuntingModificationAnonymousCallRejectionCompletedEventHandler telephonyFMHuntingModificationAnonymousCallRejectionCompleted1 = this.ux;
                do {
                    handler2 = telephonyFMHuntingModificationAnonymousCallRejectionCompleted1;
                    telephonyFMHuntingModificationAnonymousCallRejectionCompletedEventHandler handler3 = ((telephonyFMHuntingModificationAnonymousCallRejectionCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    telephonyFMHuntingModificationAnonymousCallRejectionCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.ux, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonyFMHuntingModificationAnonymousCallRejectionCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedBandwidthManagementGetCompletedEventHandler dedicatedBandwidthManagementGetCompleted {
            // Example with no contention: uy is null and value is H; Combine returns H,
            // CompareExchange finds null as expected, stores H and returns null, which equals
            // handler2, so the loop ends after one pass.
            add {
                dedicatedBandwidthManagementGetCompletedEventHandler handler2;
                dedicatedBandwidthManagementGetCompletedEventHandler dedicatedBandwidthManagementGetCompleted1 = this.uy;
                do {
                    handler2 = dedicatedBandwidthManagementGetCompleted1;
                    dedicatedBandwidthManagementGetCompletedEventHandler handler3 = ((dedicatedBandwidthManagementGetCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    dedicatedBandwidthManagementGetCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uy, handler3, handler2);
                }
                while ((object.ReferenceEquals(dedicatedBandwidthManagementGetCompleted1, handler2) == false));
            }
            // Example for removal: uy holds H alone; Remove gives null, the exchange stores null
            // and returns H, which matches handler2 and ends the loop.
            remove {
                dedicatedBandwidthManagementGetCompletedEventHandler handler2;
                dedicatedBandwidthManagementGetCompletedEventHandler dedicatedBandwidthManagementGetCompleted1 = this.uy;
                do {
                    handler2 = dedicatedBandwidthManagementGetCompleted1;
                    dedicatedBandwidthManagementGetCompletedEventHandler handler3 = ((dedicatedBandwidthManagementGetCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    dedicatedBandwidthManagementGetCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uy, handler3, handler2);
                }
                while ((object.ReferenceEquals(dedicatedBandwidthManagementGetCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyDdiModifyCompletedEventHandler telephonyDdiModifyCompleted {
            // Adds a handler to uz; handler2 is declared outside the do block so the while
            // condition can still compare against it.
            add {
                telephonyDdiModifyCompletedEventHandler handler2;
                telephonyDdiModifyCompletedEventHandler telephonyDdiModifyCompleted1 = this.uz;
                do {
                    handler2 = telephonyDdiModifyCompleted1;
                    telephonyDdiModifyCompletedEventHandler handler3 = ((telephonyDdiModifyCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    telephonyDdiModifyCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uz, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonyDdiModifyCompleted1, handler2) == false));
            }
            // Removes from uz with the same retry loop; the value returned by the exchange is kept
            // in a local so that a failed pass retries from fresh data without another read of the
            // field.
            remove {
                telephonyDdiModifyCompletedEventHandler handler2;
                telephonyDdiModifyCompletedEventHandler telephonyDdiModifyCompleted1 = this.uz;
                do {
                    handler2 = telephonyDdiModifyCompleted1;
                    telephonyDdiModifyCompletedEventHandler handler3 = ((telephonyDdiModifyCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    telephonyDdiModifyCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.uz, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonyDdiModifyCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedMonitoringStatusUpdateCompletedEventHandler dedicatedMonitoringStatusUpdateCompleted {
            // Subscribes to the event stored in va with the compare-and-swap loop shared by every
            // accessor here.
            add {
                dedicatedMonitoringStatusUpdateCompletedEventHandler handler2;
                dedicatedMonitoringStatusUpdateCompletedEventHandler dedicatedMonitoringStatusUpdateCompleted1 = this.va;
                do {
                    handler2 = dedicatedMonitoringStatusUpdateCompleted1;
                    dedicatedMonitoringStatusUpdateCompletedEventHandler handler3 = ((dedicatedMonitoringStatusUpdateCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // If another thread removes a handler between the snapshot and this call, va
                    // no longer equals handler2, so nothing is written and the pending add is
                    // rebuilt on top of the shortened list.
                    dedicatedMonitoringStatusUpdateCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.va, handler3, handler2);
                }
                while ((object.ReferenceEquals(dedicatedMonitoringStatusUpdateCompleted1, handler2) == false));
            }
            // Removes from va; a removal racing with an add never undoes that add, because
            // whichever exchange comes second starts over from the first one's result.
            remove {
                dedicatedMonitoringStatusUpdateCompletedEventHandler handler2;
                dedicatedMonitoringStatusUpdateCompletedEventHandler dedicatedMonitoringStatusUpdateCompleted1 = this.va;
                do {
                    handler2 = dedicatedMonitoringStatusUpdateCompleted1;
                    dedicatedMonitoringStatusUpdateCompletedEventHandler handler3 = ((dedicatedMonitoringStatusUpdateCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    dedicatedMonitoringStatusUpdateCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.va, handler3, handler2);
                }
                while ((object.ReferenceEquals(dedicatedMonitoringStatusUpdateCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedIPForUDPMoveGetStatusCompletedEventHandler dedicatedIPForUDPMoveGetStatusCompleted {
            // Adds to vb; the snapshot gets its own local because the field may change at any
            // moment, while the local stays fixed for Combine and for the comparison.
            add {
                dedicatedIPForUDPMoveGetStatusCompletedEventHandler handler2;
                dedicatedIPForUDPMoveGetStatusCompletedEventHandler dedicatedIPForUDPMoveGetStatusCompleted1 = this.vb;
                do {
                    handler2 = dedicatedIPForUDPMoveGetStatusCompleted1;
                    dedicatedIPForUDPMoveGetStatusCompletedEventHandler handler3 = ((dedicatedIPForUDPMoveGetStatusCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    dedicatedIPForUDPMoveGetStatusCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.vb, handler3, handler2);
                }
                while ((object.ReferenceEquals(dedicatedIPForUDPMoveGetStatusCompleted1, handler2) == false));
            }
            remove {
                dedicatedIPForUDPMoveGetStatusCompletedEventHandler handler2;
                dedicatedIPForUDPMoveGetStatusCompletedEventHandler dedicatedIPForUDPMoveGetStatusCompleted1 = this.vb;
                do {
                    handler2 = dedicatedIPForUDPMoveGetStatusCompleted1;
                    // Remove builds a new delegate and leaves handler2 untouched, so a failed
                    // exchange loses nothing and the next pass can redo the removal from the value
                    // just returned.
                    dedicatedIPForUDPMoveGetStatusCompletedEventHandler handler3 = ((dedicatedIPForUDPMoveGetStatusCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    dedicatedIPForUDPMoveGetStatusCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.vb, handler3, handler2);
                }
                while ((object.ReferenceEquals(dedicatedIPForUDPMoveGetStatusCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyRedirectInfoCompletedEventHandler telephonyRedirectInfoCompleted {
            // Subscription for vc, with the same rules on duplicates and null handlers as the
            // other events here.
            add {
                telephonyRedirectInfoCompletedEventHandler handler2;
                telephonyRedirectInfoCompletedEventHandler telephonyRedirectInfoCompleted1 = this.vc;
                do {
                    handler2 = telephonyRedirectInfoCompleted1;
                    telephonyRedirectInfoCompletedEventHandler handler3 = ((telephonyRedirectInfoCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    telephonyRedirectInfoCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.vc, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonyRedirectInfoCompleted1, handler2) == false));
            }
            // Unsubscribes from vc. Example: vc holds A+B and value is C, which was never added;
            // Remove returns A+B itself, the exchange writes the same reference back, and the loop
            // ends with vc unchanged.
            remove {
                telephonyRedirectInfoCompletedEventHandler handler2;
                telephonyRedirectInfoCompletedEventHandler telephonyRedirectInfoCompleted1 = this.vc;
                do {
                    handler2 = telephonyRedirectInfoCompleted1;
                    telephonyRedirectInfoCompletedEventHandler handler3 = ((telephonyRedirectInfoCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    telephonyRedirectInfoCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.vc, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonyRedirectInfoCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event anonymousFtpChangePasswordCompletedEventHandler anonymousFtpChangePasswordCompleted {
            // Adds a handler to vd; in these accessors the field is only ever replaced through
            // CompareExchange, never written directly.
            add {
                anonymousFtpChangePasswordCompletedEventHandler handler2;
                anonymousFtpChangePasswordCompletedEventHandler anonymousFtpChangePasswordCompleted1 = this.vd;
                do {
                    handler2 = anonymousFtpChangePasswordCompleted1;
                    anonymousFtpChangePasswordCompletedEventHandler handler3 = ((anonymousFtpChangePasswordCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    anonymousFtpChangePasswordCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.vd, handler3, handler2);
                }
                while ((object.ReferenceEquals(anonymousFtpChangePasswordCompleted1, handler2) == false));
            }
            remove {
                anonymousFtpChangePasswordCompletedEventHandler handler2;
                anonymousFtpChangePasswordCompletedEventHandler anonymousFtpChangePasswordCompleted1 = this.vd;
                do {
                    handler2 = anonymousFtpChangePasswordCompleted1;
                    anonymousFtpChangePasswordCompletedEventHandler handler3 = ((anonymousFtpChangePasswordCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // A successful exchange returns handler2 itself, which ends the loop; from
                    // then on, reads of vd see the list without value.
                    anonymousFtpChangePasswordCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.vd, handler3, handler2);
                }
                while ((object.ReferenceEquals(anonymousFtpChangePasswordCompleted1, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonySmsSendCompletedEventHandler telephonySmsSendCompleted {
            // Subscribes to the last event here, whose delegate lives in ve, using the same
            // lock-free steps.
            add {
                telephonySmsSendCompletedEventHandler handler2;
                telephonySmsSendCompletedEventHandler telephonySmsSendCompleted1 = this.ve;
                do {
                    handler2 = telephonySmsSendCompleted1;
                    telephonySmsSendCompletedEventHandler handler3 = ((telephonySmsSendCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Returns the prior contents of ve so the loop can tell whether its write won;
                    // no lock is held, so other threads never wait here.
                    telephonySmsSendCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.ve, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonySmsSendCompleted1, handler2) == false));
            }
            // Removal for ve; like the other accessors it can be called at any time, and a further
            // removal of a handler already gone leaves ve unchanged.
            remove {
                telephonySmsSendCompletedEventHandler handler2;
                telephonySmsSendCompletedEventHandler telephonySmsSendCompleted1 = this.ve;
                do {
                    handler2 = telephonySmsSendCompleted1;
                    telephonySmsSendCompletedEventHandler handler3 = ((telephonySmsSendCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    telephonySmsSendCompleted1 = System.Threading.Interlocked.CompareExchange(ref this.ve, handler3, handler2);
                }
                while ((object.ReferenceEquals(telephonySmsSendCompleted1, handler2) == false));
            }
        }
    }
}
