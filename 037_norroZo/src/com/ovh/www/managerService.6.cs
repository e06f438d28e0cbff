/*
 * Keeps fifteen subscriber lists for the managerService SOAP client class, one for each public
 * event, each held in its own delegate field from gb to gp. Every event has custom add and remove
 * accessors that change their field without taking a lock. Each accessor reads the list, builds a
 * new immutable delegate with Delegate.Combine or Delegate.Remove, and publishes it with
 * Interlocked.CompareExchange. It retries until no other thread changed the field in between. All
 * thirty accessors share this shape and differ only in event, handler type and field, so a change
 * to the pattern belongs in every one of them.
 */
namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event dedicatedMonitoringSMSCreateCompletedEventHandler dedicatedMonitoringSMSCreateCompleted {
            // Subscribes value to the list in gb by optimistic retry rather than locking. It takes
            // a snapshot, builds a longer copy, and publishes the copy only if gb still holds that
            // snapshot. If another thread wrote gb first, the loop rebuilds from the newer list.
            add {
                // gb is read once, before the loop. Each later pass reuses the value
                // CompareExchange returns, which is what gb actually held when the attempt failed,
                // so every retry starts from current data without a second read.
                dedicatedMonitoringSMSCreateCompletedEventHandler dedicatedMonitoringSMSCreateCompletedEventHandler1 = this.gb;
                dedicatedMonitoringSMSCreateCompletedEventHandler dedicatedMonitoringSMSCreateCompletedEventHandler2;
                do {
                    // The snapshot is fixed at the top of each pass so that the combined list and
                    // the comparison below refer to the same reference. A change made between
                    // those two steps is then detected instead of overwritten.
                    dedicatedMonitoringSMSCreateCompletedEventHandler2 = dedicatedMonitoringSMSCreateCompletedEventHandler1;
                    // Combine leaves both inputs untouched and returns a new delegate with value's
                    // handlers appended. The list therefore keeps subscription order, and a thread
                    // already invoking the old list is not disturbed. Combine returns plain
                    // Delegate, hence the cast back to the handler type.
                    dedicatedMonitoringSMSCreateCompletedEventHandler dedicatedMonitoringSMSCreateCompletedEventHandler3 = ((dedicatedMonitoringSMSCreateCompletedEventHandler)(Delegate.Combine(dedicatedMonitoringSMSCreateCompletedEventHandler2, value)));
                    // The exchange writes the new list only when gb still references the snapshot.
                    // In every case it returns what gb held just before the call, and that return
                    // value drives the loop test.
                    dedicatedMonitoringSMSCreateCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gb, dedicatedMonitoringSMSCreateCompletedEventHandler3, dedicatedMonitoringSMSCreateCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(dedicatedMonitoringSMSCreateCompletedEventHandler1, dedicatedMonitoringSMSCreateCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gb with the same read, rebuild and compare-exchange loop
            // that add uses. A removal racing an addition on this event therefore cannot erase the
            // addition.
            remove {
                dedicatedMonitoringSMSCreateCompletedEventHandler dedicatedMonitoringSMSCreateCompletedEventHandler1 = this.gb;
                dedicatedMonitoringSMSCreateCompletedEventHandler dedicatedMonitoringSMSCreateCompletedEventHandler2;
                do {
                    dedicatedMonitoringSMSCreateCompletedEventHandler2 = dedicatedMonitoringSMSCreateCompletedEventHandler1;
                    // Remove deletes only the last occurrence of value's invocation list; for
                    // example, [a, b, a] minus a gives [a, b]. If value was the sole handler, the
                    // result is null and gb goes back to empty. If value was never added, the
                    // snapshot comes back unchanged, gb is swapped with itself, and the loop ends
                    // on its first pass.
                    dedicatedMonitoringSMSCreateCompletedEventHandler dedicatedMonitoringSMSCreateCompletedEventHandler3 = ((dedicatedMonitoringSMSCreateCompletedEventHandler)(Delegate.Remove(dedicatedMonitoringSMSCreateCompletedEventHandler2, value)));
                    dedicatedMonitoringSMSCreateCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gb, dedicatedMonitoringSMSCreateCompletedEventHandler3, dedicatedMonitoringSMSCreateCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(dedicatedMonitoringSMSCreateCompletedEventHandler1, dedicatedMonitoringSMSCreateCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler telephonyTrunkExternalDisplayedNumberAddCompleted {
            // Subscribes value to the list in gc. Trace two racing adds on an empty list: both
            // threads take the snapshot null. Thread A combines to [a] and its exchange succeeds.
            // Thread B's exchange finds [a] rather than null, fails, and returns [a]. B loops,
            // combines [a] with b into [a, b], and succeeds, so neither handler is lost.
            add {
                telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler1 = this.gc;
                telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler2;
                do {
                    telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler2 = telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler1;
                    telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler3 = ((telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler)(Delegate.Combine(telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler2, value)));
                    // gc receives the new list only if it is still the very same object as the
                    // snapshot. Otherwise the field is left as it is, and its current list comes
                    // back to seed the next pass.
                    telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gc, telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler3, telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler1, telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gc. A plain read-modify-write here, without the retry loop,
            // could publish a list built from stale data and drop a handler that another thread
            // had just added.
            remove {
                telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler1 = this.gc;
                telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler2;
                do {
                    telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler2 = telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler1;
                    // When value is itself a multicast delegate, Remove looks for its whole
                    // invocation list as one contiguous run. Removing [x, y] from [x, y, z] gives
                    // [z]. Removing it from [x, z, y] finds no match and returns the list
                    // unchanged.
                    telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler3 = ((telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler)(Delegate.Remove(telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler2, value)));
                    telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gc, telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler3, telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler1, telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedRipeQueryCompletedEventHandler dedicatedRipeQueryCompleted {
            // Subscribes value to gd. On an empty list, Combine(null, value) yields value itself.
            // Adding a null value yields the snapshot unchanged, so the exchange replaces gd with
            // the same reference and the loop exits at once.
            add {
                dedicatedRipeQueryCompletedEventHandler dedicatedRipeQueryCompletedEventHandler1 = this.gd;
                dedicatedRipeQueryCompletedEventHandler dedicatedRipeQueryCompletedEventHandler2;
                do {
                    dedicatedRipeQueryCompletedEventHandler2 = dedicatedRipeQueryCompletedEventHandler1;
                    // Subscribing the same handler twice is not deduplicated. Combine appends it
                    // again, so it appears twice in gd and takes two removals to leave.
                    dedicatedRipeQueryCompletedEventHandler dedicatedRipeQueryCompletedEventHandler3 = ((dedicatedRipeQueryCompletedEventHandler)(Delegate.Combine(dedicatedRipeQueryCompletedEventHandler2, value)));
                    dedicatedRipeQueryCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gd, dedicatedRipeQueryCompletedEventHandler3, dedicatedRipeQueryCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(dedicatedRipeQueryCompletedEventHandler1, dedicatedRipeQueryCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gd with the same retry loop. On an empty gd, Remove(null,
            // value) returns null, so removing from no subscribers does nothing.
            remove {
                dedicatedRipeQueryCompletedEventHandler dedicatedRipeQueryCompletedEventHandler1 = this.gd;
                dedicatedRipeQueryCompletedEventHandler dedicatedRipeQueryCompletedEventHandler2;
                do {
                    dedicatedRipeQueryCompletedEventHandler2 = dedicatedRipeQueryCompletedEventHandler1;
                    dedicatedRipeQueryCompletedEventHandler dedicatedRipeQueryCompletedEventHandler3 = ((dedicatedRipeQueryCompletedEventHandler)(Delegate.Remove(dedicatedRipeQueryCompletedEventHandler2, value)));
                    // The loop test after this exchange uses reference identity because that is
                    // what CompareExchange compares. The delegate == operator compares invocation
                    // lists by content, so a different but equal list would pass it even though
                    // the new list was never stored.
                    dedicatedRipeQueryCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gd, dedicatedRipeQueryCompletedEventHandler3, dedicatedRipeQueryCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(dedicatedRipeQueryCompletedEventHandler1, dedicatedRipeQueryCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event responderEmailListCompletedEventHandler responderEmailListCompleted {
            // Subscribes value to ge. Each event owns a separate field, so contention on this list
            // never forces a retry on another event's list.
            add {
                responderEmailListCompletedEventHandler responderEmailListCompletedEventHandler1 = this.ge;
                responderEmailListCompletedEventHandler responderEmailListCompletedEventHandler2;
                do {
                    responderEmailListCompletedEventHandler2 = responderEmailListCompletedEventHandler1;
                    // Building the new list has no side effect, so a failed pass simply discards
                    // it. The loop can only exit after one of its own lists has been stored in ge.
                    responderEmailListCompletedEventHandler responderEmailListCompletedEventHandler3 = ((responderEmailListCompletedEventHandler)(Delegate.Combine(responderEmailListCompletedEventHandler2, value)));
                    responderEmailListCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.ge, responderEmailListCompletedEventHandler3, responderEmailListCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(responderEmailListCompletedEventHandler1, responderEmailListCompletedEventHandler2) == false));
            }
            // Unsubscribes value from ge, following the same loop as the add accessor.
            remove {
                responderEmailListCompletedEventHandler responderEmailListCompletedEventHandler1 = this.ge;
                responderEmailListCompletedEventHandler responderEmailListCompletedEventHandler2;
                do {
                    responderEmailListCompletedEventHandler2 = responderEmailListCompletedEventHandler1;
                    responderEmailListCompletedEventHandler responderEmailListCompletedEventHandler3 = ((responderEmailListCompletedEventHandler)(Delegate.Remove(responderEmailListCompletedEventHandler2, value)));
                    // A failed exchange means another thread's change to ge succeeded, so some
                    // thread always makes progress. A caller may retry several times under heavy
                    // contention, but it never blocks.
                    responderEmailListCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.ge, responderEmailListCompletedEventHandler3, responderEmailListCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(responderEmailListCompletedEventHandler1, responderEmailListCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyBillingAccountSetCompletedEventHandler telephonyBillingAccountSetCompleted {
            // Subscribes value to gf using the lock-free pattern found throughout. The add and
            // remove bodies differ only in calling Combine or Remove.
            add {
                telephonyBillingAccountSetCompletedEventHandler telephonyBillingAccountSetCompletedEventHandler1 = this.gf;
                telephonyBillingAccountSetCompletedEventHandler telephonyBillingAccountSetCompletedEventHandler2;
                do {
                    // Each pass adopts the latest observed list as its expected value. On the
                    // first pass that is the read above; on later passes it is the list returned
                    // by the failed exchange.
                    telephonyBillingAccountSetCompletedEventHandler2 = telephonyBillingAccountSetCompletedEventHandler1;
                    telephonyBillingAccountSetCompletedEventHandler telephonyBillingAccountSetCompletedEventHandler3 = ((telephonyBillingAccountSetCompletedEventHandler)(Delegate.Combine(telephonyBillingAccountSetCompletedEventHandler2, value)));
                    telephonyBillingAccountSetCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gf, telephonyBillingAccountSetCompletedEventHandler3, telephonyBillingAccountSetCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyBillingAccountSetCompletedEventHandler1, telephonyBillingAccountSetCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gf. Remove matches entries by target and method, so a new
            // delegate built from the same method on the same object removes a subscription that
            // was made with a different delegate instance.
            remove {
                telephonyBillingAccountSetCompletedEventHandler telephonyBillingAccountSetCompletedEventHandler1 = this.gf;
                telephonyBillingAccountSetCompletedEventHandler telephonyBillingAccountSetCompletedEventHandler2;
                do {
                    telephonyBillingAccountSetCompletedEventHandler2 = telephonyBillingAccountSetCompletedEventHandler1;
                    // Worked case: gf holds [a, b] and value is b. Remove returns a new delegate
                    // containing only a, which the exchange below publishes if gf is still [a, b].
                    telephonyBillingAccountSetCompletedEventHandler telephonyBillingAccountSetCompletedEventHandler3 = ((telephonyBillingAccountSetCompletedEventHandler)(Delegate.Remove(telephonyBillingAccountSetCompletedEventHandler2, value)));
                    telephonyBillingAccountSetCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gf, telephonyBillingAccountSetCompletedEventHandler3, telephonyBillingAccountSetCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyBillingAccountSetCompletedEventHandler1, telephonyBillingAccountSetCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyDepositMovementModifyCompletedEventHandler telephonyDepositMovementModifyCompleted {
            // Subscribes value to gg. The snapshot, combine, exchange and identity test run
            // together as one attempt, and the attempt repeats until it wins.
            add {
                telephonyDepositMovementModifyCompletedEventHandler telephonyDepositMovementModifyCompletedEventHandler1 = this.gg;
                telephonyDepositMovementModifyCompletedEventHandler telephonyDepositMovementModifyCompletedEventHandler2;
                do {
                    telephonyDepositMovementModifyCompletedEventHandler2 = telephonyDepositMovementModifyCompletedEventHandler1;
                    // Appending keeps order. Adding a and then b to an empty gg yields [a, b],
                    // with a first in the invocation list.
                    telephonyDepositMovementModifyCompletedEventHandler telephonyDepositMovementModifyCompletedEventHandler3 = ((telephonyDepositMovementModifyCompletedEventHandler)(Delegate.Combine(telephonyDepositMovementModifyCompletedEventHandler2, value)));
                    telephonyDepositMovementModifyCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gg, telephonyDepositMovementModifyCompletedEventHandler3, telephonyDepositMovementModifyCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyDepositMovementModifyCompletedEventHandler1, telephonyDepositMovementModifyCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gg using the same retry scheme as add.
            remove {
                telephonyDepositMovementModifyCompletedEventHandler telephonyDepositMovementModifyCompletedEventHandler1 = this.gg;
                telephonyDepositMovementModifyCompletedEventHandler telephonyDepositMovementModifyCompletedEventHandler2;
                do {
                    telephonyDepositMovementModifyCompletedEventHandler2 = telephonyDepositMovementModifyCompletedEventHandler1;
                    telephonyDepositMovementModifyCompletedEventHandler telephonyDepositMovementModifyCompletedEventHandler3 = ((telephonyDepositMovementModifyCompletedEventHandler)(Delegate.Remove(telephonyDepositMovementModifyCompletedEventHandler2, value)));
                    // If a concurrent add changed gg after the snapshot, this exchange fails. The
                    // removal is then redone on the list that includes the new handler, so both
                    // changes end up applied.
                    telephonyDepositMovementModifyCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gg, telephonyDepositMovementModifyCompletedEventHandler3, telephonyDepositMovementModifyCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyDepositMovementModifyCompletedEventHandler1, telephonyDepositMovementModifyCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyClick2CallDoCompletedEventHandler telephonyClick2CallDoCompleted {
            // Subscribes value to gh. It appends value with Combine and publishes the result
            // through a compare-exchange retry loop.
            add {
                telephonyClick2CallDoCompletedEventHandler telephonyClick2CallDoCompletedEventHandler1 = this.gh;
                telephonyClick2CallDoCompletedEventHandler telephonyClick2CallDoCompletedEventHandler2;
                do {
                    telephonyClick2CallDoCompletedEventHandler2 = telephonyClick2CallDoCompletedEventHandler1;
                    telephonyClick2CallDoCompletedEventHandler telephonyClick2CallDoCompletedEventHandler3 = ((telephonyClick2CallDoCompletedEventHandler)(Delegate.Combine(telephonyClick2CallDoCompletedEventHandler2, value)));
                    // Interlocked operations act as a full memory fence, so a list stored here is
                    // visible to other threads that read gh afterwards.
                    telephonyClick2CallDoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gh, telephonyClick2CallDoCompletedEventHandler3, telephonyClick2CallDoCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyClick2CallDoCompletedEventHandler1, telephonyClick2CallDoCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gh. The resulting list may be null once the last handler
            // leaves.
            remove {
                telephonyClick2CallDoCompletedEventHandler telephonyClick2CallDoCompletedEventHandler1 = this.gh;
                telephonyClick2CallDoCompletedEventHandler telephonyClick2CallDoCompletedEventHandler2;
                do {
                    telephonyClick2CallDoCompletedEventHandler2 = telephonyClick2CallDoCompletedEventHandler1;
                    // A null result from Remove is the same empty state gh has before any
                    // subscription, so a later add starts again from Combine(null, value).
                    telephonyClick2CallDoCompletedEventHandler telephonyClick2CallDoCompletedEventHandler3 = ((telephonyClick2CallDoCompletedEventHandler)(Delegate.Remove(telephonyClick2CallDoCompletedEventHandler2, value)));
                    telephonyClick2CallDoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gh, telephonyClick2CallDoCompletedEventHandler3, telephonyClick2CallDoCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyClick2CallDoCompletedEventHandler1, telephonyClick2CallDoCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonySpecialNumberOrderCompletedEventHandler telephonySpecialNumberOrderCompleted {
            // Subscribes value to gi with the same snapshot-and-exchange loop.
            add {
                telephonySpecialNumberOrderCompletedEventHandler telephonySpecialNumberOrderCompletedEventHandler1 = this.gi;
                telephonySpecialNumberOrderCompletedEventHandler telephonySpecialNumberOrderCompletedEventHandler2;
                do {
                    telephonySpecialNumberOrderCompletedEventHandler2 = telephonySpecialNumberOrderCompletedEventHandler1;
                    // Worked case: gi holds c and value is d. Combine builds a new [c, d], and the
                    // delegate c itself is left unchanged for any thread still holding it.
                    telephonySpecialNumberOrderCompletedEventHandler telephonySpecialNumberOrderCompletedEventHandler3 = ((telephonySpecialNumberOrderCompletedEventHandler)(Delegate.Combine(telephonySpecialNumberOrderCompletedEventHandler2, value)));
                    telephonySpecialNumberOrderCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gi, telephonySpecialNumberOrderCompletedEventHandler3, telephonySpecialNumberOrderCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonySpecialNumberOrderCompletedEventHandler1, telephonySpecialNumberOrderCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gi. The loop repeats only while another thread keeps
            // changing gi between the snapshot and the exchange.
            remove {
                telephonySpecialNumberOrderCompletedEventHandler telephonySpecialNumberOrderCompletedEventHandler1 = this.gi;
                telephonySpecialNumberOrderCompletedEventHandler telephonySpecialNumberOrderCompletedEventHandler2;
                do {
                    telephonySpecialNumberOrderCompletedEventHandler2 = telephonySpecialNumberOrderCompletedEventHandler1;
                    telephonySpecialNumberOrderCompletedEventHandler telephonySpecialNumberOrderCompletedEventHandler3 = ((telephonySpecialNumberOrderCompletedEventHandler)(Delegate.Remove(telephonySpecialNumberOrderCompletedEventHandler2, value)));
                    // On success the exchange returns the snapshot itself, the identity test
                    // holds, and the loop ends. On failure it returns the newer list, which
                    // becomes the next snapshot.
                    telephonySpecialNumberOrderCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gi, telephonySpecialNumberOrderCompletedEventHandler3, telephonySpecialNumberOrderCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonySpecialNumberOrderCompletedEventHandler1, telephonySpecialNumberOrderCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyVoicemailOptionsModifyCompletedEventHandler telephonyVoicemailOptionsModifyCompleted {
            // Subscribes value to gj. Handler order in the list follows the order in which the
            // exchanges succeed, not the order in which callers entered.
            add {
                telephonyVoicemailOptionsModifyCompletedEventHandler telephonyVoicemailOptionsModifyCompletedEventHandler1 = this.gj;
                telephonyVoicemailOptionsModifyCompletedEventHandler telephonyVoicemailOptionsModifyCompletedEventHandler2;
                do {
                    telephonyVoicemailOptionsModifyCompletedEventHandler2 = telephonyVoicemailOptionsModifyCompletedEventHandler1;
                    telephonyVoicemailOptionsModifyCompletedEventHandler telephonyVoicemailOptionsModifyCompletedEventHandler3 = ((telephonyVoicemailOptionsModifyCompletedEventHandler)(Delegate.Combine(telephonyVoicemailOptionsModifyCompletedEventHandler2, value)));
                    // Publishes the combined list into gj only if no other thread has replaced it
                    // since the snapshot.
                    telephonyVoicemailOptionsModifyCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gj, telephonyVoicemailOptionsModifyCompletedEventHandler3, telephonyVoicemailOptionsModifyCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyVoicemailOptionsModifyCompletedEventHandler1, telephonyVoicemailOptionsModifyCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gj with the same compare-exchange loop.
            remove {
                telephonyVoicemailOptionsModifyCompletedEventHandler telephonyVoicemailOptionsModifyCompletedEventHandler1 = this.gj;
                telephonyVoicemailOptionsModifyCompletedEventHandler telephonyVoicemailOptionsModifyCompletedEventHandler2;
                do {
                    telephonyVoicemailOptionsModifyCompletedEventHandler2 = telephonyVoicemailOptionsModifyCompletedEventHandler1;
                    // Remove searches from the end of gj's invocation list, so of two identical
                    // entries, the later one is taken out first.
                    telephonyVoicemailOptionsModifyCompletedEventHandler telephonyVoicemailOptionsModifyCompletedEventHandler3 = ((telephonyVoicemailOptionsModifyCompletedEventHandler)(Delegate.Remove(telephonyVoicemailOptionsModifyCompletedEventHandler2, value)));
                    telephonyVoicemailOptionsModifyCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gj, telephonyVoicemailOptionsModifyCompletedEventHandler3, telephonyVoicemailOptionsModifyCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyVoicemailOptionsModifyCompletedEventHandler1, telephonyVoicemailOptionsModifyCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyLineSwitchOldOfferCompletedEventHandler telephonyLineSwitchOldOfferCompleted {
            // Subscribes value to gk with the lock-free retry loop.
            add {
                telephonyLineSwitchOldOfferCompletedEventHandler telephonyLineSwitchOldOfferCompletedEventHandler1 = this.gk;
                telephonyLineSwitchOldOfferCompletedEventHandler telephonyLineSwitchOldOfferCompletedEventHandler2;
                do {
                    telephonyLineSwitchOldOfferCompletedEventHandler2 = telephonyLineSwitchOldOfferCompletedEventHandler1;
                    // A fresh delegate is built on every pass because the previous pass's result
                    // was based on a list that is no longer current.
                    telephonyLineSwitchOldOfferCompletedEventHandler telephonyLineSwitchOldOfferCompletedEventHandler3 = ((telephonyLineSwitchOldOfferCompletedEventHandler)(Delegate.Combine(telephonyLineSwitchOldOfferCompletedEventHandler2, value)));
                    telephonyLineSwitchOldOfferCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gk, telephonyLineSwitchOldOfferCompletedEventHandler3, telephonyLineSwitchOldOfferCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyLineSwitchOldOfferCompletedEventHandler1, telephonyLineSwitchOldOfferCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gk. A handler removed here stays in any copy of the list
            // that another thread read earlier, since delegates are immutable.
            remove {
                telephonyLineSwitchOldOfferCompletedEventHandler telephonyLineSwitchOldOfferCompletedEventHandler1 = this.gk;
                telephonyLineSwitchOldOfferCompletedEventHandler telephonyLineSwitchOldOfferCompletedEventHandler2;
                do {
                    telephonyLineSwitchOldOfferCompletedEventHandler2 = telephonyLineSwitchOldOfferCompletedEventHandler1;
                    telephonyLineSwitchOldOfferCompletedEventHandler telephonyLineSwitchOldOfferCompletedEventHandler3 = ((telephonyLineSwitchOldOfferCompletedEventHandler)(Delegate.Remove(telephonyLineSwitchOldOfferCompletedEventHandler2, value)));
                    telephonyLineSwitchOldOfferCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gk, telephonyLineSwitchOldOfferCompletedEventHandler3, telephonyLineSwitchOldOfferCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyLineSwitchOldOfferCompletedEventHandler1, telephonyLineSwitchOldOfferCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event zoneEntryAddCustomCompletedEventHandler zoneEntryAddCustomCompleted {
            // Subscribes value to gl through the same read, combine and compare-exchange sequence.
            add {
                zoneEntryAddCustomCompletedEventHandler zoneEntryAddCustomCompletedEventHandler1 = this.gl;
                zoneEntryAddCustomCompletedEventHandler zoneEntryAddCustomCompletedEventHandler2;
                do {
                    zoneEntryAddCustomCompletedEventHandler2 = zoneEntryAddCustomCompletedEventHandler1;
                    zoneEntryAddCustomCompletedEventHandler zoneEntryAddCustomCompletedEventHandler3 = ((zoneEntryAddCustomCompletedEventHandler)(Delegate.Combine(zoneEntryAddCustomCompletedEventHandler2, value)));
                    // The exchange compares gl against the snapshot atomically, so no other write
                    // to gl can slip in between the check and the store.
                    zoneEntryAddCustomCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gl, zoneEntryAddCustomCompletedEventHandler3, zoneEntryAddCustomCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(zoneEntryAddCustomCompletedEventHandler1, zoneEntryAddCustomCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gl. As with every remove here, an absent handler leaves the
            // list unchanged.
            remove {
                zoneEntryAddCustomCompletedEventHandler zoneEntryAddCustomCompletedEventHandler1 = this.gl;
                zoneEntryAddCustomCompletedEventHandler zoneEntryAddCustomCompletedEventHandler2;
                do {
                    zoneEntryAddCustomCompletedEventHandler2 = zoneEntryAddCustomCompletedEventHandler1;
                    zoneEntryAddCustomCompletedEventHandler zoneEntryAddCustomCompletedEventHandler3 = ((zoneEntryAddCustomCompletedEventHandler)(Delegate.Remove(zoneEntryAddCustomCompletedEventHandler2, value)));
                    zoneEntryAddCustomCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gl, zoneEntryAddCustomCompletedEventHandler3, zoneEntryAddCustomCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(zoneEntryAddCustomCompletedEventHandler1, zoneEntryAddCustomCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event domainWhoisObfuscatorInfoCompletedEventHandler domainWhoisObfuscatorInfoCompleted {
            // Subscribes value to gm with the retry loop shared by every event here.
            add {
                domainWhoisObfuscatorInfoCompletedEventHandler domainWhoisObfuscatorInfoCompletedEventHandler1 = this.gm;
                domainWhoisObfuscatorInfoCompletedEventHandler domainWhoisObfuscatorInfoCompletedEventHandler2;
                do {
                    domainWhoisObfuscatorInfoCompletedEventHandler2 = domainWhoisObfuscatorInfoCompletedEventHandler1;
                    domainWhoisObfuscatorInfoCompletedEventHandler domainWhoisObfuscatorInfoCompletedEventHandler3 = ((domainWhoisObfuscatorInfoCompletedEventHandler)(Delegate.Combine(domainWhoisObfuscatorInfoCompletedEventHandler2, value)));
                    // gm is passed by reference so the exchange can read and replace the field
                    // itself in one atomic step.
                    domainWhoisObfuscatorInfoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gm, domainWhoisObfuscatorInfoCompletedEventHandler3, domainWhoisObfuscatorInfoCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(domainWhoisObfuscatorInfoCompletedEventHandler1, domainWhoisObfuscatorInfoCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gm using the same retry loop.
            remove {
                domainWhoisObfuscatorInfoCompletedEventHandler domainWhoisObfuscatorInfoCompletedEventHandler1 = this.gm;
                domainWhoisObfuscatorInfoCompletedEventHandler domainWhoisObfuscatorInfoCompletedEventHandler2;
                do {
                    domainWhoisObfuscatorInfoCompletedEventHandler2 = domainWhoisObfuscatorInfoCompletedEventHandler1;
                    domainWhoisObfuscatorInfoCompletedEventHandler domainWhoisObfuscatorInfoCompletedEventHandler3 = ((domainWhoisObfuscatorInfoCompletedEventHandler)(Delegate.Remove(domainWhoisObfuscatorInfoCompletedEventHandler2, value)));
                    domainWhoisObfuscatorInfoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gm, domainWhoisObfuscatorInfoCompletedEventHandler3, domainWhoisObfuscatorInfoCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(domainWhoisObfuscatorInfoCompletedEventHandler1, domainWhoisObfuscatorInfoCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupContactDelCompletedEventHandler telephonyPhonebookOnGroupContactDelCompleted {
            // Subscribes value to gn. Under no contention the loop runs exactly once.
            add {
                telephonyPhonebookOnGroupContactDelCompletedEventHandler telephonyPhonebookOnGroupContactDelCompletedEventHandler1 = this.gn;
                telephonyPhonebookOnGroupContactDelCompletedEventHandler telephonyPhonebookOnGroupContactDelCompletedEventHandler2;
                do {
                    telephonyPhonebookOnGroupContactDelCompletedEventHandler2 = telephonyPhonebookOnGroupContactDelCompletedEventHandler1;
                    telephonyPhonebookOnGroupContactDelCompletedEventHandler telephonyPhonebookOnGroupContactDelCompletedEventHandler3 = ((telephonyPhonebookOnGroupContactDelCompletedEventHandler)(Delegate.Combine(telephonyPhonebookOnGroupContactDelCompletedEventHandler2, value)));
                    // Success leaves gn holding the combined list; failure returns the list that
                    // beat this attempt.
                    telephonyPhonebookOnGroupContactDelCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gn, telephonyPhonebookOnGroupContactDelCompletedEventHandler3, telephonyPhonebookOnGroupContactDelCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyPhonebookOnGroupContactDelCompletedEventHandler1, telephonyPhonebookOnGroupContactDelCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gn with the retry loop.
            remove {
                telephonyPhonebookOnGroupContactDelCompletedEventHandler telephonyPhonebookOnGroupContactDelCompletedEventHandler1 = this.gn;
                telephonyPhonebookOnGroupContactDelCompletedEventHandler telephonyPhonebookOnGroupContactDelCompletedEventHandler2;
                do {
                    telephonyPhonebookOnGroupContactDelCompletedEventHandler2 = telephonyPhonebookOnGroupContactDelCompletedEventHandler1;
                    // Worked case: gn holds [p, q, r] and value is q, so Remove yields [p, r] as a
                    // new delegate.
                    telephonyPhonebookOnGroupContactDelCompletedEventHandler telephonyPhonebookOnGroupContactDelCompletedEventHandler3 = ((telephonyPhonebookOnGroupContactDelCompletedEventHandler)(Delegate.Remove(telephonyPhonebookOnGroupContactDelCompletedEventHandler2, value)));
                    telephonyPhonebookOnGroupContactDelCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gn, telephonyPhonebookOnGroupContactDelCompletedEventHandler3, telephonyPhonebookOnGroupContactDelCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonyPhonebookOnGroupContactDelCompletedEventHandler1, telephonyPhonebookOnGroupContactDelCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event ticketReopenCompletedEventHandler ticketReopenCompleted {
            // Subscribes value to go with the same lock-free pattern.
            add {
                ticketReopenCompletedEventHandler ticketReopenCompletedEventHandler1 = this.go;
                ticketReopenCompletedEventHandler ticketReopenCompletedEventHandler2;
                do {
                    ticketReopenCompletedEventHandler2 = ticketReopenCompletedEventHandler1;
                    ticketReopenCompletedEventHandler ticketReopenCompletedEventHandler3 = ((ticketReopenCompletedEventHandler)(Delegate.Combine(ticketReopenCompletedEventHandler2, value)));
                    // The new list goes into go only if go still holds the snapshot; otherwise the
                    // loop takes another pass.
                    ticketReopenCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.go, ticketReopenCompletedEventHandler3, ticketReopenCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(ticketReopenCompletedEventHandler1, ticketReopenCompletedEventHandler2) == false));
            }
            // Unsubscribes value from go. The retry loop keeps a concurrent add or remove on go
            // from being lost.
            remove {
                ticketReopenCompletedEventHandler ticketReopenCompletedEventHandler1 = this.go;
                ticketReopenCompletedEventHandler ticketReopenCompletedEventHandler2;
                do {
                    ticketReopenCompletedEventHandler2 = ticketReopenCompletedEventHandler1;
                    ticketReopenCompletedEventHandler ticketReopenCompletedEventHandler3 = ((ticketReopenCompletedEventHandler)(Delegate.Remove(ticketReopenCompletedEventHandler2, value)));
                    ticketReopenCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.go, ticketReopenCompletedEventHandler3, ticketReopenCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(ticketReopenCompletedEventHandler1, ticketReopenCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonySpareAddCompletedEventHandler telephonySpareAddCompleted {
            // Subscribes value to gp, the last of the fifteen fields updated this way.
            add {
                telephonySpareAddCompletedEventHandler telephonySpareAddCompletedEventHandler1 = this.gp;
                telephonySpareAddCompletedEventHandler telephonySpareAddCompletedEventHandler2;
                do {
                    telephonySpareAddCompletedEventHandler2 = telephonySpareAddCompletedEventHandler1;
                    telephonySpareAddCompletedEventHandler telephonySpareAddCompletedEventHandler3 = ((telephonySpareAddCompletedEventHandler)(Delegate.Combine(telephonySpareAddCompletedEventHandler2, value)));
                    // After this call succeeds, the identity test ends the loop with value
                    // appended to gp.
                    telephonySpareAddCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gp, telephonySpareAddCompletedEventHandler3, telephonySpareAddCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonySpareAddCompletedEventHandler1, telephonySpareAddCompletedEventHandler2) == false));
            }
            // Unsubscribes value from gp. An empty or missing match leaves gp unchanged after one
            // pass.
            remove {
                telephonySpareAddCompletedEventHandler telephonySpareAddCompletedEventHandler1 = this.gp;
                telephonySpareAddCompletedEventHandler telephonySpareAddCompletedEventHandler2;
                do {
                    telephonySpareAddCompletedEventHandler2 = telephonySpareAddCompletedEventHandler1;
                    telephonySpareAddCompletedEventHandler telephonySpareAddCompletedEventHandler3 = ((telephonySpareAddCompletedEventHandler)(Delegate.Remove(telephonySpareAddCompletedEventHandler2, value)));
                    // If gp changed since the snapshot, the removal is rebuilt on the returned
                    // list and tried again.
                    telephonySpareAddCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.gp, telephonySpareAddCompletedEventHandler3, telephonySpareAddCompletedEventHandler2);
                }
                while ((object.ReferenceEquals(telephonySpareAddCompletedEventHandler1, telephonySpareAddCompletedEventHandler2) == false));
            }
        }
    }
}
