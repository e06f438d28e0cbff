/*
 * Gives managerService, a SOAP client built on SoapHttpClientProtocol, fifteen public events whose
 * add and remove accessors update one delegate field per event without taking a lock. Every
 * accessor reads its field, builds a new invocation list with Delegate.Combine or Delegate.Remove,
 * and publishes it with Interlocked.CompareExchange. If another thread changed the field in
 * between, the accessor retries. Delegates are immutable, so each published list is a fresh object
 * and any code that copied the field keeps a complete list. Each event touches only its own field,
 * so subscriptions may arrive in any order and from any thread.
 */
namespace norroZo.com.ovh.www {
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Handlers added with += or taken away with -= land in zi through the two loops below, so
        /// concurrent subscribers on several threads cannot overwrite one another's change.
        /// </summary>
        public event telephonySmsUserHistoryCompletedEventHandler telephonySmsUserHistoryCompleted {
            add {
                telephonySmsUserHistoryCompletedEventHandler e;
                telephonySmsUserHistoryCompletedEventHandler k;
                // Snapshot of the current list. It is null before the first subscription, and
                // Delegate.Combine with a null first argument simply returns value.
                e = this.zi;
                k = null;
                // The body always runs once, so the null seed in k is replaced at once. Further
                // passes happen only when another thread changed zi between the read and the swap.
                do {
                    k = e;
                    // Combine returns the base Delegate type, hence the cast. It builds a new list
                    // with value appended, so adding the same handler twice makes it run twice.
                    telephonySmsUserHistoryCompletedEventHandler m = (telephonySmsUserHistoryCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    // CompareExchange stores m only if zi still holds k, and returns what zi held.
                    // The loop test compares through object because delegate == compares
                    // invocation lists by content, and a different list with equal content would
                    // end the loop although nothing was stored.
                    e = System.Threading.Interlocked.CompareExchange<telephonySmsUserHistoryCompletedEventHandler>(ref this.zi, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonySmsUserHistoryCompletedEventHandler e;
                telephonySmsUserHistoryCompletedEventHandler k;
                e = this.zi;
                k = null;
                do {
                    k = e;
                    // Remove drops the last occurrence of value from k, so with A, B, A
                    // subscribed, removing A leaves A, B. Removing the only handler leaves null.
                    // Removing an absent handler returns k itself, so the swap writes the same
                    // reference and the loop stops after one pass.
                    telephonySmsUserHistoryCompletedEventHandler m = (telephonySmsUserHistoryCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<telephonySmsUserHistoryCompletedEventHandler>(ref this.zi, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Uses the same lock-free pattern, backed by zj. Nothing here blocks, and a pass is
        /// repeated only because another writer succeeded, so some thread always makes progress.
        /// </summary>
        public event dedicatedMonitoringStatusGetCompletedEventHandler dedicatedMonitoringStatusGetCompleted {
            add {
                dedicatedMonitoringStatusGetCompletedEventHandler e;
                dedicatedMonitoringStatusGetCompletedEventHandler k;
                e = this.zj;
                k = null;
                do {
                    k = e;
                    dedicatedMonitoringStatusGetCompletedEventHandler m = (dedicatedMonitoringStatusGetCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    // Worked race: zj holds A, thread one adds B and thread two adds C. Both read
                    // A. Thread two swaps in A+C first, so thread one's exchange returns A+C,
                    // which differs from its k of A. Thread one loops, rebuilds A+C+B from the new
                    // snapshot and swaps that in, so neither subscription is lost.
                    e = System.Threading.Interlocked.CompareExchange<dedicatedMonitoringStatusGetCompletedEventHandler>(ref this.zj, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                dedicatedMonitoringStatusGetCompletedEventHandler e;
                dedicatedMonitoringStatusGetCompletedEventHandler k;
                e = this.zj;
                k = null;
                do {
                    k = e;
                    dedicatedMonitoringStatusGetCompletedEventHandler m = (dedicatedMonitoringStatusGetCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    // A removal racing an addition retries the same way. If zj changed from A+B to
                    // A+B+C before the swap, the next pass removes B from A+B+C and stores A+C.
                    e = System.Threading.Interlocked.CompareExchange<dedicatedMonitoringStatusGetCompletedEventHandler>(ref this.zj, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Each event has its own field, here zk, so contention on one event never forces retries
        /// on another.
        /// </summary>
        public event ripeUpdateOrganisationCompletedEventHandler ripeUpdateOrganisationCompleted {
            add {
                ripeUpdateOrganisationCompletedEventHandler e;
                ripeUpdateOrganisationCompletedEventHandler k;
                e = this.zk;
                k = null;
                do {
                    k = e;
                    // A null value leaves the list as it was: Combine returns k, and the exchange
                    // then writes back the same reference.
                    ripeUpdateOrganisationCompletedEventHandler m = (ripeUpdateOrganisationCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    e = System.Threading.Interlocked.CompareExchange<ripeUpdateOrganisationCompletedEventHandler>(ref this.zk, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                ripeUpdateOrganisationCompletedEventHandler e;
                ripeUpdateOrganisationCompletedEventHandler k;
                e = this.zk;
                k = null;
                do {
                    k = e;
                    // The old list object is never changed, only replaced, so a thread that copied
                    // zk before this removal still holds the full earlier list.
                    ripeUpdateOrganisationCompletedEventHandler m = (ripeUpdateOrganisationCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<ripeUpdateOrganisationCompletedEventHandler>(ref this.zk, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Backed by zl. The add and remove loops differ only in calling Combine versus Remove.
        /// </summary>
        public event telephonySmsUserGetCallBackCompletedEventHandler telephonySmsUserGetCallBackCompleted {
            add {
                telephonySmsUserGetCallBackCompletedEventHandler e;
                telephonySmsUserGetCallBackCompletedEventHandler k;
                e = this.zl;
                k = null;
                do {
                    k = e;
                    telephonySmsUserGetCallBackCompletedEventHandler m = (telephonySmsUserGetCallBackCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    // The swap is atomic on the field itself, so a competing += or -= sees either
                    // the list from before this step or m, never a partly built list.
                    e = System.Threading.Interlocked.CompareExchange<telephonySmsUserGetCallBackCompletedEventHandler>(ref this.zl, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonySmsUserGetCallBackCompletedEventHandler e;
                telephonySmsUserGetCallBackCompletedEventHandler k;
                e = this.zl;
                k = null;
                do {
                    k = e;
                    // A multi-handler value is removed only where its whole sequence appears
                    // contiguously in k. For k of A+B+C, removing B+C gives A, while removing A+C
                    // leaves k unchanged.
                    telephonySmsUserGetCallBackCompletedEventHandler m = (telephonySmsUserGetCallBackCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<telephonySmsUserGetCallBackCompletedEventHandler>(ref this.zl, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Subscriptions for this event are kept in zm and updated with the same snapshot, rebuild
        /// and swap cycle.
        /// </summary>
        public event dedicatedNetbootModifyCompletedEventHandler dedicatedNetbootModifyCompleted {
            add {
                dedicatedNetbootModifyCompletedEventHandler e;
                dedicatedNetbootModifyCompletedEventHandler k;
                e = this.zm;
                k = null;
                do {
                    k = e;
                    // Combine copies k's entries into a new list rather than editing k, so a
                    // failed exchange leaves nothing to undo. m is dropped and rebuilt from the
                    // fresher snapshot.
                    dedicatedNetbootModifyCompletedEventHandler m = (dedicatedNetbootModifyCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    e = System.Threading.Interlocked.CompareExchange<dedicatedNetbootModifyCompletedEventHandler>(ref this.zm, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                dedicatedNetbootModifyCompletedEventHandler e;
                dedicatedNetbootModifyCompletedEventHandler k;
                e = this.zm;
                k = null;
                do {
                    k = e;
                    // No extra read of zm is needed after a failed pass, because the value
                    // CompareExchange returned becomes the next snapshot through the assignment at
                    // the top of the body.
                    dedicatedNetbootModifyCompletedEventHandler m = (dedicatedNetbootModifyCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<dedicatedNetbootModifyCompletedEventHandler>(ref this.zm, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// zn holds this event's list. It stays null until the first successful add, and becomes
        /// null again after the last handler is removed.
        /// </summary>
        public event subDomainListCompletedEventHandler subDomainListCompleted {
            add {
                subDomainListCompletedEventHandler e;
                subDomainListCompletedEventHandler k;
                e = this.zn;
                k = null;
                do {
                    k = e;
                    // Handlers are appended in the order their exchanges succeed, which under
                    // contention can differ from the order in which the += calls began.
                    subDomainListCompletedEventHandler m = (subDomainListCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    e = System.Threading.Interlocked.CompareExchange<subDomainListCompletedEventHandler>(ref this.zn, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                subDomainListCompletedEventHandler e;
                subDomainListCompletedEventHandler k;
                e = this.zn;
                k = null;
                do {
                    k = e;
                    // The while test ends the loop as soon as the returned value is the very
                    // snapshot this pass used, which is the sign that m was stored.
                    subDomainListCompletedEventHandler m = (subDomainListCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<subDomainListCompletedEventHandler>(ref this.zn, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Backed by zo. Like every event here, it exposes only add and remove, so outside code
        /// cannot read or replace the list through the event.
        /// </summary>
        public event sqlpriveFtpPasswordCompletedEventHandler sqlpriveFtpPasswordCompleted {
            add {
                sqlpriveFtpPasswordCompletedEventHandler e;
                sqlpriveFtpPasswordCompletedEventHandler k;
                e = this.zo;
                k = null;
                do {
                    k = e;
                    // Subscribing one handler instance on two threads at once yields a list that
                    // holds it twice, since each add appends regardless of what is already
                    // present.
                    sqlpriveFtpPasswordCompletedEventHandler m = (sqlpriveFtpPasswordCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    e = System.Threading.Interlocked.CompareExchange<sqlpriveFtpPasswordCompletedEventHandler>(ref this.zo, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                sqlpriveFtpPasswordCompletedEventHandler e;
                sqlpriveFtpPasswordCompletedEventHandler k;
                e = this.zo;
                k = null;
                do {
                    k = e;
                    // When two threads remove the same handler at once, the first swap wins. The
                    // second retries against the shorter list and removes an earlier duplicate if
                    // one exists; otherwise it leaves the list unchanged.
                    sqlpriveFtpPasswordCompletedEventHandler m = (sqlpriveFtpPasswordCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<sqlpriveFtpPasswordCompletedEventHandler>(ref this.zo, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Backed by zp, which is updated independently of every other event's field.
        /// </summary>
        public event telephonyOfferModifyPasswordCompletedEventHandler telephonyOfferModifyPasswordCompleted {
            add {
                telephonyOfferModifyPasswordCompletedEventHandler e;
                telephonyOfferModifyPasswordCompletedEventHandler k;
                e = this.zp;
                k = null;
                do {
                    k = e;
                    // Combine throws ArgumentException for delegates of different types. Here
                    // value and k share this event's delegate type, so the cast on the result
                    // succeeds.
                    telephonyOfferModifyPasswordCompletedEventHandler m = (telephonyOfferModifyPasswordCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyOfferModifyPasswordCompletedEventHandler>(ref this.zp, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonyOfferModifyPasswordCompletedEventHandler e;
                telephonyOfferModifyPasswordCompletedEventHandler k;
                e = this.zp;
                k = null;
                do {
                    k = e;
                    telephonyOfferModifyPasswordCompletedEventHandler m = (telephonyOfferModifyPasswordCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyOfferModifyPasswordCompletedEventHandler>(ref this.zp, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Kept in zq. The loops need no lock object, only the field itself.
        /// </summary>
        public event dnsUninstallCompletedEventHandler dnsUninstallCompleted {
            add {
                dnsUninstallCompletedEventHandler e;
                dnsUninstallCompletedEventHandler k;
                e = this.zq;
                k = null;
                do {
                    k = e;
                    dnsUninstallCompletedEventHandler m = (dnsUninstallCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    // Under heavy contention a pass may repeat several times, but each repeat
                    // costs only a fresh Combine and another exchange.
                    e = System.Threading.Interlocked.CompareExchange<dnsUninstallCompletedEventHandler>(ref this.zq, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                dnsUninstallCompletedEventHandler e;
                dnsUninstallCompletedEventHandler k;
                e = this.zq;
                k = null;
                do {
                    k = e;
                    dnsUninstallCompletedEventHandler m = (dnsUninstallCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<dnsUninstallCompletedEventHandler>(ref this.zq, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// zr backs this event under the same rules: a handler is appended on add, the last
        /// matching run is removed on remove, and the field is null when empty.
        /// </summary>
        public event dedicatedFilterIrcClientRuleListCompletedEventHandler dedicatedFilterIrcClientRuleListCompleted {
            add {
                dedicatedFilterIrcClientRuleListCompletedEventHandler e;
                dedicatedFilterIrcClientRuleListCompletedEventHandler k;
                e = this.zr;
                k = null;
                do {
                    k = e;
                    dedicatedFilterIrcClientRuleListCompletedEventHandler m = (dedicatedFilterIrcClientRuleListCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    // Generic CompareExchange requires a reference type, which every delegate type
                    // is, so the swap works directly on the typed field.
                    e = System.Threading.Interlocked.CompareExchange<dedicatedFilterIrcClientRuleListCompletedEventHandler>(ref this.zr, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                dedicatedFilterIrcClientRuleListCompletedEventHandler e;
                dedicatedFilterIrcClientRuleListCompletedEventHandler k;
                e = this.zr;
                k = null;
                do {
                    k = e;
                    dedicatedFilterIrcClientRuleListCompletedEventHandler m = (dedicatedFilterIrcClientRuleListCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<dedicatedFilterIrcClientRuleListCompletedEventHandler>(ref this.zr, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Subscriptions for this event are kept in zs.
        /// </summary>
        public event telephonyFunctionKeyAddCompletedEventHandler telephonyFunctionKeyAddCompleted {
            add {
                telephonyFunctionKeyAddCompletedEventHandler e;
                telephonyFunctionKeyAddCompletedEventHandler k;
                e = this.zs;
                k = null;
                do {
                    k = e;
                    telephonyFunctionKeyAddCompletedEventHandler m = (telephonyFunctionKeyAddCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    // Even if value is already the whole list in zs, adding still appends a second
                    // copy, because no duplicate check is made.
                    e = System.Threading.Interlocked.CompareExchange<telephonyFunctionKeyAddCompletedEventHandler>(ref this.zs, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonyFunctionKeyAddCompletedEventHandler e;
                telephonyFunctionKeyAddCompletedEventHandler k;
                e = this.zs;
                k = null;
                do {
                    k = e;
                    telephonyFunctionKeyAddCompletedEventHandler m = (telephonyFunctionKeyAddCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    // When one thread removes a handler while another adds a different one, both
                    // effects survive, whichever exchange lands first.
                    e = System.Threading.Interlocked.CompareExchange<telephonyFunctionKeyAddCompletedEventHandler>(ref this.zs, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// zt holds this event's list.
        /// </summary>
        public event telephonyPhonebookListCompletedEventHandler telephonyPhonebookListCompleted {
            add {
                telephonyPhonebookListCompletedEventHandler e;
                telephonyPhonebookListCompletedEventHandler k;
                e = this.zt;
                k = null;
                do {
                    k = e;
                    telephonyPhonebookListCompletedEventHandler m = (telephonyPhonebookListCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    // k keeps the snapshot this pass was built from. Comparing the returned value
                    // against k, not against a new read of zt, is what detects an intervening
                    // write.
                    e = System.Threading.Interlocked.CompareExchange<telephonyPhonebookListCompletedEventHandler>(ref this.zt, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonyPhonebookListCompletedEventHandler e;
                telephonyPhonebookListCompletedEventHandler k;
                e = this.zt;
                k = null;
                do {
                    k = e;
                    telephonyPhonebookListCompletedEventHandler m = (telephonyPhonebookListCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyPhonebookListCompletedEventHandler>(ref this.zt, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Subscriptions for this event live in zu.
        /// </summary>
        public event telephonyPlugAndPhoneResetCompletedEventHandler telephonyPlugAndPhoneResetCompleted {
            add {
                telephonyPlugAndPhoneResetCompletedEventHandler e;
                telephonyPlugAndPhoneResetCompletedEventHandler k;
                e = this.zu;
                k = null;
                do {
                    k = e;
                    telephonyPlugAndPhoneResetCompletedEventHandler m = (telephonyPlugAndPhoneResetCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    // An exception from Combine would leave zu untouched, since nothing is stored
                    // before the exchange.
                    e = System.Threading.Interlocked.CompareExchange<telephonyPlugAndPhoneResetCompletedEventHandler>(ref this.zu, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonyPlugAndPhoneResetCompletedEventHandler e;
                telephonyPlugAndPhoneResetCompletedEventHandler k;
                e = this.zu;
                k = null;
                do {
                    k = e;
                    telephonyPlugAndPhoneResetCompletedEventHandler m = (telephonyPlugAndPhoneResetCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    // Once zu is null, Remove(null, value) returns null, so further removals store
                    // null again and finish in one pass.
                    e = System.Threading.Interlocked.CompareExchange<telephonyPlugAndPhoneResetCompletedEventHandler>(ref this.zu, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Subscriptions for this event live in zv.
        /// </summary>
        public event sqlpriveMysqlRootPasswordCompletedEventHandler sqlpriveMysqlRootPasswordCompleted {
            add {
                sqlpriveMysqlRootPasswordCompletedEventHandler e;
                sqlpriveMysqlRootPasswordCompletedEventHandler k;
                e = this.zv;
                k = null;
                do {
                    k = e;
                    // Example: zv is empty and the first add arrives. k is null and m is value.
                    // The exchange finds null, stores value and returns null, which equals k, so
                    // the loop ends after one pass.
                    sqlpriveMysqlRootPasswordCompletedEventHandler m = (sqlpriveMysqlRootPasswordCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    e = System.Threading.Interlocked.CompareExchange<sqlpriveMysqlRootPasswordCompletedEventHandler>(ref this.zv, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                sqlpriveMysqlRootPasswordCompletedEventHandler e;
                sqlpriveMysqlRootPasswordCompletedEventHandler k;
                e = this.zv;
                k = null;
                do {
                    k = e;
                    // If several handlers remain after this removal, they keep their original
                    // relative order in m.
                    sqlpriveMysqlRootPasswordCompletedEventHandler m = (sqlpriveMysqlRootPasswordCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    e = System.Threading.Interlocked.CompareExchange<sqlpriveMysqlRootPasswordCompletedEventHandler>(ref this.zv, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// zw holds the list for this last event, which uses the same accessor pattern as the
        /// others.
        /// </summary>
        public event telephonySpareInfoCompletedEventHandler telephonySpareInfoCompleted {
            add {
                telephonySpareInfoCompletedEventHandler e;
                telephonySpareInfoCompletedEventHandler k;
                e = this.zw;
                k = null;
                do {
                    k = e;
                    telephonySpareInfoCompletedEventHandler m = (telephonySpareInfoCompletedEventHandler)(object)System.Delegate.Combine(k, value);
                    // A handler added here is appended after any already in zw, so it runs after
                    // them whenever the list is invoked.
                    e = System.Threading.Interlocked.CompareExchange<telephonySpareInfoCompletedEventHandler>(ref this.zw, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonySpareInfoCompletedEventHandler e;
                telephonySpareInfoCompletedEventHandler k;
                e = this.zw;
                k = null;
                do {
                    k = e;
                    telephonySpareInfoCompletedEventHandler m = (telephonySpareInfoCompletedEventHandler)(object)System.Delegate.Remove(k, value);
                    // The exchange succeeds only against the exact snapshot k; any concurrent
                    // change to zw sends this removal round again with the newer list.
                    e = System.Threading.Interlocked.CompareExchange<telephonySpareInfoCompletedEventHandler>(ref this.zw, m, k);
                }
                while ((object)e != (object)k);
            }
        }
    }
}
