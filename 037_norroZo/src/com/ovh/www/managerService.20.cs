/*
 * Adds sixteen completion events to the partial SOAP client class managerService, which derives
 * from SoapHttpClientProtocol. Each event keeps its handler list in its own variable, from qk
 * through qz. The add and remove accessors all follow one lock-free pattern. Each accessor reads
 * the current delegate, builds a new one with Delegate.Combine or Delegate.Remove, and publishes
 * it with Interlocked.CompareExchange. If another thread changed the list in between, the accessor
 * retries. Because each event uses separate storage, subscribing to one event never contends with
 * another. Warning 1591, for missing XML documentation on public members, is disabled for the file
 * and restored at the end.
 */
#pragma warning disable 1591

namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event dedicatedHardRebootStatusCompletedEventHandler dedicatedHardRebootStatusCompleted {
            // Subscribing takes a snapshot of the current list and combines the new handler onto
            // that snapshot. It then swaps the result in only if the list still holds the
            // snapshot. Otherwise it repeats with whatever the list holds now, until one swap
            // lands.
            add {
                // This first read needs no lock. If it is already stale, the compare-exchange
                // below fails and the loop simply makes one more pass with the fresh value.
                dedicatedHardRebootStatusCompletedEventHandler dedicatedHardRebootStatusCompletedEventHandler1 = this.qk;
                dedicatedHardRebootStatusCompletedEventHandler dedicatedHardRebootStatusCompletedEventHandler2;
                do {
                    // The second variable holds the snapshot for this pass. The first variable is
                    // overwritten below by the compare-exchange result, so the two must stay
                    // separate for the loop test to mean anything.
                    dedicatedHardRebootStatusCompletedEventHandler2 = dedicatedHardRebootStatusCompletedEventHandler1;
                    // When the snapshot is null, meaning no subscribers yet, Combine returns value
                    // itself. The very first subscription therefore stores the caller's delegate
                    // directly.
                    dedicatedHardRebootStatusCompletedEventHandler dedicatedHardRebootStatusCompletedEventHandler3 = ((dedicatedHardRebootStatusCompletedEventHandler)(System.Delegate.Combine(dedicatedHardRebootStatusCompletedEventHandler2, value)));
                    // CompareExchange writes the new list only if qk still references the
                    // snapshot. Either way it returns what qk held just before the call, and the
                    // loop test compares that against the snapshot.
                    dedicatedHardRebootStatusCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qk, dedicatedHardRebootStatusCompletedEventHandler3, dedicatedHardRebootStatusCompletedEventHandler2);
                }
                    while (((object)dedicatedHardRebootStatusCompletedEventHandler1 != (object)dedicatedHardRebootStatusCompletedEventHandler2));
            }
            // Unsubscribing uses the same snapshot-and-retry loop. The only difference is that it
            // builds the new list with Delegate.Remove instead of Combine.
            remove {
                dedicatedHardRebootStatusCompletedEventHandler dedicatedHardRebootStatusCompletedEventHandler1 = this.qk;
                dedicatedHardRebootStatusCompletedEventHandler dedicatedHardRebootStatusCompletedEventHandler2;
                do {
                    dedicatedHardRebootStatusCompletedEventHandler2 = dedicatedHardRebootStatusCompletedEventHandler1;
                    // Remove drops the last occurrence of value. If value is not in the list,
                    // Remove returns the snapshot itself, so the swap stores the same reference
                    // and the loop exits after one pass.
                    dedicatedHardRebootStatusCompletedEventHandler dedicatedHardRebootStatusCompletedEventHandler3 = ((dedicatedHardRebootStatusCompletedEventHandler)(System.Delegate.Remove(dedicatedHardRebootStatusCompletedEventHandler2, value)));
                    dedicatedHardRebootStatusCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qk, dedicatedHardRebootStatusCompletedEventHandler3, dedicatedHardRebootStatusCompletedEventHandler2);
                }
                    while (((object)dedicatedHardRebootStatusCompletedEventHandler1 != (object)dedicatedHardRebootStatusCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event domainInfoCompletedEventHandler domainInfoCompleted {
            // Consider a race where threads A and B both subscribe while the list is null. B swaps
            // in [B] first. A's swap then finds [B], not null, and fails. A retries against [B]
            // and stores [B, A], so neither subscription is lost.
            add {
                domainInfoCompletedEventHandler domainInfoCompletedEventHandler1 = this.ql;
                domainInfoCompletedEventHandler domainInfoCompletedEventHandler2;
                do {
                    domainInfoCompletedEventHandler2 = domainInfoCompletedEventHandler1;
                    // Combine appends value after the handlers already in the snapshot. Invocation
                    // therefore follows subscription order.
                    domainInfoCompletedEventHandler domainInfoCompletedEventHandler3 = ((domainInfoCompletedEventHandler)(System.Delegate.Combine(domainInfoCompletedEventHandler2, value)));
                    // On failure, the returned reference becomes the next pass's snapshot at the
                    // top of the loop. This avoids another read of ql.
                    domainInfoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.ql, domainInfoCompletedEventHandler3, domainInfoCompletedEventHandler2);
                }
                    while (((object)domainInfoCompletedEventHandler1 != (object)domainInfoCompletedEventHandler2));
            }
            // Removing the only remaining handler makes Delegate.Remove return null. The list then
            // returns to its empty state, and a later add starts fresh from null.
            remove {
                domainInfoCompletedEventHandler domainInfoCompletedEventHandler1 = this.ql;
                domainInfoCompletedEventHandler domainInfoCompletedEventHandler2;
                do {
                    domainInfoCompletedEventHandler2 = domainInfoCompletedEventHandler1;
                    // Take the list [h1, h2, h1] and remove h1. The result is [h1, h2], because
                    // only the last match goes. A handler subscribed twice needs two removals.
                    domainInfoCompletedEventHandler domainInfoCompletedEventHandler3 = ((domainInfoCompletedEventHandler)(System.Delegate.Remove(domainInfoCompletedEventHandler2, value)));
                    domainInfoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.ql, domainInfoCompletedEventHandler3, domainInfoCompletedEventHandler2);
                }
                    while (((object)domainInfoCompletedEventHandler1 != (object)domainInfoCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event dedicatedGetServiceMonitoringItemCompletedEventHandler dedicatedGetServiceMonitoringItemCompleted {
            // Nothing here rejects duplicates. Adding the same handler twice puts it in the list
            // twice, and it runs twice per raise.
            add {
                dedicatedGetServiceMonitoringItemCompletedEventHandler dedicatedGetServiceMonitoringItemCompletedEventHandler1 = this.qm;
                dedicatedGetServiceMonitoringItemCompletedEventHandler dedicatedGetServiceMonitoringItemCompletedEventHandler2;
                do {
                    dedicatedGetServiceMonitoringItemCompletedEventHandler2 = dedicatedGetServiceMonitoringItemCompletedEventHandler1;
                    // A null value makes Combine return the snapshot unchanged. The
                    // compare-exchange then writes back the identical reference and the loop ends,
                    // leaving the list as it was.
                    dedicatedGetServiceMonitoringItemCompletedEventHandler dedicatedGetServiceMonitoringItemCompletedEventHandler3 = ((dedicatedGetServiceMonitoringItemCompletedEventHandler)(System.Delegate.Combine(dedicatedGetServiceMonitoringItemCompletedEventHandler2, value)));
                    dedicatedGetServiceMonitoringItemCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qm, dedicatedGetServiceMonitoringItemCompletedEventHandler3, dedicatedGetServiceMonitoringItemCompletedEventHandler2);
                }
                    while (((object)dedicatedGetServiceMonitoringItemCompletedEventHandler1 != (object)dedicatedGetServiceMonitoringItemCompletedEventHandler2));
            }
            // A null value makes Delegate.Remove return the snapshot unchanged, so this accessor
            // completes without altering qm.
            remove {
                dedicatedGetServiceMonitoringItemCompletedEventHandler dedicatedGetServiceMonitoringItemCompletedEventHandler1 = this.qm;
                dedicatedGetServiceMonitoringItemCompletedEventHandler dedicatedGetServiceMonitoringItemCompletedEventHandler2;
                do {
                    dedicatedGetServiceMonitoringItemCompletedEventHandler2 = dedicatedGetServiceMonitoringItemCompletedEventHandler1;
                    dedicatedGetServiceMonitoringItemCompletedEventHandler dedicatedGetServiceMonitoringItemCompletedEventHandler3 = ((dedicatedGetServiceMonitoringItemCompletedEventHandler)(System.Delegate.Remove(dedicatedGetServiceMonitoringItemCompletedEventHandler2, value)));
                    // The loop test below casts both sides to object, so reference identity
                    // decides whether the swap happened. Delegate equality compares invocation
                    // lists, and a distinct-but-equal list found in qm would end the loop with
                    // nothing written, silently dropping this change.
                    dedicatedGetServiceMonitoringItemCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qm, dedicatedGetServiceMonitoringItemCompletedEventHandler3, dedicatedGetServiceMonitoringItemCompletedEventHandler2);
                }
                    while (((object)dedicatedGetServiceMonitoringItemCompletedEventHandler1 != (object)dedicatedGetServiceMonitoringItemCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event telephonyNicGetSipDomainCompletedEventHandler telephonyNicGetSipDomainCompleted {
            // Delegates are immutable, and Combine always builds a new one. Code that already
            // holds the old reference from qn keeps a consistent list, unaffected by later
            // subscriptions.
            add {
                telephonyNicGetSipDomainCompletedEventHandler telephonyNicGetSipDomainCompletedEventHandler1 = this.qn;
                telephonyNicGetSipDomainCompletedEventHandler telephonyNicGetSipDomainCompletedEventHandler2;
                do {
                    telephonyNicGetSipDomainCompletedEventHandler2 = telephonyNicGetSipDomainCompletedEventHandler1;
                    // Combine returns the base Delegate type. Both operands here have the same
                    // handler type, so the result can be cast back to it.
                    telephonyNicGetSipDomainCompletedEventHandler telephonyNicGetSipDomainCompletedEventHandler3 = ((telephonyNicGetSipDomainCompletedEventHandler)(System.Delegate.Combine(telephonyNicGetSipDomainCompletedEventHandler2, value)));
                    telephonyNicGetSipDomainCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qn, telephonyNicGetSipDomainCompletedEventHandler3, telephonyNicGetSipDomainCompletedEventHandler2);
                }
                    while (((object)telephonyNicGetSipDomainCompletedEventHandler1 != (object)telephonyNicGetSipDomainCompletedEventHandler2));
            }
            // The remove path for qn mirrors the add path above. Only the combining call differs.
            remove {
                telephonyNicGetSipDomainCompletedEventHandler telephonyNicGetSipDomainCompletedEventHandler1 = this.qn;
                telephonyNicGetSipDomainCompletedEventHandler telephonyNicGetSipDomainCompletedEventHandler2;
                do {
                    telephonyNicGetSipDomainCompletedEventHandler2 = telephonyNicGetSipDomainCompletedEventHandler1;
                    // If another thread subscribed after the snapshot, this swap fails. The
                    // removal is then recomputed against the newer list, so that thread's handler
                    // survives.
                    telephonyNicGetSipDomainCompletedEventHandler telephonyNicGetSipDomainCompletedEventHandler3 = ((telephonyNicGetSipDomainCompletedEventHandler)(System.Delegate.Remove(telephonyNicGetSipDomainCompletedEventHandler2, value)));
                    telephonyNicGetSipDomainCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qn, telephonyNicGetSipDomainCompletedEventHandler3, telephonyNicGetSipDomainCompletedEventHandler2);
                }
                    while (((object)telephonyNicGetSipDomainCompletedEventHandler1 != (object)telephonyNicGetSipDomainCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event telephonyGetClosureEventsAsICSCompletedEventHandler telephonyGetClosureEventsAsICSCompleted {
            // Subscribers to this event go into qo. Concurrent adds and removes each either commit
            // atomically or retry, so the list never reflects a half-applied change.
            add {
                telephonyGetClosureEventsAsICSCompletedEventHandler telephonyGetClosureEventsAsICSCompletedEventHandler1 = this.qo;
                telephonyGetClosureEventsAsICSCompletedEventHandler telephonyGetClosureEventsAsICSCompletedEventHandler2;
                do {
                    telephonyGetClosureEventsAsICSCompletedEventHandler2 = telephonyGetClosureEventsAsICSCompletedEventHandler1;
                    // The new list is built from the local snapshot, not from qo, so a concurrent
                    // write cannot change the input partway through.
                    telephonyGetClosureEventsAsICSCompletedEventHandler telephonyGetClosureEventsAsICSCompletedEventHandler3 = ((telephonyGetClosureEventsAsICSCompletedEventHandler)(System.Delegate.Combine(telephonyGetClosureEventsAsICSCompletedEventHandler2, value)));
                    telephonyGetClosureEventsAsICSCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qo, telephonyGetClosureEventsAsICSCompletedEventHandler3, telephonyGetClosureEventsAsICSCompletedEventHandler2);
                }
                    while (((object)telephonyGetClosureEventsAsICSCompletedEventHandler1 != (object)telephonyGetClosureEventsAsICSCompletedEventHandler2));
            }
            // The remove accessor uses the same retry loop as add, with Delegate.Remove in place
            // of Combine.
            remove {
                telephonyGetClosureEventsAsICSCompletedEventHandler telephonyGetClosureEventsAsICSCompletedEventHandler1 = this.qo;
                telephonyGetClosureEventsAsICSCompletedEventHandler telephonyGetClosureEventsAsICSCompletedEventHandler2;
                do {
                    telephonyGetClosureEventsAsICSCompletedEventHandler2 = telephonyGetClosureEventsAsICSCompletedEventHandler1;
                    telephonyGetClosureEventsAsICSCompletedEventHandler telephonyGetClosureEventsAsICSCompletedEventHandler3 = ((telephonyGetClosureEventsAsICSCompletedEventHandler)(System.Delegate.Remove(telephonyGetClosureEventsAsICSCompletedEventHandler2, value)));
                    // A successful swap returns the snapshot itself, which makes the loop test
                    // false and ends the loop.
                    telephonyGetClosureEventsAsICSCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qo, telephonyGetClosureEventsAsICSCompletedEventHandler3, telephonyGetClosureEventsAsICSCompletedEventHandler2);
                }
                    while (((object)telephonyGetClosureEventsAsICSCompletedEventHandler1 != (object)telephonyGetClosureEventsAsICSCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event telephonySmsUserCreditLeftCompletedEventHandler telephonySmsUserCreditLeftCompleted {
            // This accessor adds to qp with the same compare-and-swap loop. Retries happen only
            // when another add or remove on this same event commits first.
            add {
                telephonySmsUserCreditLeftCompletedEventHandler telephonySmsUserCreditLeftCompletedEventHandler1 = this.qp;
                telephonySmsUserCreditLeftCompletedEventHandler telephonySmsUserCreditLeftCompletedEventHandler2;
                do {
                    telephonySmsUserCreditLeftCompletedEventHandler2 = telephonySmsUserCreditLeftCompletedEventHandler1;
                    // Adding a multicast delegate appends its whole invocation list. For example,
                    // [a] combined with [b, c] gives [a, b, c].
                    telephonySmsUserCreditLeftCompletedEventHandler telephonySmsUserCreditLeftCompletedEventHandler3 = ((telephonySmsUserCreditLeftCompletedEventHandler)(System.Delegate.Combine(telephonySmsUserCreditLeftCompletedEventHandler2, value)));
                    telephonySmsUserCreditLeftCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qp, telephonySmsUserCreditLeftCompletedEventHandler3, telephonySmsUserCreditLeftCompletedEventHandler2);
                }
                    while (((object)telephonySmsUserCreditLeftCompletedEventHandler1 != (object)telephonySmsUserCreditLeftCompletedEventHandler2));
            }
            // Removing from qp uses the same retry loop as the add path above.
            remove {
                telephonySmsUserCreditLeftCompletedEventHandler telephonySmsUserCreditLeftCompletedEventHandler1 = this.qp;
                telephonySmsUserCreditLeftCompletedEventHandler telephonySmsUserCreditLeftCompletedEventHandler2;
                do {
                    telephonySmsUserCreditLeftCompletedEventHandler2 = telephonySmsUserCreditLeftCompletedEventHandler1;
                    // A multicast value is removed only if its whole list appears as a contiguous
                    // run. For example, removing [b, c] from [a, b, c] leaves [a], but removing
                    // [a, c] leaves the list unchanged.
                    telephonySmsUserCreditLeftCompletedEventHandler telephonySmsUserCreditLeftCompletedEventHandler3 = ((telephonySmsUserCreditLeftCompletedEventHandler)(System.Delegate.Remove(telephonySmsUserCreditLeftCompletedEventHandler2, value)));
                    telephonySmsUserCreditLeftCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qp, telephonySmsUserCreditLeftCompletedEventHandler3, telephonySmsUserCreditLeftCompletedEventHandler2);
                }
                    while (((object)telephonySmsUserCreditLeftCompletedEventHandler1 != (object)telephonySmsUserCreditLeftCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event telephonyPortabilityOrderCompletedEventHandler telephonyPortabilityOrderCompleted {
            // Subscribing to this event updates qq lock-free. This accessor may be called from any
            // thread.
            add {
                telephonyPortabilityOrderCompletedEventHandler telephonyPortabilityOrderCompletedEventHandler1 = this.qq;
                telephonyPortabilityOrderCompletedEventHandler telephonyPortabilityOrderCompletedEventHandler2;
                do {
                    telephonyPortabilityOrderCompletedEventHandler2 = telephonyPortabilityOrderCompletedEventHandler1;
                    telephonyPortabilityOrderCompletedEventHandler telephonyPortabilityOrderCompletedEventHandler3 = ((telephonyPortabilityOrderCompletedEventHandler)(System.Delegate.Combine(telephonyPortabilityOrderCompletedEventHandler2, value)));
                    // Under contention, each failed pass costs one new Combine allocation. The
                    // loop ends once no other writer intervenes between the read and the swap.
                    telephonyPortabilityOrderCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qq, telephonyPortabilityOrderCompletedEventHandler3, telephonyPortabilityOrderCompletedEventHandler2);
                }
                    while (((object)telephonyPortabilityOrderCompletedEventHandler1 != (object)telephonyPortabilityOrderCompletedEventHandler2));
            }
            // Removal from qq follows the same retry pattern as the add accessor above.
            remove {
                telephonyPortabilityOrderCompletedEventHandler telephonyPortabilityOrderCompletedEventHandler1 = this.qq;
                telephonyPortabilityOrderCompletedEventHandler telephonyPortabilityOrderCompletedEventHandler2;
                do {
                    telephonyPortabilityOrderCompletedEventHandler2 = telephonyPortabilityOrderCompletedEventHandler1;
                    // Removing a handler that was never added, or was already removed, returns the
                    // snapshot unchanged. The call is then a no-op rather than an error.
                    telephonyPortabilityOrderCompletedEventHandler telephonyPortabilityOrderCompletedEventHandler3 = ((telephonyPortabilityOrderCompletedEventHandler)(System.Delegate.Remove(telephonyPortabilityOrderCompletedEventHandler2, value)));
                    telephonyPortabilityOrderCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qq, telephonyPortabilityOrderCompletedEventHandler3, telephonyPortabilityOrderCompletedEventHandler2);
                }
                    while (((object)telephonyPortabilityOrderCompletedEventHandler1 != (object)telephonyPortabilityOrderCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event passwordSoapiCompletedEventHandler passwordSoapiCompleted {
            // Handlers for this event are kept in qr, using the same snapshot, combine, and swap
            // loop as the other events.
            add {
                passwordSoapiCompletedEventHandler passwordSoapiCompletedEventHandler1 = this.qr;
                passwordSoapiCompletedEventHandler passwordSoapiCompletedEventHandler2;
                do {
                    passwordSoapiCompletedEventHandler2 = passwordSoapiCompletedEventHandler1;
                    passwordSoapiCompletedEventHandler passwordSoapiCompletedEventHandler3 = ((passwordSoapiCompletedEventHandler)(System.Delegate.Combine(passwordSoapiCompletedEventHandler2, value)));
                    // The swap and the loop test together make the update atomic. No other
                    // writer's change can fall between reading qr and replacing it.
                    passwordSoapiCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qr, passwordSoapiCompletedEventHandler3, passwordSoapiCompletedEventHandler2);
                }
                    while (((object)passwordSoapiCompletedEventHandler1 != (object)passwordSoapiCompletedEventHandler2));
            }
            // Unsubscribing from qr uses the same loop as subscribing.
            remove {
                passwordSoapiCompletedEventHandler passwordSoapiCompletedEventHandler1 = this.qr;
                passwordSoapiCompletedEventHandler passwordSoapiCompletedEventHandler2;
                do {
                    passwordSoapiCompletedEventHandler2 = passwordSoapiCompletedEventHandler1;
                    // After the last handler is removed, qr holds null again.
                    passwordSoapiCompletedEventHandler passwordSoapiCompletedEventHandler3 = ((passwordSoapiCompletedEventHandler)(System.Delegate.Remove(passwordSoapiCompletedEventHandler2, value)));
                    passwordSoapiCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qr, passwordSoapiCompletedEventHandler3, passwordSoapiCompletedEventHandler2);
                }
                    while (((object)passwordSoapiCompletedEventHandler1 != (object)passwordSoapiCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event nicCreateCompletedEventHandler nicCreateCompleted {
            // Subscriptions to this event accumulate in qs, appended in order.
            add {
                nicCreateCompletedEventHandler nicCreateCompletedEventHandler1 = this.qs;
                nicCreateCompletedEventHandler nicCreateCompletedEventHandler2;
                do {
                    nicCreateCompletedEventHandler2 = nicCreateCompletedEventHandler1;
                    // With a null snapshot, the result is value itself. Otherwise it is a new list
                    // with value at the end.
                    nicCreateCompletedEventHandler nicCreateCompletedEventHandler3 = ((nicCreateCompletedEventHandler)(System.Delegate.Combine(nicCreateCompletedEventHandler2, value)));
                    nicCreateCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qs, nicCreateCompletedEventHandler3, nicCreateCompletedEventHandler2);
                }
                    while (((object)nicCreateCompletedEventHandler1 != (object)nicCreateCompletedEventHandler2));
            }
            // Unsubscribing from qs uses the same retry loop as subscribing.
            remove {
                nicCreateCompletedEventHandler nicCreateCompletedEventHandler1 = this.qs;
                nicCreateCompletedEventHandler nicCreateCompletedEventHandler2;
                do {
                    nicCreateCompletedEventHandler2 = nicCreateCompletedEventHandler1;
                    // The write lands only if qs still references the snapshot. If not, the loop
                    // recomputes the removal from the value returned here.
                    nicCreateCompletedEventHandler nicCreateCompletedEventHandler3 = ((nicCreateCompletedEventHandler)(System.Delegate.Remove(nicCreateCompletedEventHandler2, value)));
                    nicCreateCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qs, nicCreateCompletedEventHandler3, nicCreateCompletedEventHandler2);
                }
                    while (((object)nicCreateCompletedEventHandler1 != (object)nicCreateCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event cmsRemoveCompletedEventHandler cmsRemoveCompleted {
            // Subscriptions for this event are stored in qt, using the same lock-free loop.
            add {
                cmsRemoveCompletedEventHandler cmsRemoveCompletedEventHandler1 = this.qt;
                cmsRemoveCompletedEventHandler cmsRemoveCompletedEventHandler2;
                do {
                    cmsRemoveCompletedEventHandler2 = cmsRemoveCompletedEventHandler1;
                    cmsRemoveCompletedEventHandler cmsRemoveCompletedEventHandler3 = ((cmsRemoveCompletedEventHandler)(System.Delegate.Combine(cmsRemoveCompletedEventHandler2, value)));
                    // Because the comparison is by reference, a list that merely looks the same
                    // does not count as unchanged. Only the exact snapshot object allows the
                    // write.
                    cmsRemoveCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qt, cmsRemoveCompletedEventHandler3, cmsRemoveCompletedEventHandler2);
                }
                    while (((object)cmsRemoveCompletedEventHandler1 != (object)cmsRemoveCompletedEventHandler2));
            }
            // Removal from qt mirrors the add accessor above.
            remove {
                cmsRemoveCompletedEventHandler cmsRemoveCompletedEventHandler1 = this.qt;
                cmsRemoveCompletedEventHandler cmsRemoveCompletedEventHandler2;
                do {
                    cmsRemoveCompletedEventHandler2 = cmsRemoveCompletedEventHandler1;
                    // The last matching occurrence of value is dropped, and earlier duplicates
                    // stay. An absent value leaves qt unchanged.
                    cmsRemoveCompletedEventHandler cmsRemoveCompletedEventHandler3 = ((cmsRemoveCompletedEventHandler)(System.Delegate.Remove(cmsRemoveCompletedEventHandler2, value)));
                    cmsRemoveCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qt, cmsRemoveCompletedEventHandler3, cmsRemoveCompletedEventHandler2);
                }
                    while (((object)cmsRemoveCompletedEventHandler1 != (object)cmsRemoveCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event telephonyVoicemailMailboxDeleteCompletedEventHandler telephonyVoicemailMailboxDeleteCompleted {
            // Handlers for this event go into qu, with the same lock-free loop.
            add {
                telephonyVoicemailMailboxDeleteCompletedEventHandler telephonyVoicemailMailboxDeleteCompletedEventHandler1 = this.qu;
                telephonyVoicemailMailboxDeleteCompletedEventHandler telephonyVoicemailMailboxDeleteCompletedEventHandler2;
                do {
                    telephonyVoicemailMailboxDeleteCompletedEventHandler2 = telephonyVoicemailMailboxDeleteCompletedEventHandler1;
                    // Combine leaves the snapshot untouched and returns a new list, so the
                    // snapshot stays valid to compare against in the next line.
                    telephonyVoicemailMailboxDeleteCompletedEventHandler telephonyVoicemailMailboxDeleteCompletedEventHandler3 = ((telephonyVoicemailMailboxDeleteCompletedEventHandler)(System.Delegate.Combine(telephonyVoicemailMailboxDeleteCompletedEventHandler2, value)));
                    telephonyVoicemailMailboxDeleteCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qu, telephonyVoicemailMailboxDeleteCompletedEventHandler3, telephonyVoicemailMailboxDeleteCompletedEventHandler2);
                }
                    while (((object)telephonyVoicemailMailboxDeleteCompletedEventHandler1 != (object)telephonyVoicemailMailboxDeleteCompletedEventHandler2));
            }
            // Unsubscribing from qu uses the same retry loop as subscribing.
            remove {
                telephonyVoicemailMailboxDeleteCompletedEventHandler telephonyVoicemailMailboxDeleteCompletedEventHandler1 = this.qu;
                telephonyVoicemailMailboxDeleteCompletedEventHandler telephonyVoicemailMailboxDeleteCompletedEventHandler2;
                do {
                    telephonyVoicemailMailboxDeleteCompletedEventHandler2 = telephonyVoicemailMailboxDeleteCompletedEventHandler1;
                    telephonyVoicemailMailboxDeleteCompletedEventHandler telephonyVoicemailMailboxDeleteCompletedEventHandler3 = ((telephonyVoicemailMailboxDeleteCompletedEventHandler)(System.Delegate.Remove(telephonyVoicemailMailboxDeleteCompletedEventHandler2, value)));
                    // A failed swap hands back the current qu. The next pass removes value from
                    // that newer list instead.
                    telephonyVoicemailMailboxDeleteCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qu, telephonyVoicemailMailboxDeleteCompletedEventHandler3, telephonyVoicemailMailboxDeleteCompletedEventHandler2);
                }
                    while (((object)telephonyVoicemailMailboxDeleteCompletedEventHandler1 != (object)telephonyVoicemailMailboxDeleteCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler sqlpriveMysqlDatabaseImportFromHostCompleted {
            // This accessor adds to qv using the shared lock-free pattern.
            add {
                sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler1 = this.qv;
                sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler2;
                do {
                    sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler2 = sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler1;
                    // The first handler added while qv is null is stored as-is. Each later one
                    // yields a new combined list.
                    sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler3 = ((sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler)(System.Delegate.Combine(sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler2, value)));
                    sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qv, sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler3, sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler2);
                }
                    while (((object)sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler1 != (object)sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler2));
            }
            // Removal from qv follows the same retry pattern as the add accessor above.
            remove {
                sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler1 = this.qv;
                sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler2;
                do {
                    sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler2 = sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler1;
                    // If value is absent, Remove returns the snapshot, the swap writes back the
                    // same reference, and the loop exits at once.
                    sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler3 = ((sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler)(System.Delegate.Remove(sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler2, value)));
                    sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qv, sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler3, sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler2);
                }
                    while (((object)sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler1 != (object)sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event billingInvoiceInfoCompletedEventHandler billingInvoiceInfoCompleted {
            // Handlers for this event are kept in qw, updated by the same retry loop.
            add {
                billingInvoiceInfoCompletedEventHandler billingInvoiceInfoCompletedEventHandler1 = this.qw;
                billingInvoiceInfoCompletedEventHandler billingInvoiceInfoCompletedEventHandler2;
                do {
                    billingInvoiceInfoCompletedEventHandler2 = billingInvoiceInfoCompletedEventHandler1;
                    billingInvoiceInfoCompletedEventHandler billingInvoiceInfoCompletedEventHandler3 = ((billingInvoiceInfoCompletedEventHandler)(System.Delegate.Combine(billingInvoiceInfoCompletedEventHandler2, value)));
                    // Suppose two subscribers race from the list [h]. One commits [h, x]. The
                    // other's swap then sees [h, x], not [h], fails, and retries to produce [h, x,
                    // y].
                    billingInvoiceInfoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qw, billingInvoiceInfoCompletedEventHandler3, billingInvoiceInfoCompletedEventHandler2);
                }
                    while (((object)billingInvoiceInfoCompletedEventHandler1 != (object)billingInvoiceInfoCompletedEventHandler2));
            }
            // Unsubscribing from qw uses the same loop as subscribing.
            remove {
                billingInvoiceInfoCompletedEventHandler billingInvoiceInfoCompletedEventHandler1 = this.qw;
                billingInvoiceInfoCompletedEventHandler billingInvoiceInfoCompletedEventHandler2;
                do {
                    billingInvoiceInfoCompletedEventHandler2 = billingInvoiceInfoCompletedEventHandler1;
                    // Only the last matching occurrence is removed. For example, removing h from
                    // [h, x, h] leaves [h, x].
                    billingInvoiceInfoCompletedEventHandler billingInvoiceInfoCompletedEventHandler3 = ((billingInvoiceInfoCompletedEventHandler)(System.Delegate.Remove(billingInvoiceInfoCompletedEventHandler2, value)));
                    billingInvoiceInfoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qw, billingInvoiceInfoCompletedEventHandler3, billingInvoiceInfoCompletedEventHandler2);
                }
                    while (((object)billingInvoiceInfoCompletedEventHandler1 != (object)billingInvoiceInfoCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event telephonyBillingAccountDelCompletedEventHandler telephonyBillingAccountDelCompleted {
            // This accessor adds to qx with the same lock-free loop.
            add {
                telephonyBillingAccountDelCompletedEventHandler telephonyBillingAccountDelCompletedEventHandler1 = this.qx;
                telephonyBillingAccountDelCompletedEventHandler telephonyBillingAccountDelCompletedEventHandler2;
                do {
                    telephonyBillingAccountDelCompletedEventHandler2 = telephonyBillingAccountDelCompletedEventHandler1;
                    telephonyBillingAccountDelCompletedEventHandler telephonyBillingAccountDelCompletedEventHandler3 = ((telephonyBillingAccountDelCompletedEventHandler)(System.Delegate.Combine(telephonyBillingAccountDelCompletedEventHandler2, value)));
                    // The loop runs until one swap commits. Each pass reads nothing extra, because
                    // the returned reference feeds the next snapshot.
                    telephonyBillingAccountDelCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qx, telephonyBillingAccountDelCompletedEventHandler3, telephonyBillingAccountDelCompletedEventHandler2);
                }
                    while (((object)telephonyBillingAccountDelCompletedEventHandler1 != (object)telephonyBillingAccountDelCompletedEventHandler2));
            }
            // Removal from qx mirrors the add accessor above.
            remove {
                telephonyBillingAccountDelCompletedEventHandler telephonyBillingAccountDelCompletedEventHandler1 = this.qx;
                telephonyBillingAccountDelCompletedEventHandler telephonyBillingAccountDelCompletedEventHandler2;
                do {
                    telephonyBillingAccountDelCompletedEventHandler2 = telephonyBillingAccountDelCompletedEventHandler1;
                    // Removing the sole handler returns null, so qx goes back to empty.
                    telephonyBillingAccountDelCompletedEventHandler telephonyBillingAccountDelCompletedEventHandler3 = ((telephonyBillingAccountDelCompletedEventHandler)(System.Delegate.Remove(telephonyBillingAccountDelCompletedEventHandler2, value)));
                    telephonyBillingAccountDelCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qx, telephonyBillingAccountDelCompletedEventHandler3, telephonyBillingAccountDelCompletedEventHandler2);
                }
                    while (((object)telephonyBillingAccountDelCompletedEventHandler1 != (object)telephonyBillingAccountDelCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event versionCompletedEventHandler versionCompleted {
            // Subscribers to this event are stored in qy, appended in order by the lock-free loop.
            add {
                versionCompletedEventHandler versionCompletedEventHandler1 = this.qy;
                versionCompletedEventHandler versionCompletedEventHandler2;
                do {
                    versionCompletedEventHandler2 = versionCompletedEventHandler1;
                    // Adding a null value leaves the snapshot unchanged. Adding the same handler
                    // again appends a second copy.
                    versionCompletedEventHandler versionCompletedEventHandler3 = ((versionCompletedEventHandler)(System.Delegate.Combine(versionCompletedEventHandler2, value)));
                    versionCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qy, versionCompletedEventHandler3, versionCompletedEventHandler2);
                }
                    while (((object)versionCompletedEventHandler1 != (object)versionCompletedEventHandler2));
            }
            // Unsubscribing from qy uses the same retry loop as subscribing.
            remove {
                versionCompletedEventHandler versionCompletedEventHandler1 = this.qy;
                versionCompletedEventHandler versionCompletedEventHandler2;
                do {
                    versionCompletedEventHandler2 = versionCompletedEventHandler1;
                    // Removing a null value, or a handler that is absent, returns the snapshot
                    // unchanged.
                    versionCompletedEventHandler versionCompletedEventHandler3 = ((versionCompletedEventHandler)(System.Delegate.Remove(versionCompletedEventHandler2, value)));
                    versionCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qy, versionCompletedEventHandler3, versionCompletedEventHandler2);
                }
                    while (((object)versionCompletedEventHandler1 != (object)versionCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event orderAccountCreditCompletedEventHandler orderAccountCreditCompleted {
            // Handlers for this event go into qz, using the same snapshot, combine, and swap
            // pattern as the other events.
            add {
                orderAccountCreditCompletedEventHandler orderAccountCreditCompletedEventHandler1 = this.qz;
                orderAccountCreditCompletedEventHandler orderAccountCreditCompletedEventHandler2;
                do {
                    orderAccountCreditCompletedEventHandler2 = orderAccountCreditCompletedEventHandler1;
                    // The combined list puts the new handler after the existing ones. For example,
                    // [a] plus b gives [a, b].
                    orderAccountCreditCompletedEventHandler orderAccountCreditCompletedEventHandler3 = ((orderAccountCreditCompletedEventHandler)(System.Delegate.Combine(orderAccountCreditCompletedEventHandler2, value)));
                    orderAccountCreditCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qz, orderAccountCreditCompletedEventHandler3, orderAccountCreditCompletedEventHandler2);
                }
                    while (((object)orderAccountCreditCompletedEventHandler1 != (object)orderAccountCreditCompletedEventHandler2));
            }
            // Removal from qz follows the same retry pattern as the add accessor above.
            remove {
                orderAccountCreditCompletedEventHandler orderAccountCreditCompletedEventHandler1 = this.qz;
                orderAccountCreditCompletedEventHandler orderAccountCreditCompletedEventHandler2;
                do {
                    orderAccountCreditCompletedEventHandler2 = orderAccountCreditCompletedEventHandler1;
                    // Only the last occurrence of value is taken out. The compare-exchange that
                    // follows commits the change only if qz has not moved since the snapshot.
                    orderAccountCreditCompletedEventHandler orderAccountCreditCompletedEventHandler3 = ((orderAccountCreditCompletedEventHandler)(System.Delegate.Remove(orderAccountCreditCompletedEventHandler2, value)));
                    orderAccountCreditCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.qz, orderAccountCreditCompletedEventHandler3, orderAccountCreditCompletedEventHandler2);
                }
                    while (((object)orderAccountCreditCompletedEventHandler1 != (object)orderAccountCreditCompletedEventHandler2));
            }
        }
    }
}
#pragma warning restore 1591
