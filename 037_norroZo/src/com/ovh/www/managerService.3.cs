/*
 * Supplies, for this part of the SOAP client class managerService, the add and remove accessors of
 * fifteen events, each keeping its subscribers in its own delegate field, from ef through eu.
 * Every accessor follows the same lock-free pattern. It reads the current delegate and builds a
 * new combined or reduced delegate from it. It then publishes that delegate with
 * Interlocked.CompareExchange and retries when another thread changed the field in between. With
 * no shared lock, activity on one event never makes another event's accessor retry, and concurrent
 * changes to one event are all kept, because a lost race restarts from the newer value. None of
 * these accessors raises its event; they only maintain the invocation lists.
 */
namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event telephonyFreefaxToVoicefaxCompletedEventHandler telephonyFreefaxToVoicefaxCompleted {
            // The snapshot read from ef is the value the swap below expects to still find, so a
            // handler added by another thread after this read cannot be overwritten.
            add {
                telephonyFreefaxToVoicefaxCompletedEventHandler handler = this.ef;
                telephonyFreefaxToVoicefaxCompletedEventHandler handler2;
                do {
                    // handler2 keeps the snapshot this pass is built on, while handler is replaced
                    // by CompareExchange's return value, and comparing the two is how the loop
                    // tells success from a lost race.
                    handler2 = handler;
                    // Delegates are immutable, so Combine returns a new multicast delegate and
                    // leaves handler2 untouched; for an empty event (null) plus handler A the
                    // result is just A, and if value is null the result is handler2 itself.
                    telephonyFreefaxToVoicefaxCompletedEventHandler handler3 = ((telephonyFreefaxToVoicefaxCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // CompareExchange writes handler3 into ef only if ef still holds the very
                    // object in handler2, and it always returns what ef held just before, so
                    // getting handler2 back means the write happened.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ef, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // Removal uses the same retry loop as adding, so a removal racing with an add on
            // another thread cannot drop the newly added handler.
            remove {
                telephonyFreefaxToVoicefaxCompletedEventHandler handler = this.ef;
                telephonyFreefaxToVoicefaxCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Delegate.Remove takes out the last occurrence of value's invocation list:
                    // from A, B, A removing A gives A, B; if value is absent the source is
                    // returned unchanged, and removing the only handler gives null.
                    telephonyFreefaxToVoicefaxCompletedEventHandler handler3 = ((telephonyFreefaxToVoicefaxCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // When nothing was removed, handler3 is the same object as handler2, so the
                    // swap stores the value already there and the loop ends after one pass.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ef, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event sqlpriveMysqlUserListCompletedEventHandler sqlpriveMysqlUserListCompleted {
            // Subscribing the same handler twice is allowed: Combine appends a second entry, so A
            // then A gives the list A, A, and that handler stays listed until it has been removed
            // twice.
            add {
                sqlpriveMysqlUserListCompletedEventHandler handler = this.eg;
                sqlpriveMysqlUserListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    sqlpriveMysqlUserListCompletedEventHandler handler3 = ((sqlpriveMysqlUserListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // If another thread replaced eg between the read and this call, the returned
                    // value differs from handler2 and becomes the next starting point, and the
                    // combine is redone on that newer list.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eg, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // Unsubscribing a handler that was never added leaves eg as it is; this accessor
            // raises no error for it.
            remove {
                sqlpriveMysqlUserListCompletedEventHandler handler = this.eg;
                sqlpriveMysqlUserListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    sqlpriveMysqlUserListCompletedEventHandler handler3 = ((sqlpriveMysqlUserListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // A pass that loses the race discards its handler3; Combine and Remove have no
                    // side effects, so nothing needs undoing before the retry.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eg, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyFaxSendCompletedEventHandler telephonyFaxSendCompleted {
            // For calls made one after another, subscribing A then B ends each loop after one pass
            // and leaves eh holding the list A, B in that order.
            add {
                telephonyFaxSendCompletedEventHandler handler = this.eh;
                telephonyFaxSendCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyFaxSendCompletedEventHandler handler3 = ((telephonyFaxSendCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eh, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // Removing B from A, B builds a new delegate holding only A; the old A, B object is
            // not modified, so any code holding it still sees a complete list.
            remove {
                telephonyFaxSendCompletedEventHandler handler = this.eh;
                telephonyFaxSendCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyFaxSendCompletedEventHandler handler3 = ((telephonyFaxSendCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eh, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event domainUnlockCompletedEventHandler domainUnlockCompleted {
            // Each event has its own field, here ei, so this loop compares only ei and is never
            // forced to retry by changes to another event of this class.
            add {
                domainUnlockCompletedEventHandler handler = this.ei;
                domainUnlockCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    domainUnlockCompletedEventHandler handler3 = ((domainUnlockCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // The loop test uses object.ReferenceEquals because CompareExchange compares
                    // identities, whereas the delegate equality operator compares invocation
                    // lists, so two different objects holding the same handlers would wrongly
                    // count as equal.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ei, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // Code that copied ei before this swap keeps the old delegate, which still contains
            // the handler being removed.
            remove {
                domainUnlockCompletedEventHandler handler = this.ei;
                domainUnlockCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    domainUnlockCompletedEventHandler handler3 = ((domainUnlockCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ei, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyRestrictionListCompletedEventHandler telephonyRestrictionListCompleted {
            // Under heavy contention this loop may run several passes, each redoing Combine on the
            // latest list of ej; it spins without waiting or yielding between passes.
            add {
                telephonyRestrictionListCompletedEventHandler handler = this.ej;
                telephonyRestrictionListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyRestrictionListCompletedEventHandler handler3 = ((telephonyRestrictionListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ej, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // Passing null as the handler to remove makes Delegate.Remove return the source
            // unchanged, so that call leaves ej as it was.
            remove {
                telephonyRestrictionListCompletedEventHandler handler = this.ej;
                telephonyRestrictionListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyRestrictionListCompletedEventHandler handler3 = ((telephonyRestrictionListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ej, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event domainWhoisObfuscatorSetAllCompletedEventHandler domainWhoisObfuscatorSetAllCompleted {
            // Combine with a multicast value appends all its entries, so adding the list B, C to A
            // gives A, B, C in ek.
            add {
                domainWhoisObfuscatorSetAllCompletedEventHandler handler = this.ek;
                domainWhoisObfuscatorSetAllCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    domainWhoisObfuscatorSetAllCompletedEventHandler handler3 = ((domainWhoisObfuscatorSetAllCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ek, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // A multicast value is removed only if its entries appear next to each other in the
            // same order: removing B, C from A, B, C leaves A, but from A, C, B nothing is
            // removed.
            remove {
                domainWhoisObfuscatorSetAllCompletedEventHandler handler = this.ek;
                domainWhoisObfuscatorSetAllCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    domainWhoisObfuscatorSetAllCompletedEventHandler handler3 = ((domainWhoisObfuscatorSetAllCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ek, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event popDetachMasterNicCompletedEventHandler popDetachMasterNicCompleted {
            // Combine of two popDetachMasterNicCompletedEventHandler operands returns a delegate
            // of that same type, so the cast back from Delegate always succeeds.
            add {
                popDetachMasterNicCompletedEventHandler handler = this.el;
                popDetachMasterNicCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    popDetachMasterNicCompletedEventHandler handler3 = ((popDetachMasterNicCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.el, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // The cast on Remove's result also accepts null, which is the value el receives once
            // its last handler is removed.
            remove {
                popDetachMasterNicCompletedEventHandler handler = this.el;
                popDetachMasterNicCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    popDetachMasterNicCompletedEventHandler handler3 = ((popDetachMasterNicCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.el, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyBillListCompletedEventHandler telephonyBillListCompleted {
            // Worked race: thread 1 reads em as null and builds A, then thread 2 stores B; thread
            // 1's CompareExchange returns B, not null, so it retries with Combine(B, A) and stores
            // B, A.
            add {
                telephonyBillListCompletedEventHandler handler = this.em;
                telephonyBillListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyBillListCompletedEventHandler handler3 = ((telephonyBillListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.em, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // Worked race: thread 1 removes A from A, B while thread 2 adds C; whichever swap
            // lands second finds em changed, recomputes from the newer list, and em ends as B, C
            // either way.
            remove {
                telephonyBillListCompletedEventHandler handler = this.em;
                telephonyBillListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyBillListCompletedEventHandler handler3 = ((telephonyBillListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.em, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyNumberCustomListCompletedEventHandler telephonyNumberCustomListCompleted {
            // The first read of en is an ordinary field read; a stale value there costs at most
            // another pass, because CompareExchange detects the mismatch.
            add {
                telephonyNumberCustomListCompletedEventHandler handler = this.en;
                telephonyNumberCustomListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyNumberCustomListCompletedEventHandler handler3 = ((telephonyNumberCustomListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.en, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // Only the successful pass changes en; every earlier pass computed a candidate from an
            // outdated snapshot and threw it away.
            remove {
                telephonyNumberCustomListCompletedEventHandler handler = this.en;
                telephonyNumberCustomListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyNumberCustomListCompletedEventHandler handler3 = ((telephonyNumberCustomListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.en, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedMonitoringNotificationCreateCompletedEventHandler dedicatedMonitoringNotificationCreateCompleted {
            // Apart from the delegate type and the field eo, this accessor pair matches every
            // other pair here line for line, so a change to the pattern must be repeated in each
            // of them.
            add {
                dedicatedMonitoringNotificationCreateCompletedEventHandler handler = this.eo;
                dedicatedMonitoringNotificationCreateCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedMonitoringNotificationCreateCompletedEventHandler handler3 = ((dedicatedMonitoringNotificationCreateCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eo, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // Removal from eo returns immediately after a single swap when no other thread touches
            // the field in the meantime.
            remove {
                dedicatedMonitoringNotificationCreateCompletedEventHandler handler = this.eo;
                dedicatedMonitoringNotificationCreateCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedMonitoringNotificationCreateCompletedEventHandler handler3 = ((dedicatedMonitoringNotificationCreateCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eo, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyPlugAndPhoneSkinModifyCompletedEventHandler telephonyPlugAndPhoneSkinModifyCompleted {
            // A multicast delegate calls its entries in the order they were combined, so the order
            // of subscribing to ep sets the call order whenever that delegate is invoked.
            add {
                telephonyPlugAndPhoneSkinModifyCompletedEventHandler handler = this.ep;
                telephonyPlugAndPhoneSkinModifyCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyPlugAndPhoneSkinModifyCompletedEventHandler handler3 = ((telephonyPlugAndPhoneSkinModifyCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ep, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // If the same handler was added twice to ep, one removal takes out only the later
            // entry and the earlier one stays subscribed.
            remove {
                telephonyPlugAndPhoneSkinModifyCompletedEventHandler handler = this.ep;
                telephonyPlugAndPhoneSkinModifyCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyPlugAndPhoneSkinModifyCompletedEventHandler handler3 = ((telephonyPlugAndPhoneSkinModifyCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ep, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event domainListCompletedEventHandler domainListCompleted {
            add {
                domainListCompletedEventHandler handler = this.eq;
                domainListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    domainListCompletedEventHandler handler3 = ((domainListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // The value passed to this add may itself be null, in which case Combine
                    // returns eq's current value and the swap leaves the field as it was.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eq, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // After the last handler is removed eq becomes null, and a later add then starts from
            // null exactly as for an event never subscribed.
            remove {
                domainListCompletedEventHandler handler = this.eq;
                domainListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    domainListCompletedEventHandler handler3 = ((domainListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eq, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyFaxOptionsModifyCompletedEventHandler telephonyFaxOptionsModifyCompleted {
            // Combining into er never drops existing entries: a list A, B plus C becomes A, B, C,
            // whatever order other threads added A and B in.
            add {
                telephonyFaxOptionsModifyCompletedEventHandler handler = this.er;
                telephonyFaxOptionsModifyCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyFaxOptionsModifyCompletedEventHandler handler3 = ((telephonyFaxOptionsModifyCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.er, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // Removal from er matches handlers by their target and method, so a separately created
            // delegate for the same method on the same object removes the subscribed entry.
            remove {
                telephonyFaxOptionsModifyCompletedEventHandler handler = this.er;
                telephonyFaxOptionsModifyCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyFaxOptionsModifyCompletedEventHandler handler3 = ((telephonyFaxOptionsModifyCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.er, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyBillingAccountSummaryCompletedEventHandler telephonyBillingAccountSummaryCompleted {
            // The accessors for et add no ordering guarantees beyond their own swap: two threads
            // adding at once end up in whichever order their swaps succeed.
            add {
                telephonyBillingAccountSummaryCompletedEventHandler handler = this.et;
                telephonyBillingAccountSummaryCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyBillingAccountSummaryCompletedEventHandler handler3 = ((telephonyBillingAccountSummaryCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.et, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // Remove returns a new delegate whenever something is taken out, so a successful pass
            // here always writes a different object into et than the one it read.
            remove {
                telephonyBillingAccountSummaryCompletedEventHandler handler = this.et;
                telephonyBillingAccountSummaryCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyBillingAccountSummaryCompletedEventHandler handler3 = ((telephonyBillingAccountSummaryCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.et, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
        
        /// <remarks/>
        public event overquotaInfoCompletedEventHandler overquotaInfoCompleted {
            // Subscribing to overquotaInfoCompleted changes only eu, so attaching or detaching
            // handlers here has no effect on any other event in this class.
            add {
                overquotaInfoCompletedEventHandler handler = this.eu;
                overquotaInfoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    overquotaInfoCompletedEventHandler handler3 = ((overquotaInfoCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eu, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
            // As with every other removal here, eu ends either unchanged, reduced by one
            // occurrence of value's list, or null when nothing remains.
            remove {
                overquotaInfoCompletedEventHandler handler = this.eu;
                overquotaInfoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    overquotaInfoCompletedEventHandler handler3 = ((overquotaInfoCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eu, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) == false));
            }
        }
    }
}
