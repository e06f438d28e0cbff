/*
 * Provides the subscribe and unsubscribe accessors for a set of completion events on a SOAP HTTP
 * client class (it derives from SoapHttpClientProtocol). Each event keeps its handlers in its own
 * private field of the matching delegate type, and no two events share a field. Every add and
 * remove uses the same lock-free steps: read the field, build a new delegate list with
 * Delegate.Combine or Delegate.Remove, then publish it with Interlocked.CompareExchange only if
 * the field still holds the value that was read. If another thread changed the field in between,
 * the exchange stores nothing and the loop rebuilds from the value it found.
 */
namespace norroZo.com.ovh.www {
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The handlers live in dp as one immutable multicast delegate. Subscribing or
        /// unsubscribing replaces that delegate with a new object instead of editing it, so any
        /// copy of dp taken earlier keeps a fixed, consistent list.
        /// </summary>
        public event databaseChangePasswordCompletedEventHandler databaseChangePasswordCompleted {
            // Runs for each += on the event. It takes no lock, so concurrent subscribers may each
            // go round the loop more than once, but none of them blocks.
            add {
                // Takes the starting snapshot. Inside the loop this variable then holds the latest
                // value seen in dp, because the exchange's return value is stored back into it.
                databaseChangePasswordCompletedEventHandler databaseChangePasswordCompleted2 = this.dp;
                // Holds the base this attempt's candidate is built from, so the exchange can check
                // that dp has not moved since.
                databaseChangePasswordCompletedEventHandler databaseChangePasswordCompleted3;
                do {
                    // Sets the base for this pass. On a retry it becomes the value the failed
                    // exchange found, so dp is not read a second time.
                    databaseChangePasswordCompleted3 = databaseChangePasswordCompleted2;
                    // Delegate.Combine appends value's invocation list after the current one and
                    // returns a new object. When dp is still null, as for the first subscriber,
                    // the result is value itself. The cast is needed because Combine returns plain
                    // System.Delegate.
                    databaseChangePasswordCompletedEventHandler databaseChangePasswordCompleted4 = ((databaseChangePasswordCompletedEventHandler)(System.Delegate.Combine(databaseChangePasswordCompleted3, value)));
                    // CompareExchange writes the candidate into dp only if dp still refers to the
                    // snapshot, and it returns whatever dp held at that moment. Example: dp holds
                    // A and this thread builds A+B, but another thread first stores A+C. The
                    // exchange writes nothing and returns A+C, so the retry builds A+C+B and
                    // stores that.
                    databaseChangePasswordCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dp, databaseChangePasswordCompleted4, databaseChangePasswordCompleted3);
                }
                while ((databaseChangePasswordCompleted2 != databaseChangePasswordCompleted3));
            }
            // Runs for each -= on the event and mirrors add, with Delegate.Remove in place of
            // Combine.
            remove {
                databaseChangePasswordCompletedEventHandler databaseChangePasswordCompleted2 = this.dp;
                databaseChangePasswordCompletedEventHandler databaseChangePasswordCompleted3;
                do {
                    databaseChangePasswordCompleted3 = databaseChangePasswordCompleted2;
                    // Delegate.Remove drops the last occurrence of value's invocation list: with
                    // dp holding A,B,A, removing A leaves A,B. If value is not subscribed, the
                    // current list comes back unchanged and the exchange writes the same object
                    // back. Removing the only handler yields null.
                    databaseChangePasswordCompletedEventHandler databaseChangePasswordCompleted4 = ((databaseChangePasswordCompletedEventHandler)(System.Delegate.Remove(databaseChangePasswordCompleted3, value)));
                    // A failed exchange means another add or remove got in first. The retry
                    // recomputes the removal against that newer list rather than writing over it.
                    databaseChangePasswordCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dp, databaseChangePasswordCompleted4, databaseChangePasswordCompleted3);
                }
                while ((databaseChangePasswordCompleted2 != databaseChangePasswordCompleted3));
            }
        }
        
        /// <summary>
        /// Uses the same pattern as the other events but with its own field dq, so contention on
        /// another event's field never makes these accessors retry.
        /// </summary>
        public event billingInvoiceListCompletedEventHandler billingInvoiceListCompleted {
            add {
                billingInvoiceListCompletedEventHandler billingInvoiceListCompleted2 = this.dq;
                billingInvoiceListCompletedEventHandler billingInvoiceListCompleted3;
                do {
                    billingInvoiceListCompleted3 = billingInvoiceListCompleted2;
                    // Invocation order follows subscription order: after subscribing A then B, dq
                    // calls A first and B second. Subscribing A twice puts it in the list twice,
                    // so it runs twice per raise.
                    billingInvoiceListCompletedEventHandler billingInvoiceListCompleted4 = ((billingInvoiceListCompletedEventHandler)(System.Delegate.Combine(billingInvoiceListCompleted3, value)));
                    // The exchange compares dq against the snapshot, not the candidate, so the
                    // write happens only while the snapshot is still in dq.
                    billingInvoiceListCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dq, billingInvoiceListCompleted4, billingInvoiceListCompleted3);
                }
                while ((billingInvoiceListCompleted2 != billingInvoiceListCompleted3));
            }
            remove {
                billingInvoiceListCompletedEventHandler billingInvoiceListCompleted2 = this.dq;
                billingInvoiceListCompletedEventHandler billingInvoiceListCompleted3;
                do {
                    billingInvoiceListCompleted3 = billingInvoiceListCompleted2;
                    // Removing from a null dq returns null, so unsubscribing before anyone has
                    // subscribed leaves the field empty without error.
                    billingInvoiceListCompletedEventHandler billingInvoiceListCompleted4 = ((billingInvoiceListCompletedEventHandler)(System.Delegate.Remove(billingInvoiceListCompleted3, value)));
                    billingInvoiceListCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dq, billingInvoiceListCompleted4, billingInvoiceListCompleted3);
                }
                while ((billingInvoiceListCompleted2 != billingInvoiceListCompleted3));
            }
        }
        
        /// <summary>
        /// Because dr only ever receives whole new delegate objects, a copy of dr read once and
        /// then invoked keeps a fixed list even while another thread is subscribing.
        /// </summary>
        public event telephonySetClosureEventsCompletedEventHandler telephonySetClosureEventsCompleted {
            add {
                telephonySetClosureEventsCompletedEventHandler telephonySetClosureEventsCompleted2 = this.dr;
                telephonySetClosureEventsCompletedEventHandler telephonySetClosureEventsCompleted3;
                do {
                    telephonySetClosureEventsCompleted3 = telephonySetClosureEventsCompleted2;
                    // A null value passed to += is ignored by Combine, which returns the current
                    // list. The exchange then stores that same reference, and the loop ends after
                    // one pass.
                    telephonySetClosureEventsCompletedEventHandler telephonySetClosureEventsCompleted4 = ((telephonySetClosureEventsCompletedEventHandler)(System.Delegate.Combine(telephonySetClosureEventsCompleted3, value)));
                    telephonySetClosureEventsCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dr, telephonySetClosureEventsCompleted4, telephonySetClosureEventsCompleted3);
                }
                while ((telephonySetClosureEventsCompleted2 != telephonySetClosureEventsCompleted3));
            }
            remove {
                telephonySetClosureEventsCompletedEventHandler telephonySetClosureEventsCompleted2 = this.dr;
                telephonySetClosureEventsCompletedEventHandler telephonySetClosureEventsCompleted3;
                do {
                    telephonySetClosureEventsCompleted3 = telephonySetClosureEventsCompleted2;
                    // When value is itself a multicast delegate, Remove takes it out only if its
                    // whole list appears contiguously. A,B,C minus B,C gives A, while A,B,C minus
                    // A,C leaves all three in place.
                    telephonySetClosureEventsCompletedEventHandler telephonySetClosureEventsCompleted4 = ((telephonySetClosureEventsCompletedEventHandler)(System.Delegate.Remove(telephonySetClosureEventsCompleted3, value)));
                    // Race during removal: dr holds A,B and this thread snapshots it to remove A,
                    // while another thread adds C. The exchange finds A,B,C and does not write, so
                    // the retry removes A from that list and stores B,C.
                    telephonySetClosureEventsCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dr, telephonySetClosureEventsCompleted4, telephonySetClosureEventsCompleted3);
                }
                while ((telephonySetClosureEventsCompleted2 != telephonySetClosureEventsCompleted3));
            }
        }
        
        /// <summary>
        /// Subscribing the same handler from two threads at once puts two entries in ds, one for
        /// each exchange that succeeds.
        /// </summary>
        public event telephonyNicSetSipDomainCompletedEventHandler telephonyNicSetSipDomainCompleted {
            add {
                telephonyNicSetSipDomainCompletedEventHandler telephonyNicSetSipDomainCompleted2 = this.ds;
                telephonyNicSetSipDomainCompletedEventHandler telephonyNicSetSipDomainCompleted3;
                do {
                    telephonyNicSetSipDomainCompleted3 = telephonyNicSetSipDomainCompleted2;
                    // The candidate is built outside any lock and may be discarded if the exchange
                    // fails. Discarding it costs nothing, because building it changed nothing
                    // shared.
                    telephonyNicSetSipDomainCompletedEventHandler telephonyNicSetSipDomainCompleted4 = ((telephonyNicSetSipDomainCompletedEventHandler)(System.Delegate.Combine(telephonyNicSetSipDomainCompleted3, value)));
                    // After a failed exchange this variable holds the current content of ds, so
                    // the next pass starts from it directly.
                    telephonyNicSetSipDomainCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ds, telephonyNicSetSipDomainCompleted4, telephonyNicSetSipDomainCompleted3);
                }
                while ((telephonyNicSetSipDomainCompleted2 != telephonyNicSetSipDomainCompleted3));
            }
            remove {
                telephonyNicSetSipDomainCompletedEventHandler telephonyNicSetSipDomainCompleted2 = this.ds;
                telephonyNicSetSipDomainCompletedEventHandler telephonyNicSetSipDomainCompleted3;
                do {
                    telephonyNicSetSipDomainCompleted3 = telephonyNicSetSipDomainCompleted2;
                    // Delegate.Remove with a null value returns the current list unchanged, so -=
                    // with null has no effect on ds.
                    telephonyNicSetSipDomainCompletedEventHandler telephonyNicSetSipDomainCompleted4 = ((telephonyNicSetSipDomainCompletedEventHandler)(System.Delegate.Remove(telephonyNicSetSipDomainCompleted3, value)));
                    telephonyNicSetSipDomainCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ds, telephonyNicSetSipDomainCompleted4, telephonyNicSetSipDomainCompleted3);
                }
                while ((telephonyNicSetSipDomainCompleted2 != telephonyNicSetSipDomainCompleted3));
            }
        }
        
        /// <summary>
        /// An empty subscriber list is represented by null in dt, and removing the final handler
        /// returns the field to null.
        /// </summary>
        public event globalAccessByNicCompletedEventHandler globalAccessByNicCompleted {
            add {
                globalAccessByNicCompletedEventHandler globalAccessByNicCompleted2 = this.dt;
                globalAccessByNicCompletedEventHandler globalAccessByNicCompleted3;
                do {
                    globalAccessByNicCompleted3 = globalAccessByNicCompleted2;
                    // First subscriber, traced: dt is null, so the snapshot is null and
                    // Combine(null, H) yields H. The exchange stores H because dt still matches
                    // null.
                    globalAccessByNicCompletedEventHandler globalAccessByNicCompleted4 = ((globalAccessByNicCompletedEventHandler)(System.Delegate.Combine(globalAccessByNicCompleted3, value)));
                    globalAccessByNicCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dt, globalAccessByNicCompleted4, globalAccessByNicCompleted3);
                }
                while ((globalAccessByNicCompleted2 != globalAccessByNicCompleted3));
            }
            remove {
                globalAccessByNicCompletedEventHandler globalAccessByNicCompleted2 = this.dt;
                globalAccessByNicCompletedEventHandler globalAccessByNicCompleted3;
                do {
                    globalAccessByNicCompleted3 = globalAccessByNicCompleted2;
                    // A handler subscribed twice loses one copy per -=. With dt holding H,H, the
                    // first removal leaves H and a second leaves null.
                    globalAccessByNicCompletedEventHandler globalAccessByNicCompleted4 = ((globalAccessByNicCompletedEventHandler)(System.Delegate.Remove(globalAccessByNicCompleted3, value)));
                    globalAccessByNicCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dt, globalAccessByNicCompleted4, globalAccessByNicCompleted3);
                }
                while ((globalAccessByNicCompleted2 != globalAccessByNicCompleted3));
            }
        }
        
        /// <summary>
        /// Each subscription stores a delegate in du, which keeps the handler's target object
        /// reachable from this client until the handler is removed.
        /// </summary>
        public event dedicatedNetbootGetRescueEmailCompletedEventHandler dedicatedNetbootGetRescueEmailCompleted {
            add {
                dedicatedNetbootGetRescueEmailCompletedEventHandler dedicatedNetbootGetRescueEmailCompleted2 = this.du;
                dedicatedNetbootGetRescueEmailCompletedEventHandler dedicatedNetbootGetRescueEmailCompleted3;
                do {
                    dedicatedNetbootGetRescueEmailCompleted3 = dedicatedNetbootGetRescueEmailCompleted2;
                    // The cast cannot fail here: both operands are of this handler type or null,
                    // so Combine returns that type or null.
                    dedicatedNetbootGetRescueEmailCompletedEventHandler dedicatedNetbootGetRescueEmailCompleted4 = ((dedicatedNetbootGetRescueEmailCompletedEventHandler)(System.Delegate.Combine(dedicatedNetbootGetRescueEmailCompleted3, value)));
                    // CompareExchange swaps the whole delegate reference in one atomic step, so no
                    // thread can observe a half-updated du.
                    dedicatedNetbootGetRescueEmailCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.du, dedicatedNetbootGetRescueEmailCompleted4, dedicatedNetbootGetRescueEmailCompleted3);
                }
                while ((dedicatedNetbootGetRescueEmailCompleted2 != dedicatedNetbootGetRescueEmailCompleted3));
            }
            remove {
                dedicatedNetbootGetRescueEmailCompletedEventHandler dedicatedNetbootGetRescueEmailCompleted2 = this.du;
                dedicatedNetbootGetRescueEmailCompletedEventHandler dedicatedNetbootGetRescueEmailCompleted3;
                do {
                    dedicatedNetbootGetRescueEmailCompleted3 = dedicatedNetbootGetRescueEmailCompleted2;
                    // Removal matches by delegate equality. A handler built from the same method
                    // and target as a subscribed one removes it even when it is a different
                    // delegate instance.
                    dedicatedNetbootGetRescueEmailCompletedEventHandler dedicatedNetbootGetRescueEmailCompleted4 = ((dedicatedNetbootGetRescueEmailCompletedEventHandler)(System.Delegate.Remove(dedicatedNetbootGetRescueEmailCompleted3, value)));
                    dedicatedNetbootGetRescueEmailCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.du, dedicatedNetbootGetRescueEmailCompleted4, dedicatedNetbootGetRescueEmailCompleted3);
                }
                while ((dedicatedNetbootGetRescueEmailCompleted2 != dedicatedNetbootGetRescueEmailCompleted3));
            }
        }
        
        /// <summary>
        /// The accessors touch only dv and the value passed in, so adding or removing here has no
        /// effect on any other event's subscribers.
        /// </summary>
        public event ticketListIncidentsByDomainCompletedEventHandler ticketListIncidentsByDomainCompleted {
            add {
                ticketListIncidentsByDomainCompletedEventHandler ticketListIncidentsByDomainCompleted2 = this.dv;
                ticketListIncidentsByDomainCompletedEventHandler ticketListIncidentsByDomainCompleted3;
                do {
                    ticketListIncidentsByDomainCompleted3 = ticketListIncidentsByDomainCompleted2;
                    // Growth, traced: dv holds H1, adding H2 gives H1,H2, then adding H3 gives
                    // H1,H2,H3. Each step creates a fresh object and leaves the older ones
                    // untouched for any code still holding them.
                    ticketListIncidentsByDomainCompletedEventHandler ticketListIncidentsByDomainCompleted4 = ((ticketListIncidentsByDomainCompletedEventHandler)(System.Delegate.Combine(ticketListIncidentsByDomainCompleted3, value)));
                    // If no other thread touches dv, the exchange succeeds on the first pass and
                    // returns the snapshot itself, which ends the loop.
                    ticketListIncidentsByDomainCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dv, ticketListIncidentsByDomainCompleted4, ticketListIncidentsByDomainCompleted3);
                }
                while ((ticketListIncidentsByDomainCompleted2 != ticketListIncidentsByDomainCompleted3));
            }
            remove {
                ticketListIncidentsByDomainCompletedEventHandler ticketListIncidentsByDomainCompleted2 = this.dv;
                ticketListIncidentsByDomainCompletedEventHandler ticketListIncidentsByDomainCompleted3;
                do {
                    ticketListIncidentsByDomainCompleted3 = ticketListIncidentsByDomainCompleted2;
                    // Removing a middle handler keeps the others in order: A,B,C minus B gives
                    // A,C.
                    ticketListIncidentsByDomainCompletedEventHandler ticketListIncidentsByDomainCompleted4 = ((ticketListIncidentsByDomainCompletedEventHandler)(System.Delegate.Remove(ticketListIncidentsByDomainCompleted3, value)));
                    ticketListIncidentsByDomainCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dv, ticketListIncidentsByDomainCompleted4, ticketListIncidentsByDomainCompleted3);
                }
                while ((ticketListIncidentsByDomainCompleted2 != ticketListIncidentsByDomainCompleted3));
            }
        }
        
        /// <summary>
        /// The do-while body runs at least once, so even an uncontended subscription performs
        /// exactly one exchange on dw.
        /// </summary>
        public event telephonySmsMultiSendCompletedEventHandler telephonySmsMultiSendCompleted {
            add {
                telephonySmsMultiSendCompletedEventHandler telephonySmsMultiSendCompleted2 = this.dw;
                telephonySmsMultiSendCompletedEventHandler telephonySmsMultiSendCompleted3;
                do {
                    telephonySmsMultiSendCompleted3 = telephonySmsMultiSendCompleted2;
                    // Combine copies the invocation list into the new delegate, so the cost of
                    // each attempt grows with the number of handlers already in dw.
                    telephonySmsMultiSendCompletedEventHandler telephonySmsMultiSendCompleted4 = ((telephonySmsMultiSendCompletedEventHandler)(System.Delegate.Combine(telephonySmsMultiSendCompleted3, value)));
                    // The loop ends only when the exchange reports that dw still held the snapshot
                    // it was built from, which is the pass where the candidate was stored.
                    telephonySmsMultiSendCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dw, telephonySmsMultiSendCompleted4, telephonySmsMultiSendCompleted3);
                }
                while ((telephonySmsMultiSendCompleted2 != telephonySmsMultiSendCompleted3));
            }
            remove {
                telephonySmsMultiSendCompletedEventHandler telephonySmsMultiSendCompleted2 = this.dw;
                telephonySmsMultiSendCompletedEventHandler telephonySmsMultiSendCompleted3;
                do {
                    telephonySmsMultiSendCompleted3 = telephonySmsMultiSendCompleted2;
                    // Unsubscribing a handler that was never added computes a list identical to
                    // the snapshot. The exchange then stores the same reference and dw is
                    // effectively unchanged.
                    telephonySmsMultiSendCompletedEventHandler telephonySmsMultiSendCompleted4 = ((telephonySmsMultiSendCompletedEventHandler)(System.Delegate.Remove(telephonySmsMultiSendCompleted3, value)));
                    telephonySmsMultiSendCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dw, telephonySmsMultiSendCompleted4, telephonySmsMultiSendCompleted3);
                }
                while ((telephonySmsMultiSendCompleted2 != telephonySmsMultiSendCompleted3));
            }
        }
        
        /// <summary>
        /// Handlers are kept in dx and updated by the same read, rebuild and exchange steps as
        /// every other event here.
        /// </summary>
        public event serviceListPaginatedCompletedEventHandler serviceListPaginatedCompleted {
            add {
                serviceListPaginatedCompletedEventHandler serviceListPaginatedCompleted2 = this.dx;
                serviceListPaginatedCompletedEventHandler serviceListPaginatedCompleted3;
                do {
                    serviceListPaginatedCompleted3 = serviceListPaginatedCompleted2;
                    // With dx holding A and value being the multicast B,C, Combine produces A,B,C
                    // in that order.
                    serviceListPaginatedCompletedEventHandler serviceListPaginatedCompleted4 = ((serviceListPaginatedCompletedEventHandler)(System.Delegate.Combine(serviceListPaginatedCompleted3, value)));
                    // Only this exchange writes to dx; the locals are private to this call, so a
                    // failed pass leaves no trace behind.
                    serviceListPaginatedCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dx, serviceListPaginatedCompleted4, serviceListPaginatedCompleted3);
                }
                while ((serviceListPaginatedCompleted2 != serviceListPaginatedCompleted3));
            }
            remove {
                serviceListPaginatedCompletedEventHandler serviceListPaginatedCompleted2 = this.dx;
                serviceListPaginatedCompletedEventHandler serviceListPaginatedCompleted3;
                do {
                    serviceListPaginatedCompleted3 = serviceListPaginatedCompleted2;
                    // Removing from dx never raises an error for an absent handler; Remove just
                    // returns the list it was given.
                    serviceListPaginatedCompletedEventHandler serviceListPaginatedCompleted4 = ((serviceListPaginatedCompletedEventHandler)(System.Delegate.Remove(serviceListPaginatedCompleted3, value)));
                    serviceListPaginatedCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dx, serviceListPaginatedCompleted4, serviceListPaginatedCompleted3);
                }
                while ((serviceListPaginatedCompleted2 != serviceListPaginatedCompleted3));
            }
        }
        
        /// <summary>
        /// The add and remove accessors for dy mirror each other, so a += followed by the matching
        /// -= restores the same invocation list as before.
        /// </summary>
        public event dedicatedRtmListBackdoorCompletedEventHandler dedicatedRtmListBackdoorCompleted {
            add {
                dedicatedRtmListBackdoorCompletedEventHandler dedicatedRtmListBackdoorCompleted2 = this.dy;
                dedicatedRtmListBackdoorCompletedEventHandler dedicatedRtmListBackdoorCompleted3;
                do {
                    dedicatedRtmListBackdoorCompleted3 = dedicatedRtmListBackdoorCompleted2;
                    // If dy already held handlers, value's handlers run after them, because
                    // Combine puts its first operand's list first.
                    dedicatedRtmListBackdoorCompletedEventHandler dedicatedRtmListBackdoorCompleted4 = ((dedicatedRtmListBackdoorCompletedEventHandler)(System.Delegate.Combine(dedicatedRtmListBackdoorCompleted3, value)));
                    // A failed exchange here costs only another Combine on the newer value; no
                    // lock is held while the loop repeats.
                    dedicatedRtmListBackdoorCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dy, dedicatedRtmListBackdoorCompleted4, dedicatedRtmListBackdoorCompleted3);
                }
                while ((dedicatedRtmListBackdoorCompleted2 != dedicatedRtmListBackdoorCompleted3));
            }
            remove {
                dedicatedRtmListBackdoorCompletedEventHandler dedicatedRtmListBackdoorCompleted2 = this.dy;
                dedicatedRtmListBackdoorCompletedEventHandler dedicatedRtmListBackdoorCompleted3;
                do {
                    dedicatedRtmListBackdoorCompleted3 = dedicatedRtmListBackdoorCompleted2;
                    // If value appears twice in dy, only the later copy is removed: H,X,H minus H
                    // gives H,X.
                    dedicatedRtmListBackdoorCompletedEventHandler dedicatedRtmListBackdoorCompleted4 = ((dedicatedRtmListBackdoorCompletedEventHandler)(System.Delegate.Remove(dedicatedRtmListBackdoorCompleted3, value)));
                    dedicatedRtmListBackdoorCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dy, dedicatedRtmListBackdoorCompleted4, dedicatedRtmListBackdoorCompleted3);
                }
                while ((dedicatedRtmListBackdoorCompleted2 != dedicatedRtmListBackdoorCompleted3));
            }
        }
        
        /// <summary>
        /// Every change to dz swaps in a fresh delegate object, so readers never see a list being
        /// edited in place.
        /// </summary>
        public event telephonySmsUserAddCsvAttachmentCompletedEventHandler telephonySmsUserAddCsvAttachmentCompleted {
            add {
                telephonySmsUserAddCsvAttachmentCompletedEventHandler telephonySmsUserAddCsvAttachmentCompleted2 = this.dz;
                telephonySmsUserAddCsvAttachmentCompletedEventHandler telephonySmsUserAddCsvAttachmentCompleted3;
                do {
                    telephonySmsUserAddCsvAttachmentCompleted3 = telephonySmsUserAddCsvAttachmentCompleted2;
                    // For a first subscriber the candidate is value itself, so dz ends up holding
                    // the caller's own delegate instance.
                    telephonySmsUserAddCsvAttachmentCompletedEventHandler telephonySmsUserAddCsvAttachmentCompleted4 = ((telephonySmsUserAddCsvAttachmentCompletedEventHandler)(System.Delegate.Combine(telephonySmsUserAddCsvAttachmentCompleted3, value)));
                    // The returned value is compared with the snapshot to decide whether another
                    // pass is needed, and it becomes the next snapshot if so.
                    telephonySmsUserAddCsvAttachmentCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dz, telephonySmsUserAddCsvAttachmentCompleted4, telephonySmsUserAddCsvAttachmentCompleted3);
                }
                while ((telephonySmsUserAddCsvAttachmentCompleted2 != telephonySmsUserAddCsvAttachmentCompleted3));
            }
            remove {
                telephonySmsUserAddCsvAttachmentCompletedEventHandler telephonySmsUserAddCsvAttachmentCompleted2 = this.dz;
                telephonySmsUserAddCsvAttachmentCompletedEventHandler telephonySmsUserAddCsvAttachmentCompleted3;
                do {
                    telephonySmsUserAddCsvAttachmentCompleted3 = telephonySmsUserAddCsvAttachmentCompleted2;
                    // Removing the sole handler turns dz back to null. A later += then starts
                    // again from an empty list.
                    telephonySmsUserAddCsvAttachmentCompletedEventHandler telephonySmsUserAddCsvAttachmentCompleted4 = ((telephonySmsUserAddCsvAttachmentCompletedEventHandler)(System.Delegate.Remove(telephonySmsUserAddCsvAttachmentCompleted3, value)));
                    telephonySmsUserAddCsvAttachmentCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.dz, telephonySmsUserAddCsvAttachmentCompleted4, telephonySmsUserAddCsvAttachmentCompleted3);
                }
                while ((telephonySmsUserAddCsvAttachmentCompleted2 != telephonySmsUserAddCsvAttachmentCompleted3));
            }
        }
        
        /// <summary>
        /// Each subscription is stored in ea, and the same retry loop keeps simultaneous
        /// subscribers from overwriting one another's additions.
        /// </summary>
        public event zoneEntryListCompletedEventHandler zoneEntryListCompleted {
            add {
                zoneEntryListCompletedEventHandler zoneEntryListCompleted2 = this.ea;
                zoneEntryListCompletedEventHandler zoneEntryListCompleted3;
                do {
                    zoneEntryListCompleted3 = zoneEntryListCompleted2;
                    // Combine with a null value returns the current list, so the candidate equals
                    // the snapshot and the exchange writes back what ea already held.
                    zoneEntryListCompletedEventHandler zoneEntryListCompleted4 = ((zoneEntryListCompletedEventHandler)(System.Delegate.Combine(zoneEntryListCompleted3, value)));
                    // Two threads adding at once: both snapshot ea as A. One stores A+B first; the
                    // other's exchange returns A+B and fails, then it retries and stores A+B+C.
                    zoneEntryListCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ea, zoneEntryListCompleted4, zoneEntryListCompleted3);
                }
                while ((zoneEntryListCompleted2 != zoneEntryListCompleted3));
            }
            remove {
                zoneEntryListCompletedEventHandler zoneEntryListCompleted2 = this.ea;
                zoneEntryListCompletedEventHandler zoneEntryListCompleted3;
                do {
                    zoneEntryListCompleted3 = zoneEntryListCompleted2;
                    // Removing a handler that appears only inside a longer multicast value takes
                    // out the whole contiguous match and nothing else.
                    zoneEntryListCompletedEventHandler zoneEntryListCompleted4 = ((zoneEntryListCompletedEventHandler)(System.Delegate.Remove(zoneEntryListCompleted3, value)));
                    zoneEntryListCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ea, zoneEntryListCompleted4, zoneEntryListCompleted3);
                }
                while ((zoneEntryListCompleted2 != zoneEntryListCompleted3));
            }
        }
        
        /// <summary>
        /// Subscribers for this event are kept only in eb, separate from the fields used by the
        /// other events.
        /// </summary>
        public event telephonySpareDelCompletedEventHandler telephonySpareDelCompleted {
            add {
                telephonySpareDelCompletedEventHandler telephonySpareDelCompleted2 = this.eb;
                telephonySpareDelCompletedEventHandler telephonySpareDelCompleted3;
                do {
                    telephonySpareDelCompleted3 = telephonySpareDelCompleted2;
                    // The snapshot used here is never modified. Combine always returns a new
                    // delegate when both operands are non-null, so earlier readers of eb are
                    // unaffected.
                    telephonySpareDelCompletedEventHandler telephonySpareDelCompleted4 = ((telephonySpareDelCompletedEventHandler)(System.Delegate.Combine(telephonySpareDelCompleted3, value)));
                    // If the exchange succeeds, eb holds the candidate and the returned snapshot
                    // makes the loop condition false.
                    telephonySpareDelCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.eb, telephonySpareDelCompleted4, telephonySpareDelCompleted3);
                }
                while ((telephonySpareDelCompleted2 != telephonySpareDelCompleted3));
            }
            remove {
                telephonySpareDelCompletedEventHandler telephonySpareDelCompleted2 = this.eb;
                telephonySpareDelCompletedEventHandler telephonySpareDelCompleted3;
                do {
                    telephonySpareDelCompleted3 = telephonySpareDelCompleted2;
                    // Remove on a null eb returns null, so the candidate is null and the exchange
                    // stores null again.
                    telephonySpareDelCompletedEventHandler telephonySpareDelCompleted4 = ((telephonySpareDelCompletedEventHandler)(System.Delegate.Remove(telephonySpareDelCompleted3, value)));
                    telephonySpareDelCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.eb, telephonySpareDelCompleted4, telephonySpareDelCompleted3);
                }
                while ((telephonySpareDelCompleted2 != telephonySpareDelCompleted3));
            }
        }
        
        /// <summary>
        /// The accessors for ec follow the same read, rebuild and exchange cycle, with no lock and
        /// no shared state beyond ec itself.
        /// </summary>
        public event dnsDefaultInstallCustomCompletedEventHandler dnsDefaultInstallCustomCompleted {
            add {
                dnsDefaultInstallCustomCompletedEventHandler dnsDefaultInstallCustomCompleted2 = this.ec;
                dnsDefaultInstallCustomCompletedEventHandler dnsDefaultInstallCustomCompleted3;
                do {
                    dnsDefaultInstallCustomCompleted3 = dnsDefaultInstallCustomCompleted2;
                    // Because value is appended after the existing list, handlers added later run
                    // later when ec is invoked.
                    dnsDefaultInstallCustomCompletedEventHandler dnsDefaultInstallCustomCompleted4 = ((dnsDefaultInstallCustomCompletedEventHandler)(System.Delegate.Combine(dnsDefaultInstallCustomCompleted3, value)));
                    // When another thread has already changed ec, the candidate built here is
                    // dropped and rebuilt on the next pass from what the exchange returned.
                    dnsDefaultInstallCustomCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ec, dnsDefaultInstallCustomCompleted4, dnsDefaultInstallCustomCompleted3);
                }
                while ((dnsDefaultInstallCustomCompleted2 != dnsDefaultInstallCustomCompleted3));
            }
            remove {
                dnsDefaultInstallCustomCompletedEventHandler dnsDefaultInstallCustomCompleted2 = this.ec;
                dnsDefaultInstallCustomCompletedEventHandler dnsDefaultInstallCustomCompleted3;
                do {
                    dnsDefaultInstallCustomCompleted3 = dnsDefaultInstallCustomCompleted2;
                    // The removal result can be the snapshot itself, an equal-length list, a
                    // shorter list, or null once the last handler is gone.
                    dnsDefaultInstallCustomCompletedEventHandler dnsDefaultInstallCustomCompleted4 = ((dnsDefaultInstallCustomCompletedEventHandler)(System.Delegate.Remove(dnsDefaultInstallCustomCompleted3, value)));
                    dnsDefaultInstallCustomCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ec, dnsDefaultInstallCustomCompleted4, dnsDefaultInstallCustomCompleted3);
                }
                while ((dnsDefaultInstallCustomCompleted2 != dnsDefaultInstallCustomCompleted3));
            }
        }
        
        /// <summary>
        /// The event keeps its handlers in ed. Adding and removing never block each other, and
        /// conflicting updates are retried.
        /// </summary>
        public event telephonyFaxHistoryCompletedEventHandler telephonyFaxHistoryCompleted {
            add {
                telephonyFaxHistoryCompletedEventHandler telephonyFaxHistoryCompleted2 = this.ed;
                telephonyFaxHistoryCompletedEventHandler telephonyFaxHistoryCompleted3;
                do {
                    telephonyFaxHistoryCompleted3 = telephonyFaxHistoryCompleted2;
                    // Adding H to ed holding G gives G,H. Adding H again gives G,H,H, and each
                    // copy is called once per raise.
                    telephonyFaxHistoryCompletedEventHandler telephonyFaxHistoryCompleted4 = ((telephonyFaxHistoryCompletedEventHandler)(System.Delegate.Combine(telephonyFaxHistoryCompleted3, value)));
                    // The ref argument lets CompareExchange read and write ed as one atomic
                    // operation.
                    telephonyFaxHistoryCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ed, telephonyFaxHistoryCompleted4, telephonyFaxHistoryCompleted3);
                }
                while ((telephonyFaxHistoryCompleted2 != telephonyFaxHistoryCompleted3));
            }
            remove {
                telephonyFaxHistoryCompletedEventHandler telephonyFaxHistoryCompleted2 = this.ed;
                telephonyFaxHistoryCompletedEventHandler telephonyFaxHistoryCompleted3;
                do {
                    telephonyFaxHistoryCompleted3 = telephonyFaxHistoryCompleted2;
                    // Removing H from G,H,H takes the last copy and leaves G,H.
                    telephonyFaxHistoryCompletedEventHandler telephonyFaxHistoryCompleted4 = ((telephonyFaxHistoryCompletedEventHandler)(System.Delegate.Remove(telephonyFaxHistoryCompleted3, value)));
                    telephonyFaxHistoryCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ed, telephonyFaxHistoryCompleted4, telephonyFaxHistoryCompleted3);
                }
                while ((telephonyFaxHistoryCompleted2 != telephonyFaxHistoryCompleted3));
            }
        }
        
        /// <summary>
        /// The last event in the class uses ee with the same lock-free accessor pair as the others.
        /// </summary>
        public event multiFtpChangePasswordCompletedEventHandler multiFtpChangePasswordCompleted {
            add {
                multiFtpChangePasswordCompletedEventHandler multiFtpChangePasswordCompleted2 = this.ee;
                multiFtpChangePasswordCompletedEventHandler multiFtpChangePasswordCompleted3;
                do {
                    multiFtpChangePasswordCompleted3 = multiFtpChangePasswordCompleted2;
                    // A null ee with a null value stays null, because Combine(null, null) returns
                    // null.
                    multiFtpChangePasswordCompletedEventHandler multiFtpChangePasswordCompleted4 = ((multiFtpChangePasswordCompletedEventHandler)(System.Delegate.Combine(multiFtpChangePasswordCompleted3, value)));
                    // Heavy contention on ee only increases the number of passes. Each pass is
                    // still a single Combine followed by one exchange.
                    multiFtpChangePasswordCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ee, multiFtpChangePasswordCompleted4, multiFtpChangePasswordCompleted3);
                }
                while ((multiFtpChangePasswordCompleted2 != multiFtpChangePasswordCompleted3));
            }
            remove {
                multiFtpChangePasswordCompletedEventHandler multiFtpChangePasswordCompleted2 = this.ee;
                multiFtpChangePasswordCompletedEventHandler multiFtpChangePasswordCompleted3;
                do {
                    multiFtpChangePasswordCompleted3 = multiFtpChangePasswordCompleted2;
                    // If value is not found in ee, the list comes back unchanged and the loop ends
                    // once the exchange confirms ee did not move.
                    multiFtpChangePasswordCompletedEventHandler multiFtpChangePasswordCompleted4 = ((multiFtpChangePasswordCompletedEventHandler)(System.Delegate.Remove(multiFtpChangePasswordCompleted3, value)));
                    // A failed exchange leaves the newest ee in the variable, and the next pass
                    // removes value from that list.
                    multiFtpChangePasswordCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ee, multiFtpChangePasswordCompleted4, multiFtpChangePasswordCompleted3);
                }
                while ((multiFtpChangePasswordCompleted2 != multiFtpChangePasswordCompleted3));
            }
        }
    }
}
