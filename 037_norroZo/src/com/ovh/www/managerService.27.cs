/*
 * Declares fourteen public events on the managerService SOAP client proxy, and gives each one its
 * own backing delegate field, running from xp to yc. Every add and remove accessor runs the same
 * lock-free loop. It reads the current delegate, builds a new combined or reduced delegate, and
 * publishes it with Interlocked.CompareExchange only if the field still holds the value that was
 * read; otherwise it retries. Each accessor touches only its own field, so subscriptions to
 * different events never contend. Only subscription and unsubscription are handled here; nothing
 * in this code raises any of the events.
 */
namespace norroZo.com.ovh.www {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The handlers of dedicatedFailoverUpdateCompleted are kept as one multicast delegate in
        /// xp, which the accessors below replace as a whole. This means concurrent subscribe and
        /// unsubscribe calls from several threads cannot lose each other's handlers.
        /// </summary>
        public event dedicatedFailoverUpdateCompletedEventHandler dedicatedFailoverUpdateCompleted {
            add {
                // The field is read once before the loop. On a retry, e already holds the newer
                // value that CompareExchange returned, so the field is not read again.
                dedicatedFailoverUpdateCompletedEventHandler e = xp;
                dedicatedFailoverUpdateCompletedEventHandler k;
                // The loop repeats until a swap succeeds. If another thread published between the
                // read and the swap, e differs from k, and the new delegate is rebuilt from that
                // fresher value.
                do {
                    // k fixes the snapshot that the new delegate is built from. It is also the
                    // comparand, so the swap succeeds only if xp has not changed since.
                    k = e;
                    // Delegates are immutable, so Combine builds a fresh delegate and k is left
                    // untouched. If k is null (no subscribers yet), m is value itself; if value is
                    // null, m is k. For example, with k = [A] and value = B, m becomes [A, B].
                    dedicatedFailoverUpdateCompletedEventHandler m = (dedicatedFailoverUpdateCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    // xp is overwritten with m only when it still equals k. CompareExchange always
                    // returns what xp held just before the call, and the loop test compares that
                    // return value with k.
                    e = System.Threading.Interlocked.CompareExchange<dedicatedFailoverUpdateCompletedEventHandler>(ref xp, m, k);
                }
                while ((object)e != (object)k);
            }
            // Unsubscription mirrors the add accessor, with the same snapshot, rebuild and
            // compare-and-swap steps.
            remove {
                dedicatedFailoverUpdateCompletedEventHandler e = xp;
                dedicatedFailoverUpdateCompletedEventHandler k;
                do {
                    k = e;
                    // Remove takes off the last occurrence of value's invocation list. For
                    // example, with k = [A, B, A] and value = A, m becomes [A, B]. If the only
                    // handler is removed, m is null and the event is left with no subscribers.
                    dedicatedFailoverUpdateCompletedEventHandler m = (dedicatedFailoverUpdateCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    // A failed swap here means a handler was added or removed concurrently, so the
                    // removal is redone against the list as it now stands.
                    e = System.Threading.Interlocked.CompareExchange<dedicatedFailoverUpdateCompletedEventHandler>(ref xp, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Uses the same scheme for telephonyTrunkExternalDisplayedNumberListCompleted, with the
        /// delegate stored in xq.
        /// </summary>
        public event telephonyTrunkExternalDisplayedNumberListCompletedEventHandler telephonyTrunkExternalDisplayedNumberListCompleted {
            add {
                telephonyTrunkExternalDisplayedNumberListCompletedEventHandler e = xq;
                telephonyTrunkExternalDisplayedNumberListCompletedEventHandler k;
                // The loop test casts to object so that the comparison is by reference. Delegate
                // == compares invocation lists, so it could treat two distinct but equal lists as
                // the same and end the loop after a failed swap.
                do {
                    k = e;
                    // Adding the same handler twice is allowed. Combine appends it again, so [A]
                    // plus A gives [A, A].
                    telephonyTrunkExternalDisplayedNumberListCompletedEventHandler m = (telephonyTrunkExternalDisplayedNumberListCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyTrunkExternalDisplayedNumberListCompletedEventHandler>(ref xq, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                // Removing a handler that was never added does no harm here: Remove returns k, and
                // the swap writes the same reference back.
                telephonyTrunkExternalDisplayedNumberListCompletedEventHandler e = xq;
                telephonyTrunkExternalDisplayedNumberListCompletedEventHandler k;
                do {
                    k = e;
                    // With duplicates, each -= removes one copy: [A, A] minus A gives [A].
                    telephonyTrunkExternalDisplayedNumberListCompletedEventHandler m = (telephonyTrunkExternalDisplayedNumberListCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyTrunkExternalDisplayedNumberListCompletedEventHandler>(ref xq, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Subscribers of telephonyDirectoryListWayTypeCompleted live in xr, and the accessors
        /// below swap that delegate without locks.
        /// </summary>
        public event telephonyDirectoryListWayTypeCompletedEventHandler telephonyDirectoryListWayTypeCompleted {
            add {
                telephonyDirectoryListWayTypeCompletedEventHandler e = xr;
                telephonyDirectoryListWayTypeCompletedEventHandler k;
                // Under contention, this body may run several times, and each pass allocates a
                // delegate that is discarded if its swap fails. No lock is taken, so a subscribing
                // thread never waits on another.
                do {
                    k = e;
                    // Example of a retry: thread 1 reads k = [A] and builds [A, B], while thread 2
                    // publishes [A, C]. CompareExchange finds xr is no longer [A] and returns [A,
                    // C]. Because e differs from k, thread 1 rebuilds from [A, C] and gets [A, C,
                    // B].
                    telephonyDirectoryListWayTypeCompletedEventHandler m = (telephonyDirectoryListWayTypeCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyDirectoryListWayTypeCompletedEventHandler>(ref xr, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                // If xr is null, the loop still runs once. Remove(null, value) yields null, and
                // the swap stores null over null.
                telephonyDirectoryListWayTypeCompletedEventHandler e = xr;
                telephonyDirectoryListWayTypeCompletedEventHandler k;
                do {
                    k = e;
                    telephonyDirectoryListWayTypeCompletedEventHandler m = (telephonyDirectoryListWayTypeCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyDirectoryListWayTypeCompletedEventHandler>(ref xr, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Handlers for telephonySmsUserHistoryCsvCompleted are held in xs and updated by the same
        /// compare-and-swap loop.
        /// </summary>
        public event telephonySmsUserHistoryCsvCompletedEventHandler telephonySmsUserHistoryCsvCompleted {
            add {
                telephonySmsUserHistoryCsvCompletedEventHandler e = xs;
                telephonySmsUserHistoryCsvCompletedEventHandler k;
                do {
                    k = e;
                    // Combine returns the base System.Delegate type, so m is cast back to the
                    // specific handler type before CompareExchange<T> can store it in xs.
                    telephonySmsUserHistoryCsvCompletedEventHandler m = (telephonySmsUserHistoryCsvCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonySmsUserHistoryCsvCompletedEventHandler>(ref xs, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                // Because k is reset to e on every pass, the removal always starts from the
                // handlers currently stored, including any that other threads added mid-loop.
                telephonySmsUserHistoryCsvCompletedEventHandler e = xs;
                telephonySmsUserHistoryCsvCompletedEventHandler k;
                do {
                    k = e;
                    // A multi-handler value must match as a contiguous run. For example, [A, B, C]
                    // minus [B, C] gives [A], while [B, A, C] minus [B, C] is left unchanged.
                    telephonySmsUserHistoryCsvCompletedEventHandler m = (telephonySmsUserHistoryCsvCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonySmsUserHistoryCsvCompletedEventHandler>(ref xs, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Manages the subscribers of telephonyCallListCompleted in xt with the same
        /// compare-and-swap accessors.
        /// </summary>
        public event telephonyCallListCompletedEventHandler telephonyCallListCompleted {
            add {
                telephonyCallListCompletedEventHandler e = xt;
                telephonyCallListCompletedEventHandler k;
                do {
                    k = e;
                    // Combine preserves order: the handlers already in k come first, and value's
                    // handlers are appended after them.
                    telephonyCallListCompletedEventHandler m = (telephonyCallListCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyCallListCompletedEventHandler>(ref xt, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                // The first read of xt is a plain read that may be stale. Staleness only costs one
                // extra pass, because the CompareExchange check detects it.
                telephonyCallListCompletedEventHandler e = xt;
                telephonyCallListCompletedEventHandler k;
                do {
                    k = e;
                    telephonyCallListCompletedEventHandler m = (telephonyCallListCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyCallListCompletedEventHandler>(ref xt, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Does the same for managedServicesPartitionUpdateCompleted, whose handlers are stored in
        /// xu.
        /// </summary>
        public event managedServicesPartitionUpdateCompletedEventHandler managedServicesPartitionUpdateCompleted {
            add {
                managedServicesPartitionUpdateCompletedEventHandler e = xu;
                managedServicesPartitionUpdateCompletedEventHandler k;
                do {
                    k = e;
                    managedServicesPartitionUpdateCompletedEventHandler m = (managedServicesPartitionUpdateCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    // Interlocked.CompareExchange is a full memory barrier, so once the swap
                    // succeeds, any later read of xu sees the new list.
                    e = System.Threading.Interlocked.CompareExchange<managedServicesPartitionUpdateCompletedEventHandler>(ref xu, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                managedServicesPartitionUpdateCompletedEventHandler e = xu;
                managedServicesPartitionUpdateCompletedEventHandler k;
                do {
                    k = e;
                    // If value is null, Remove returns k unchanged, and the swap leaves xu as it
                    // was.
                    managedServicesPartitionUpdateCompletedEventHandler m = (managedServicesPartitionUpdateCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<managedServicesPartitionUpdateCompletedEventHandler>(ref xu, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Subscriptions to telephonyGetDefaultPrivateHolidaysEventsCompleted are kept in xv.
        /// </summary>
        public event telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler telephonyGetDefaultPrivateHolidaysEventsCompleted {
            add {
                telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler e = xv;
                telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler k;
                do {
                    k = e;
                    // If xv is null and value is A, m is A itself, not a wrapper around it, so a
                    // single subscriber is stored as a plain delegate.
                    telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler m = (telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler>(ref xv, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler e = xv;
                telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler k;
                do {
                    k = e;
                    // Removing the sole handler A from [A] yields null, which returns xv to its
                    // empty state.
                    telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler m = (telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler>(ref xv, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// telephonySmsplusShortCodesListCompleted stores its handlers in xw and uses the same
        /// lock-free accessors.
        /// </summary>
        public event telephonySmsplusShortCodesListCompletedEventHandler telephonySmsplusShortCodesListCompleted {
            add {
                telephonySmsplusShortCodesListCompletedEventHandler e = xw;
                telephonySmsplusShortCodesListCompletedEventHandler k;
                do {
                    k = e;
                    // The new delegate is computed from k, not from a fresh read of xw, so the
                    // value that is built and the value that is compared always match.
                    telephonySmsplusShortCodesListCompletedEventHandler m = (telephonySmsplusShortCodesListCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonySmsplusShortCodesListCompletedEventHandler>(ref xw, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonySmsplusShortCodesListCompletedEventHandler e = xw;
                telephonySmsplusShortCodesListCompletedEventHandler k;
                do {
                    k = e;
                    telephonySmsplusShortCodesListCompletedEventHandler m = (telephonySmsplusShortCodesListCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    // A concurrent add and remove on xw are ordered by whichever swap lands first;
                    // the other accessor retries on top of it.
                    e = System.Threading.Interlocked.CompareExchange<telephonySmsplusShortCodesListCompletedEventHandler>(ref xw, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Handlers for dedicatedFilterIrcServerRuleAddCompleted are kept in xx.
        /// </summary>
        public event dedicatedFilterIrcServerRuleAddCompletedEventHandler dedicatedFilterIrcServerRuleAddCompleted {
            add {
                dedicatedFilterIrcServerRuleAddCompletedEventHandler e = xx;
                dedicatedFilterIrcServerRuleAddCompletedEventHandler k;
                do {
                    k = e;
                    // For example, [A, B] plus [C, D] gives [A, B, C, D]: the whole invocation
                    // list of value is appended after k's.
                    dedicatedFilterIrcServerRuleAddCompletedEventHandler m = (dedicatedFilterIrcServerRuleAddCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<dedicatedFilterIrcServerRuleAddCompletedEventHandler>(ref xx, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                dedicatedFilterIrcServerRuleAddCompletedEventHandler e = xx;
                dedicatedFilterIrcServerRuleAddCompletedEventHandler k;
                do {
                    k = e;
                    // Removing [C, D] from [A, B, C, D] gives [A, B], which is the reverse of the
                    // combine above.
                    dedicatedFilterIrcServerRuleAddCompletedEventHandler m = (dedicatedFilterIrcServerRuleAddCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<dedicatedFilterIrcServerRuleAddCompletedEventHandler>(ref xx, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// dedicatedVirtualMacIpAddCompleted follows the same scheme, with its delegate in xy.
        /// </summary>
        public event dedicatedVirtualMacIpAddCompletedEventHandler dedicatedVirtualMacIpAddCompleted {
            add {
                dedicatedVirtualMacIpAddCompletedEventHandler e = xy;
                dedicatedVirtualMacIpAddCompletedEventHandler k;
                do {
                    k = e;
                    dedicatedVirtualMacIpAddCompletedEventHandler m = (dedicatedVirtualMacIpAddCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    // The loop only exits once a swap has succeeded. That happens once the
                    // returned e equals the k that m was built from, which guarantees that xy now
                    // holds m.
                    e = System.Threading.Interlocked.CompareExchange<dedicatedVirtualMacIpAddCompletedEventHandler>(ref xy, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                dedicatedVirtualMacIpAddCompletedEventHandler e = xy;
                dedicatedVirtualMacIpAddCompletedEventHandler k;
                do {
                    k = e;
                    // Two threads removing the same handler each remove one occurrence. With [A,
                    // A], both succeed and xy ends up null.
                    dedicatedVirtualMacIpAddCompletedEventHandler m = (dedicatedVirtualMacIpAddCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<dedicatedVirtualMacIpAddCompletedEventHandler>(ref xy, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Handlers for telephonyAliasToSipPossibilitiesCompleted are stored in xz.
        /// </summary>
        public event telephonyAliasToSipPossibilitiesCompletedEventHandler telephonyAliasToSipPossibilitiesCompleted {
            add {
                telephonyAliasToSipPossibilitiesCompletedEventHandler e = xz;
                telephonyAliasToSipPossibilitiesCompletedEventHandler k;
                do {
                    k = e;
                    // Even if Combine gives the same result as k (when value is null), the swap
                    // still runs and succeeds without changing xz.
                    telephonyAliasToSipPossibilitiesCompletedEventHandler m = (telephonyAliasToSipPossibilitiesCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyAliasToSipPossibilitiesCompletedEventHandler>(ref xz, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonyAliasToSipPossibilitiesCompletedEventHandler e = xz;
                telephonyAliasToSipPossibilitiesCompletedEventHandler k;
                do {
                    k = e;
                    telephonyAliasToSipPossibilitiesCompletedEventHandler m = (telephonyAliasToSipPossibilitiesCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyAliasToSipPossibilitiesCompletedEventHandler>(ref xz, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Manages telephonyAbbreviatedNumberOnGroupAddCompleted through the delegate in ya.
        /// </summary>
        public event telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler telephonyAbbreviatedNumberOnGroupAddCompleted {
            add {
                telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler e = ya;
                telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler k;
                do {
                    k = e;
                    // No state is shared between the events, so this loop contends only with other
                    // add and remove calls on this same event.
                    telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler m = (telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler>(ref ya, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler e = ya;
                telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler k;
                do {
                    k = e;
                    telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler m = (telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler>(ref ya, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Subscribers of telephonyHuntingModificationQueueCompleted are kept in yb.
        /// </summary>
        public event telephonyHuntingModificationQueueCompletedEventHandler telephonyHuntingModificationQueueCompleted {
            add {
                telephonyHuntingModificationQueueCompletedEventHandler e = yb;
                telephonyHuntingModificationQueueCompletedEventHandler k;
                do {
                    k = e;
                    telephonyHuntingModificationQueueCompletedEventHandler m = (telephonyHuntingModificationQueueCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyHuntingModificationQueueCompletedEventHandler>(ref yb, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonyHuntingModificationQueueCompletedEventHandler e = yb;
                telephonyHuntingModificationQueueCompletedEventHandler k;
                do {
                    k = e;
                    // A handler added by another thread during this removal is kept, because the
                    // rebuild starts from the returned list.
                    telephonyHuntingModificationQueueCompletedEventHandler m = (telephonyHuntingModificationQueueCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyHuntingModificationQueueCompletedEventHandler>(ref yb, m, k);
                }
                while ((object)e != (object)k);
            }
        }
        
        /// <summary>
        /// Subscribers of telephonyDirectoryInfoCompleted are kept in yc, the last of the fourteen
        /// fields, and are updated by the same loop.
        /// </summary>
        public event telephonyDirectoryInfoCompletedEventHandler telephonyDirectoryInfoCompleted {
            add {
                telephonyDirectoryInfoCompletedEventHandler e = yc;
                telephonyDirectoryInfoCompletedEventHandler k;
                do {
                    k = e;
                    telephonyDirectoryInfoCompletedEventHandler m = (telephonyDirectoryInfoCompletedEventHandler)(object)System.Delegate.Combine((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyDirectoryInfoCompletedEventHandler>(ref yc, m, k);
                }
                while ((object)e != (object)k);
            }
            remove {
                telephonyDirectoryInfoCompletedEventHandler e = yc;
                telephonyDirectoryInfoCompletedEventHandler k;
                do {
                    k = e;
                    // Removing from yc leaves every other event's handlers untouched, since each
                    // accessor swaps only its own field.
                    telephonyDirectoryInfoCompletedEventHandler m = (telephonyDirectoryInfoCompletedEventHandler)(object)System.Delegate.Remove((System.Delegate)k, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<telephonyDirectoryInfoCompletedEventHandler>(ref yc, m, k);
                }
                while ((object)e != (object)k);
            }
        }
    }
}
