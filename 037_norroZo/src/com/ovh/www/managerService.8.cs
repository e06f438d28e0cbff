/*
 * Declares fifteen public events on the SOAP client proxy managerService, each with its own
 * ...Completed delegate type and explicit add and remove accessors. Every accessor pair works on
 * one field of its own, hf through ht in declaration order, and updates it with the same lock-free
 * loop: read the current delegate, build a new combined or reduced delegate from that snapshot,
 * then publish it with a compare-and-swap that succeeds only if no other thread changed the field
 * in between. Threads can therefore subscribe and unsubscribe at the same time without a lock and
 * without losing an update. No pair touches another pair's field, and no call order is needed
 * between them.
 */
namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event telephonyAliasToSipOfferCompletedEventHandler telephonyAliasToSipOfferCompleted {
            // Subscribing appends value to the handlers held in hf, retrying until the new list is
            // published against an unchanged field.
            add {
                telephonyAliasToSipOfferCompletedEventHandler handler2;
                // Takes one snapshot before the loop; later passes reuse what CompareExchange
                // returned, so the field is not read again.
                telephonyAliasToSipOfferCompletedEventHandler handler = this.hf;
                do {
                    handler2 = handler;
                    // Delegates are immutable, so Combine builds a new multicast delegate rather
                    // than changing handler2; for example, a snapshot holding A and a value B
                    // gives a new delegate that runs A then B.
                    telephonyAliasToSipOfferCompletedEventHandler handler3 = ((telephonyAliasToSipOfferCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // CompareExchange writes handler3 only if hf still holds handler2, and always
                    // returns what hf held before the call, which the loop test uses to tell
                    // whether the write happened.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hf, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Unsubscribing uses the same snapshot, rebuild and swap loop, but with
            // Delegate.Remove instead of Combine.
            remove {
                telephonyAliasToSipOfferCompletedEventHandler handler2;
                telephonyAliasToSipOfferCompletedEventHandler handler = this.hf;
                do {
                    handler2 = handler;
                    // Remove takes out the last occurrence of value's invocation list; with a
                    // snapshot of A, B, A and value A the result is A, B, and the earlier A stays
                    // subscribed.
                    telephonyAliasToSipOfferCompletedEventHandler handler3 = ((telephonyAliasToSipOfferCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hf, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event hostingSummaryCompletedEventHandler hostingSummaryCompleted {
            // If two threads add at once, both may read a snapshot holding A; one publishes A, B,
            // the other's swap then fails because hf no longer holds A, and its next pass combines
            // A, B with C to give A, B, C, so neither handler is lost.
            add {
                hostingSummaryCompletedEventHandler handler2;
                hostingSummaryCompletedEventHandler handler = this.hg;
                do {
                    handler2 = handler;
                    hostingSummaryCompletedEventHandler handler3 = ((hostingSummaryCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // On a failed swap handler receives the newer delegate, which becomes the next
                    // pass's snapshot; the loop spins rather than blocking, so it never waits on a
                    // lock.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hg, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removing the only subscribed handler leaves the field null, because Remove returns
            // null when nothing is left of the source list.
            remove {
                hostingSummaryCompletedEventHandler handler2;
                hostingSummaryCompletedEventHandler handler = this.hg;
                do {
                    handler2 = handler;
                    hostingSummaryCompletedEventHandler handler3 = ((hostingSummaryCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // A null result is stored like any other value; a later add then starts again
                    // from null.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hg, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event emailDomainSummaryCompletedEventHandler emailDomainSummaryCompleted {
            // Combine with a null value returns the snapshot itself, so adding null publishes the
            // same delegate, the swap succeeds at once and nothing changes.
            add {
                emailDomainSummaryCompletedEventHandler handler2;
                emailDomainSummaryCompletedEventHandler handler = this.hh;
                do {
                    handler2 = handler;
                    // On the first subscription the snapshot is null and Combine simply returns
                    // value.
                    emailDomainSummaryCompletedEventHandler handler3 = ((emailDomainSummaryCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hh, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removing a handler that was never added is harmless: Remove returns the snapshot
            // unchanged, the swap writes the same delegate back and the loop ends after one pass.
            remove {
                emailDomainSummaryCompletedEventHandler handler2;
                emailDomainSummaryCompletedEventHandler handler = this.hh;
                do {
                    handler2 = handler;
                    // A null value also leaves the snapshot unchanged, since Remove then returns
                    // its source.
                    emailDomainSummaryCompletedEventHandler handler3 = ((emailDomainSummaryCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hh, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event dedicatedRtmGetStatusCompletedEventHandler dedicatedRtmGetStatusCompleted {
            // Adding the same handler twice is not rejected; it is kept twice and will run twice
            // per invocation.
            add {
                dedicatedRtmGetStatusCompletedEventHandler handler2;
                dedicatedRtmGetStatusCompletedEventHandler handler = this.hi;
                do {
                    handler2 = handler;
                    // Each Combine appends to the end of the invocation list, so with A already
                    // present, adding A again gives A, A.
                    dedicatedRtmGetStatusCompletedEventHandler handler3 = ((dedicatedRtmGetStatusCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hi, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Each remove drops only one copy of a handler added more than once, so it takes as
            // many removes as adds to unsubscribe fully.
            remove {
                dedicatedRtmGetStatusCompletedEventHandler handler2;
                dedicatedRtmGetStatusCompletedEventHandler handler = this.hi;
                do {
                    handler2 = handler;
                    dedicatedRtmGetStatusCompletedEventHandler handler3 = ((dedicatedRtmGetStatusCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // The swap compares against the snapshot, so a remove that raced another add
                    // or remove is rebuilt from the newer list rather than undoing that change.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hi, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event managedServicesPartitionQuotaUsedCompletedEventHandler managedServicesPartitionQuotaUsedCompleted {
            // Same lock-free add as the events above, acting on hj only.
            add {
                managedServicesPartitionQuotaUsedCompletedEventHandler handler2;
                managedServicesPartitionQuotaUsedCompletedEventHandler handler = this.hj;
                do {
                    handler2 = handler;
                    // The cast is needed because Delegate.Combine returns the base Delegate type,
                    // while hj and the locals use the specific handler type.
                    managedServicesPartitionQuotaUsedCompletedEventHandler handler3 = ((managedServicesPartitionQuotaUsedCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hj, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Same lock-free remove, acting on hj only.
            remove {
                managedServicesPartitionQuotaUsedCompletedEventHandler handler2;
                managedServicesPartitionQuotaUsedCompletedEventHandler handler = this.hj;
                do {
                    handler2 = handler;
                    // The cast back from Delegate is needed here for the same reason as in add.
                    managedServicesPartitionQuotaUsedCompletedEventHandler handler3 = ((managedServicesPartitionQuotaUsedCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hj, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event dedicatedNetbootGetAvailableCompletedEventHandler dedicatedNetbootGetAvailableCompleted {
            // Handlers run in the order they were added, so a handler added here is invoked after
            // all those already in hk.
            add {
                dedicatedNetbootGetAvailableCompletedEventHandler handler2;
                dedicatedNetbootGetAvailableCompletedEventHandler handler = this.hk;
                do {
                    handler2 = handler;
                    dedicatedNetbootGetAvailableCompletedEventHandler handler3 = ((dedicatedNetbootGetAvailableCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Only a successful swap makes the new list visible; until then other threads
                    // keep seeing the old list, never a partly built one.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hk, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removing from the middle keeps the remaining order: with A, B, C, removing B gives
            // A, C.
            remove {
                dedicatedNetbootGetAvailableCompletedEventHandler handler2;
                dedicatedNetbootGetAvailableCompletedEventHandler handler = this.hk;
                do {
                    handler2 = handler;
                    dedicatedNetbootGetAvailableCompletedEventHandler handler3 = ((dedicatedNetbootGetAvailableCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // A failed swap here means another thread added or removed in between; the
                    // next pass removes value from that newer list.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hk, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event telephonySmsUserMultiSendCompletedEventHandler telephonySmsUserMultiSendCompleted {
            // The loop only repeats while another thread changes hl between the read and the swap,
            // so under low contention it runs once.
            add {
                telephonySmsUserMultiSendCompletedEventHandler handler2;
                telephonySmsUserMultiSendCompletedEventHandler handler = this.hl;
                do {
                    handler2 = handler;
                    telephonySmsUserMultiSendCompletedEventHandler handler3 = ((telephonySmsUserMultiSendCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // On success the returned value equals handler2, which is what ends the loop.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hl, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Like every remove here, this needs no prior add; an unknown handler leaves hl as it
            // was.
            remove {
                telephonySmsUserMultiSendCompletedEventHandler handler2;
                telephonySmsUserMultiSendCompletedEventHandler handler = this.hl;
                do {
                    handler2 = handler;
                    // Remove works on the snapshot in handler2, not on hl directly, so a
                    // concurrent change cannot be overwritten.
                    telephonySmsUserMultiSendCompletedEventHandler handler3 = ((telephonySmsUserMultiSendCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hl, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event telephonySmsGetCsvAttachmentCompletedEventHandler telephonySmsGetCsvAttachmentCompleted {
            // handler2 holds the snapshot the new delegate was built from, while handler receives
            // the field's actual prior value, and the two are compared to detect interference.
            add {
                telephonySmsGetCsvAttachmentCompletedEventHandler handler2;
                telephonySmsGetCsvAttachmentCompletedEventHandler handler = this.hm;
                do {
                    handler2 = handler;
                    telephonySmsGetCsvAttachmentCompletedEventHandler handler3 = ((telephonySmsGetCsvAttachmentCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Publishes the combined delegate to hm only if it still holds the snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hm, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Same remove loop, acting on hm only.
            remove {
                telephonySmsGetCsvAttachmentCompletedEventHandler handler2;
                telephonySmsGetCsvAttachmentCompletedEventHandler handler = this.hm;
                do {
                    handler2 = handler;
                    telephonySmsGetCsvAttachmentCompletedEventHandler handler3 = ((telephonySmsGetCsvAttachmentCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // Publishes the reduced delegate to hm only if it still holds the snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hm, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event telephonySmsHistoryCompletedEventHandler telephonySmsHistoryCompleted {
            // An add and a remove racing on hn are serialised by the swap: whichever publishes
            // second rebuilds from the first one's result.
            add {
                telephonySmsHistoryCompletedEventHandler handler2;
                telephonySmsHistoryCompletedEventHandler handler = this.hn;
                do {
                    handler2 = handler;
                    telephonySmsHistoryCompletedEventHandler handler3 = ((telephonySmsHistoryCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Returns hn's prior value; a mismatch with handler2 sends the loop round
                    // again.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hn, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Remove loop for hn, mirroring the add above.
            remove {
                telephonySmsHistoryCompletedEventHandler handler2;
                telephonySmsHistoryCompletedEventHandler handler = this.hn;
                do {
                    handler2 = handler;
                    telephonySmsHistoryCompletedEventHandler handler3 = ((telephonySmsHistoryCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // Same compare-and-swap test as in add, so a concurrent add is kept.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hn, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event zoneEntryModifyCompletedEventHandler zoneEntryModifyCompleted {
            // Lock-free add on ho, the same snapshot, combine and swap steps as the other events.
            add {
                zoneEntryModifyCompletedEventHandler handler2;
                zoneEntryModifyCompletedEventHandler handler = this.ho;
                do {
                    handler2 = handler;
                    zoneEntryModifyCompletedEventHandler handler3 = ((zoneEntryModifyCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Succeeds only if ho is unchanged since the snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ho, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Lock-free remove on ho.
            remove {
                zoneEntryModifyCompletedEventHandler handler2;
                zoneEntryModifyCompletedEventHandler handler = this.ho;
                do {
                    handler2 = handler;
                    zoneEntryModifyCompletedEventHandler handler3 = ((zoneEntryModifyCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // Succeeds only if ho is unchanged since the snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ho, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event ticketListContactCompletedEventHandler ticketListContactCompleted {
            // Lock-free add on hp, following the same steps.
            add {
                ticketListContactCompletedEventHandler handler2;
                ticketListContactCompletedEventHandler handler = this.hp;
                do {
                    handler2 = handler;
                    ticketListContactCompletedEventHandler handler3 = ((ticketListContactCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // A failed swap hands back hp's newer value for the retry.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hp, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Lock-free remove on hp.
            remove {
                ticketListContactCompletedEventHandler handler2;
                ticketListContactCompletedEventHandler handler = this.hp;
                do {
                    handler2 = handler;
                    ticketListContactCompletedEventHandler handler3 = ((ticketListContactCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // A failed swap hands back hp's newer value for the retry.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hp, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event dedicatedMailinglistGetAllowedCompletedEventHandler dedicatedMailinglistGetAllowedCompleted {
            // Lock-free add on hq.
            add {
                dedicatedMailinglistGetAllowedCompletedEventHandler handler2;
                dedicatedMailinglistGetAllowedCompletedEventHandler handler = this.hq;
                do {
                    handler2 = handler;
                    dedicatedMailinglistGetAllowedCompletedEventHandler handler3 = ((dedicatedMailinglistGetAllowedCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Succeeds only if hq still holds handler2.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hq, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Lock-free remove on hq.
            remove {
                dedicatedMailinglistGetAllowedCompletedEventHandler handler2;
                dedicatedMailinglistGetAllowedCompletedEventHandler handler = this.hq;
                do {
                    handler2 = handler;
                    dedicatedMailinglistGetAllowedCompletedEventHandler handler3 = ((dedicatedMailinglistGetAllowedCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // Succeeds only if hq still holds handler2.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hq, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event dedicatedBackupInfoCompletedEventHandler dedicatedBackupInfoCompleted {
            // Lock-free add on hr; a null value leaves hr unchanged.
            add {
                dedicatedBackupInfoCompletedEventHandler handler2;
                dedicatedBackupInfoCompletedEventHandler handler = this.hr;
                do {
                    handler2 = handler;
                    dedicatedBackupInfoCompletedEventHandler handler3 = ((dedicatedBackupInfoCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Publishes to hr only against the snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hr, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Lock-free remove on hr; a handler not present leaves hr unchanged.
            remove {
                dedicatedBackupInfoCompletedEventHandler handler2;
                dedicatedBackupInfoCompletedEventHandler handler = this.hr;
                do {
                    handler2 = handler;
                    dedicatedBackupInfoCompletedEventHandler handler3 = ((dedicatedBackupInfoCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // Publishes to hr only against the snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hr, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event telephonyAbbreviatedNumberOnGroupModifyCompletedEventHandler telephonyAbbreviatedNumberOnGroupModifyCompleted {
            // Lock-free add on hs; duplicates are kept and run once each.
            add {
                telephonyAbbreviatedNumberOnGroupModifyCompletedEventHandler handler2;
                telephonyAbbreviatedNumberOnGroupModifyCompletedEventHandler handler = this.hs;
                do {
                    handler2 = handler;
                    telephonyAbbreviatedNumberOnGroupModifyCompletedEventHandler handler3 = ((telephonyAbbreviatedNumberOnGroupModifyCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // A retry reuses the value returned here as its new snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hs, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Lock-free remove on hs; removes only the last matching occurrence.
            remove {
                telephonyAbbreviatedNumberOnGroupModifyCompletedEventHandler handler2;
                telephonyAbbreviatedNumberOnGroupModifyCompletedEventHandler handler = this.hs;
                do {
                    handler2 = handler;
                    telephonyAbbreviatedNumberOnGroupModifyCompletedEventHandler handler3 = ((telephonyAbbreviatedNumberOnGroupModifyCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // A retry reuses the value returned here as its new snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.hs, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event accountSummaryCompletedEventHandler accountSummaryCompleted {
            // Lock-free add on ht, the last of the fifteen fields, using the same loop.
            add {
                accountSummaryCompletedEventHandler handler2;
                accountSummaryCompletedEventHandler handler = this.ht;
                do {
                    handler2 = handler;
                    accountSummaryCompletedEventHandler handler3 = ((accountSummaryCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Succeeds only if ht is unchanged; otherwise the loop rebuilds from the
                    // returned value.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ht, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Lock-free remove on ht; removing the only handler leaves ht null.
            remove {
                accountSummaryCompletedEventHandler handler2;
                accountSummaryCompletedEventHandler handler = this.ht;
                do {
                    handler2 = handler;
                    accountSummaryCompletedEventHandler handler3 = ((accountSummaryCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // Succeeds only if ht is unchanged; otherwise the loop rebuilds from the
                    // returned value.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ht, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
    }
}
