/*
 * Declares sixteen public completion events on the managerService class, which derives from
 * SoapHttpClientProtocol. Each event keeps its handlers in its own delegate field and updates that
 * field without a lock. An add or remove accessor reads the current delegate and builds a new one
 * with Delegate.Combine or Delegate.Remove. It then publishes the result with
 * Interlocked.CompareExchange, retrying until no other thread changed the field in between. The
 * fields are independent, so subscribing to one event never touches another, and the accessors
 * need no call order. Nothing here raises an event; these accessors only maintain each event's
 * handler list.
 */
namespace norroZo.com.ovh.www {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event dedicatedMonitoringListCompletedEventHandler dedicatedMonitoringListCompleted {
            // Subscribes value without taking a lock. The accessor keeps trying to replace the
            // stored list with one that also contains value, until its replacement lands on a
            // field nobody changed meanwhile.
            add {
                // First snapshot of the list in pu. It is null when nothing has subscribed yet,
                // and Delegate.Combine then yields value itself as the whole list.
                dedicatedMonitoringListCompletedEventHandler dedicatedMonitoringListCompleted2 = this.pu;
                // Records which snapshot a given pass was built from, so the exchange can tell
                // whether another thread replaced pu after the read.
                dedicatedMonitoringListCompletedEventHandler dedicatedMonitoringListCompleted3;
                // Each pass is one optimistic attempt. The loop condition casts both sides to
                // object so it compares references, as CompareExchange does, rather than delegate
                // equality, which treats two distinct but equal lists as the same.
                do {
                    dedicatedMonitoringListCompleted3 = dedicatedMonitoringListCompleted2;
                    // CompareExchange stores the combined list only if pu still holds the
                    // snapshot, and returns what pu held beforehand; that value becomes the next
                    // snapshot. Example: pu holds A and two threads add B and C at once. The first
                    // exchange makes A+B; the other thread gets A+B back instead of A, loops, and
                    // stores A+B+C.
                    dedicatedMonitoringListCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.pu, ((dedicatedMonitoringListCompletedEventHandler)(Delegate.Combine(dedicatedMonitoringListCompleted3, value))), dedicatedMonitoringListCompleted3);
                } while ((object)dedicatedMonitoringListCompleted2 != (object)dedicatedMonitoringListCompleted3);
            }
            // Unsubscribes through the same retry loop, so an add and a remove racing on different
            // threads cannot overwrite each other's result.
            remove {
                // On an empty list, Delegate.Remove of a null source gives null, so the exchange
                // stores null again and the removal has no effect.
                dedicatedMonitoringListCompletedEventHandler dedicatedMonitoringListCompleted2 = this.pu;
                dedicatedMonitoringListCompletedEventHandler dedicatedMonitoringListCompleted3;
                do {
                    dedicatedMonitoringListCompleted3 = dedicatedMonitoringListCompleted2;
                    // Delegate.Remove drops the last occurrence of value. A handler subscribed
                    // twice stays subscribed once after one removal, a handler never added leaves
                    // the list as it was, and removing the only handler leaves null.
                    dedicatedMonitoringListCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.pu, ((dedicatedMonitoringListCompletedEventHandler)(Delegate.Remove(dedicatedMonitoringListCompleted3, value))), dedicatedMonitoringListCompleted3);
                } while ((object)dedicatedMonitoringListCompleted2 != (object)dedicatedMonitoringListCompleted3);
            }
        }
        
        /// <remarks/>
        public event telephonyDirectoryModifyAddressCompletedEventHandler telephonyDirectoryModifyAddressCompleted {
            // Same lock-free subscribe loop, here guarding the list in pv for
            // telephonyDirectoryModifyAddressCompleted.
            add {
                // pv is read once before the loop. Later passes reuse the value returned by the
                // failed exchange rather than reading pv again.
                telephonyDirectoryModifyAddressCompletedEventHandler telephonyDirectoryModifyAddressCompleted2 = this.pv;
                telephonyDirectoryModifyAddressCompletedEventHandler telephonyDirectoryModifyAddressCompleted3;
                do {
                    telephonyDirectoryModifyAddressCompleted3 = telephonyDirectoryModifyAddressCompleted2;
                    // Combine appends value after the existing handlers, so they keep subscription
                    // order. If value is null, Combine returns the snapshot itself and the
                    // exchange rewrites the same reference.
                    telephonyDirectoryModifyAddressCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.pv, ((telephonyDirectoryModifyAddressCompletedEventHandler)(Delegate.Combine(telephonyDirectoryModifyAddressCompleted3, value))), telephonyDirectoryModifyAddressCompleted3);
                } while ((object)telephonyDirectoryModifyAddressCompleted2 != (object)telephonyDirectoryModifyAddressCompleted3);
            }
            // Removal from pv mirrors the add accessor above, differing only in Delegate.Remove.
            remove {
                telephonyDirectoryModifyAddressCompletedEventHandler telephonyDirectoryModifyAddressCompleted2 = this.pv;
                telephonyDirectoryModifyAddressCompletedEventHandler telephonyDirectoryModifyAddressCompleted3;
                do {
                    telephonyDirectoryModifyAddressCompleted3 = telephonyDirectoryModifyAddressCompleted2;
                    // If another thread removed the same handler first, this exchange fails and
                    // the loop retries against the newer list. Remove then finds nothing and
                    // returns that list unchanged, so the second pass succeeds without altering
                    // it.
                    telephonyDirectoryModifyAddressCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.pv, ((telephonyDirectoryModifyAddressCompletedEventHandler)(Delegate.Remove(telephonyDirectoryModifyAddressCompleted3, value))), telephonyDirectoryModifyAddressCompleted3);
                } while ((object)telephonyDirectoryModifyAddressCompleted2 != (object)telephonyDirectoryModifyAddressCompleted3);
            }
        }
        
        /// <remarks/>
        public event managedServicesPartitionStatusCheckCompletedEventHandler managedServicesPartitionStatusCheckCompleted {
            // Subscribing to managedServicesPartitionStatusCheckCompleted goes through pw with the
            // same compare-and-retry loop.
            add {
                managedServicesPartitionStatusCheckCompletedEventHandler managedServicesPartitionStatusCheckCompleted2 = this.pw;
                managedServicesPartitionStatusCheckCompletedEventHandler managedServicesPartitionStatusCheckCompleted3;
                // The loop never blocks. Under contention a thread may run several passes, and
                // each failed pass throws away the delegate it built.
                do {
                    managedServicesPartitionStatusCheckCompleted3 = managedServicesPartitionStatusCheckCompleted2;
                    // Delegates are immutable, so Combine allocates a new list and never alters
                    // the snapshot. Any code still holding the old list keeps seeing the handlers
                    // it had.
                    managedServicesPartitionStatusCheckCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.pw, ((managedServicesPartitionStatusCheckCompletedEventHandler)(Delegate.Combine(managedServicesPartitionStatusCheckCompleted3, value))), managedServicesPartitionStatusCheckCompleted3);
                } while ((object)managedServicesPartitionStatusCheckCompleted2 != (object)managedServicesPartitionStatusCheckCompleted3);
            }
            // Unsubscribing from pw; a failed pass costs only a discarded Remove result before the
            // loop tries again.
            remove {
                managedServicesPartitionStatusCheckCompletedEventHandler managedServicesPartitionStatusCheckCompleted2 = this.pw;
                managedServicesPartitionStatusCheckCompletedEventHandler managedServicesPartitionStatusCheckCompleted3;
                do {
                    managedServicesPartitionStatusCheckCompleted3 = managedServicesPartitionStatusCheckCompleted2;
                    // Until the exchange succeeds, pw is untouched. Another thread reading pw sees
                    // either the full old list or the full new one, never a partial list.
                    managedServicesPartitionStatusCheckCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.pw, ((managedServicesPartitionStatusCheckCompletedEventHandler)(Delegate.Remove(managedServicesPartitionStatusCheckCompleted3, value))), managedServicesPartitionStatusCheckCompleted3);
                } while ((object)managedServicesPartitionStatusCheckCompleted2 != (object)managedServicesPartitionStatusCheckCompleted3);
            }
        }
        
        /// <remarks/>
        public event cmsAvailableListCompletedEventHandler cmsAvailableListCompleted {
            // Adds a handler to the list in px for cmsAvailableListCompleted.
            add {
                cmsAvailableListCompletedEventHandler cmsAvailableListCompleted2 = this.px;
                cmsAvailableListCompletedEventHandler cmsAvailableListCompleted3;
                do {
                    cmsAvailableListCompleted3 = cmsAvailableListCompleted2;
                    // Delegate.Combine is typed as returning Delegate, so the result is cast back
                    // to the handler type before it is stored. Both operands already have that
                    // type, so the cast holds.
                    cmsAvailableListCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.px, ((cmsAvailableListCompletedEventHandler)(Delegate.Combine(cmsAvailableListCompleted3, value))), cmsAvailableListCompleted3);
                } while ((object)cmsAvailableListCompleted2 != (object)cmsAvailableListCompleted3);
            }
            // Removes a handler from px. The cast on Remove's result also accepts null, which is
            // what an emptied list becomes.
            remove {
                cmsAvailableListCompletedEventHandler cmsAvailableListCompleted2 = this.px;
                cmsAvailableListCompletedEventHandler cmsAvailableListCompleted3;
                do {
                    cmsAvailableListCompleted3 = cmsAvailableListCompleted2;
                    // Worked case: px holds A+B, and value is B+A, a multicast delegate. Remove
                    // finds no contiguous run B,A in the list, so px is left as A+B.
                    cmsAvailableListCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.px, ((cmsAvailableListCompletedEventHandler)(Delegate.Remove(cmsAvailableListCompleted3, value))), cmsAvailableListCompleted3);
                } while ((object)cmsAvailableListCompleted2 != (object)cmsAvailableListCompleted3);
            }
        }
        
        /// <remarks/>
        public event telephonyNicSetMgcpIpRestrictionCompletedEventHandler telephonyNicSetMgcpIpRestrictionCompleted {
            // Subscribing to telephonyNicSetMgcpIpRestrictionCompleted goes through the field py.
            add {
                telephonyNicSetMgcpIpRestrictionCompletedEventHandler telephonyNicSetMgcpIpRestrictionCompleted2 = this.py;
                telephonyNicSetMgcpIpRestrictionCompletedEventHandler telephonyNicSetMgcpIpRestrictionCompleted3;
                do {
                    telephonyNicSetMgcpIpRestrictionCompleted3 = telephonyNicSetMgcpIpRestrictionCompleted2;
                    // With no other thread active, one pass suffices: the exchange returns exactly
                    // the snapshot, the loop condition is false, and the accessor returns.
                    telephonyNicSetMgcpIpRestrictionCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.py, ((telephonyNicSetMgcpIpRestrictionCompletedEventHandler)(Delegate.Combine(telephonyNicSetMgcpIpRestrictionCompleted3, value))), telephonyNicSetMgcpIpRestrictionCompleted3);
                } while ((object)telephonyNicSetMgcpIpRestrictionCompleted2 != (object)telephonyNicSetMgcpIpRestrictionCompleted3);
            }
            // Unsubscribes from py with the same retry scheme.
            remove {
                telephonyNicSetMgcpIpRestrictionCompletedEventHandler telephonyNicSetMgcpIpRestrictionCompleted2 = this.py;
                telephonyNicSetMgcpIpRestrictionCompletedEventHandler telephonyNicSetMgcpIpRestrictionCompleted3;
                do {
                    telephonyNicSetMgcpIpRestrictionCompleted3 = telephonyNicSetMgcpIpRestrictionCompleted2;
                    // Trace with py holding A+B while thread 1 removes A and thread 2 removes B.
                    // If thread 1 lands first, py becomes B. Thread 2's exchange then fails and
                    // returns B, and its retry removes B, leaving py null.
                    telephonyNicSetMgcpIpRestrictionCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.py, ((telephonyNicSetMgcpIpRestrictionCompletedEventHandler)(Delegate.Remove(telephonyNicSetMgcpIpRestrictionCompleted3, value))), telephonyNicSetMgcpIpRestrictionCompleted3);
                } while ((object)telephonyNicSetMgcpIpRestrictionCompleted2 != (object)telephonyNicSetMgcpIpRestrictionCompleted3);
            }
        }
        
        /// <remarks/>
        public event telephonySecurityDepositCreditCompletedEventHandler telephonySecurityDepositCreditCompleted {
            // Subscribing to telephonySecurityDepositCreditCompleted updates the field pz.
            add {
                telephonySecurityDepositCreditCompletedEventHandler telephonySecurityDepositCreditCompleted2 = this.pz;
                telephonySecurityDepositCreditCompletedEventHandler telephonySecurityDepositCreditCompleted3;
                do {
                    telephonySecurityDepositCreditCompleted3 = telephonySecurityDepositCreditCompleted2;
                    // Duplicates are not filtered. Adding handler A twice makes pz hold A+A, and A
                    // then runs twice each time the list is invoked.
                    telephonySecurityDepositCreditCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.pz, ((telephonySecurityDepositCreditCompletedEventHandler)(Delegate.Combine(telephonySecurityDepositCreditCompleted3, value))), telephonySecurityDepositCreditCompleted3);
                } while ((object)telephonySecurityDepositCreditCompleted2 != (object)telephonySecurityDepositCreditCompleted3);
            }
            // Unsubscribes from pz.
            remove {
                telephonySecurityDepositCreditCompletedEventHandler telephonySecurityDepositCreditCompleted2 = this.pz;
                telephonySecurityDepositCreditCompletedEventHandler telephonySecurityDepositCreditCompleted3;
                do {
                    telephonySecurityDepositCreditCompleted3 = telephonySecurityDepositCreditCompleted2;
                    // Continuing the duplicate case: one removal turns A+A back into A, and a
                    // second removal turns it into null.
                    telephonySecurityDepositCreditCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.pz, ((telephonySecurityDepositCreditCompletedEventHandler)(Delegate.Remove(telephonySecurityDepositCreditCompleted3, value))), telephonySecurityDepositCreditCompleted3);
                } while ((object)telephonySecurityDepositCreditCompleted2 != (object)telephonySecurityDepositCreditCompleted3);
            }
        }
        
        /// <remarks/>
        public event nicModifyLanguageCompletedEventHandler nicModifyLanguageCompleted {
            // Adds a handler for nicModifyLanguageCompleted, whose list lives in qa.
            add {
                nicModifyLanguageCompletedEventHandler nicModifyLanguageCompleted2 = this.qa;
                nicModifyLanguageCompletedEventHandler nicModifyLanguageCompleted3;
                do {
                    nicModifyLanguageCompleted3 = nicModifyLanguageCompleted2;
                    // A failed exchange leaves qa as the other thread wrote it. The loop then
                    // rebuilds the list from that newer value, so no concurrent subscriber is
                    // lost.
                    nicModifyLanguageCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qa, ((nicModifyLanguageCompletedEventHandler)(Delegate.Combine(nicModifyLanguageCompleted3, value))), nicModifyLanguageCompleted3);
                } while ((object)nicModifyLanguageCompleted2 != (object)nicModifyLanguageCompleted3);
            }
            // Removes a handler from qa.
            remove {
                nicModifyLanguageCompletedEventHandler nicModifyLanguageCompleted2 = this.qa;
                nicModifyLanguageCompletedEventHandler nicModifyLanguageCompleted3;
                do {
                    nicModifyLanguageCompleted3 = nicModifyLanguageCompleted2;
                    // Remove works on a snapshot. If the handler is re-added by another thread
                    // during this pass, the exchange fails and the retry sees the re-added copy.
                    nicModifyLanguageCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qa, ((nicModifyLanguageCompletedEventHandler)(Delegate.Remove(nicModifyLanguageCompleted3, value))), nicModifyLanguageCompleted3);
                } while ((object)nicModifyLanguageCompleted2 != (object)nicModifyLanguageCompleted3);
            }
        }
        
        /// <remarks/>
        public event telephonyLineOrderCompletedEventHandler telephonyLineOrderCompleted {
            // Subscribes to telephonyLineOrderCompleted through qb.
            add {
                telephonyLineOrderCompletedEventHandler telephonyLineOrderCompleted2 = this.qb;
                telephonyLineOrderCompletedEventHandler telephonyLineOrderCompleted3;
                do {
                    telephonyLineOrderCompleted3 = telephonyLineOrderCompleted2;
                    // qb changes only when the exchange succeeds, so a concurrent reader of qb
                    // never sees a list with value half-added.
                    telephonyLineOrderCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qb, ((telephonyLineOrderCompletedEventHandler)(Delegate.Combine(telephonyLineOrderCompleted3, value))), telephonyLineOrderCompleted3);
                } while ((object)telephonyLineOrderCompleted2 != (object)telephonyLineOrderCompleted3);
            }
            // Unsubscribes from qb.
            remove {
                telephonyLineOrderCompletedEventHandler telephonyLineOrderCompleted2 = this.qb;
                telephonyLineOrderCompletedEventHandler telephonyLineOrderCompleted3;
                do {
                    telephonyLineOrderCompleted3 = telephonyLineOrderCompleted2;
                    // Removing a multicast value such as B+C works only if B and C appear next to
                    // each other in that order. From A+B+C it leaves A; from B+A+C it changes
                    // nothing.
                    telephonyLineOrderCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qb, ((telephonyLineOrderCompletedEventHandler)(Delegate.Remove(telephonyLineOrderCompleted3, value))), telephonyLineOrderCompleted3);
                } while ((object)telephonyLineOrderCompleted2 != (object)telephonyLineOrderCompleted3);
            }
        }
        
        /// <remarks/>
        public event telephonyConferenceActionCompletedEventHandler telephonyConferenceActionCompleted {
            // Adds to qc for telephonyConferenceActionCompleted.
            add {
                telephonyConferenceActionCompletedEventHandler telephonyConferenceActionCompleted2 = this.qc;
                telephonyConferenceActionCompletedEventHandler telephonyConferenceActionCompleted3;
                do {
                    telephonyConferenceActionCompleted3 = telephonyConferenceActionCompleted2;
                    // As in each accessor here, the snapshot doubles as the comparand, so this
                    // pass succeeds only when qc still holds the exact object that Combine was
                    // built from.
                    telephonyConferenceActionCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qc, ((telephonyConferenceActionCompletedEventHandler)(Delegate.Combine(telephonyConferenceActionCompleted3, value))), telephonyConferenceActionCompleted3);
                } while ((object)telephonyConferenceActionCompleted2 != (object)telephonyConferenceActionCompleted3);
            }
            // Removes from qc.
            remove {
                telephonyConferenceActionCompletedEventHandler telephonyConferenceActionCompleted2 = this.qc;
                telephonyConferenceActionCompletedEventHandler telephonyConferenceActionCompleted3;
                do {
                    telephonyConferenceActionCompleted3 = telephonyConferenceActionCompleted2;
                    // Removing from an empty qc gives null again, so the pass exits at once with
                    // qc unchanged.
                    telephonyConferenceActionCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qc, ((telephonyConferenceActionCompletedEventHandler)(Delegate.Remove(telephonyConferenceActionCompleted3, value))), telephonyConferenceActionCompleted3);
                } while ((object)telephonyConferenceActionCompleted2 != (object)telephonyConferenceActionCompleted3);
            }
        }
        
        /// <remarks/>
        public event dedicatedBackupExcludeDelCompletedEventHandler dedicatedBackupExcludeDelCompleted {
            // Subscribes to dedicatedBackupExcludeDelCompleted through qd.
            add {
                dedicatedBackupExcludeDelCompletedEventHandler dedicatedBackupExcludeDelCompleted2 = this.qd;
                dedicatedBackupExcludeDelCompletedEventHandler dedicatedBackupExcludeDelCompleted3;
                do {
                    dedicatedBackupExcludeDelCompleted3 = dedicatedBackupExcludeDelCompleted2;
                    // Example with two racing adds: thread 1 stores its list on the first pass,
                    // while thread 2 needs a second pass, so thread 2 does two Combines and one is
                    // discarded.
                    dedicatedBackupExcludeDelCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qd, ((dedicatedBackupExcludeDelCompletedEventHandler)(Delegate.Combine(dedicatedBackupExcludeDelCompleted3, value))), dedicatedBackupExcludeDelCompleted3);
                } while ((object)dedicatedBackupExcludeDelCompleted2 != (object)dedicatedBackupExcludeDelCompleted3);
            }
            // Unsubscribes from qd.
            remove {
                dedicatedBackupExcludeDelCompletedEventHandler dedicatedBackupExcludeDelCompleted2 = this.qd;
                dedicatedBackupExcludeDelCompletedEventHandler dedicatedBackupExcludeDelCompleted3;
                do {
                    dedicatedBackupExcludeDelCompleted3 = dedicatedBackupExcludeDelCompleted2;
                    // Removal never throws for an absent handler; the exchange stores the
                    // unchanged list and the loop ends.
                    dedicatedBackupExcludeDelCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qd, ((dedicatedBackupExcludeDelCompletedEventHandler)(Delegate.Remove(dedicatedBackupExcludeDelCompleted3, value))), dedicatedBackupExcludeDelCompleted3);
                } while ((object)dedicatedBackupExcludeDelCompleted2 != (object)dedicatedBackupExcludeDelCompleted3);
            }
        }
        
        /// <remarks/>
        public event automatedMailUnlockCompletedEventHandler automatedMailUnlockCompleted {
            // Adds to qe for automatedMailUnlockCompleted, using the same compare-and-retry loop.
            add {
                automatedMailUnlockCompletedEventHandler automatedMailUnlockCompleted2 = this.qe;
                automatedMailUnlockCompletedEventHandler automatedMailUnlockCompleted3;
                do {
                    automatedMailUnlockCompleted3 = automatedMailUnlockCompleted2;
                    // Adding to an empty qe stores value itself rather than a one-element copy,
                    // because Combine with a null first operand returns the second.
                    automatedMailUnlockCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qe, ((automatedMailUnlockCompletedEventHandler)(Delegate.Combine(automatedMailUnlockCompleted3, value))), automatedMailUnlockCompleted3);
                } while ((object)automatedMailUnlockCompleted2 != (object)automatedMailUnlockCompleted3);
            }
            // Removes from qe.
            remove {
                automatedMailUnlockCompletedEventHandler automatedMailUnlockCompleted2 = this.qe;
                automatedMailUnlockCompletedEventHandler automatedMailUnlockCompleted3;
                do {
                    automatedMailUnlockCompleted3 = automatedMailUnlockCompleted2;
                    // Once the last handler is removed, qe goes back to null, the same state as
                    // before any subscription.
                    automatedMailUnlockCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qe, ((automatedMailUnlockCompletedEventHandler)(Delegate.Remove(automatedMailUnlockCompleted3, value))), automatedMailUnlockCompleted3);
                } while ((object)automatedMailUnlockCompleted2 != (object)automatedMailUnlockCompleted3);
            }
        }
        
        /// <remarks/>
        public event ripeQueryCompletedEventHandler ripeQueryCompleted {
            // Subscribes to ripeQueryCompleted via qf.
            add {
                ripeQueryCompletedEventHandler ripeQueryCompleted2 = this.qf;
                ripeQueryCompletedEventHandler ripeQueryCompleted3;
                do {
                    ripeQueryCompleted3 = ripeQueryCompleted2;
                    // The new list is built from the snapshot, not from qf. Reading qf again here
                    // would let a concurrent change slip in between the read and the exchange.
                    ripeQueryCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qf, ((ripeQueryCompletedEventHandler)(Delegate.Combine(ripeQueryCompleted3, value))), ripeQueryCompleted3);
                } while ((object)ripeQueryCompleted2 != (object)ripeQueryCompleted3);
            }
            // Unsubscribes from qf.
            remove {
                ripeQueryCompletedEventHandler ripeQueryCompleted2 = this.qf;
                ripeQueryCompletedEventHandler ripeQueryCompleted3;
                do {
                    ripeQueryCompleted3 = ripeQueryCompleted2;
                    // Remove matches by delegate equality, so a different delegate instance for
                    // the same method and target still removes the stored one.
                    ripeQueryCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qf, ((ripeQueryCompletedEventHandler)(Delegate.Remove(ripeQueryCompleted3, value))), ripeQueryCompleted3);
                } while ((object)ripeQueryCompleted2 != (object)ripeQueryCompleted3);
            }
        }
        
        /// <remarks/>
        public event loginCompletedEventHandler loginCompleted {
            // Subscribes to loginCompleted through qg.
            add {
                loginCompletedEventHandler loginCompleted2 = this.qg;
                loginCompletedEventHandler loginCompleted3;
                do {
                    loginCompleted3 = loginCompleted2;
                    // Each of the sixteen events has its own field. Contention on qg delays only
                    // other subscribers to loginCompleted.
                    loginCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qg, ((loginCompletedEventHandler)(Delegate.Combine(loginCompleted3, value))), loginCompleted3);
                } while ((object)loginCompleted2 != (object)loginCompleted3);
            }
            // Unsubscribes from qg.
            remove {
                loginCompletedEventHandler loginCompleted2 = this.qg;
                loginCompletedEventHandler loginCompleted3;
                do {
                    loginCompleted3 = loginCompleted2;
                    // A remove racing with an add on qg ends with both applied, whichever exchange
                    // lands first.
                    loginCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qg, ((loginCompletedEventHandler)(Delegate.Remove(loginCompleted3, value))), loginCompleted3);
                } while ((object)loginCompleted2 != (object)loginCompleted3);
            }
        }
        
        /// <remarks/>
        public event telephonyFunctionKeyDelCompletedEventHandler telephonyFunctionKeyDelCompleted {
            // Subscribes to telephonyFunctionKeyDelCompleted through qh.
            add {
                telephonyFunctionKeyDelCompletedEventHandler telephonyFunctionKeyDelCompleted2 = this.qh;
                telephonyFunctionKeyDelCompletedEventHandler telephonyFunctionKeyDelCompleted3;
                do {
                    telephonyFunctionKeyDelCompleted3 = telephonyFunctionKeyDelCompleted2;
                    // The combined list in qh keeps earlier subscribers first; value is appended
                    // at the end.
                    telephonyFunctionKeyDelCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qh, ((telephonyFunctionKeyDelCompletedEventHandler)(Delegate.Combine(telephonyFunctionKeyDelCompleted3, value))), telephonyFunctionKeyDelCompleted3);
                } while ((object)telephonyFunctionKeyDelCompleted2 != (object)telephonyFunctionKeyDelCompleted3);
            }
            // Unsubscribes from qh.
            remove {
                telephonyFunctionKeyDelCompletedEventHandler telephonyFunctionKeyDelCompleted2 = this.qh;
                telephonyFunctionKeyDelCompletedEventHandler telephonyFunctionKeyDelCompleted3;
                do {
                    telephonyFunctionKeyDelCompleted3 = telephonyFunctionKeyDelCompleted2;
                    // Of several equal handlers in qh, only the most recently added one is taken
                    // out.
                    telephonyFunctionKeyDelCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qh, ((telephonyFunctionKeyDelCompletedEventHandler)(Delegate.Remove(telephonyFunctionKeyDelCompleted3, value))), telephonyFunctionKeyDelCompleted3);
                } while ((object)telephonyFunctionKeyDelCompleted2 != (object)telephonyFunctionKeyDelCompleted3);
            }
        }
        
        /// <remarks/>
        public event popListByMasterNicCompletedEventHandler popListByMasterNicCompleted {
            // Subscribes to popListByMasterNicCompleted through qi.
            add {
                popListByMasterNicCompletedEventHandler popListByMasterNicCompleted2 = this.qi;
                popListByMasterNicCompletedEventHandler popListByMasterNicCompleted3;
                do {
                    popListByMasterNicCompleted3 = popListByMasterNicCompleted2;
                    // Combine with a null value leaves qi's list unchanged.
                    popListByMasterNicCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qi, ((popListByMasterNicCompletedEventHandler)(Delegate.Combine(popListByMasterNicCompleted3, value))), popListByMasterNicCompleted3);
                } while ((object)popListByMasterNicCompleted2 != (object)popListByMasterNicCompleted3);
            }
            // Unsubscribes from qi.
            remove {
                popListByMasterNicCompletedEventHandler popListByMasterNicCompleted2 = this.qi;
                popListByMasterNicCompletedEventHandler popListByMasterNicCompleted3;
                do {
                    popListByMasterNicCompleted3 = popListByMasterNicCompleted2;
                    // A null value leaves qi unchanged, since Remove with a null value returns the
                    // source.
                    popListByMasterNicCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qi, ((popListByMasterNicCompletedEventHandler)(Delegate.Remove(popListByMasterNicCompleted3, value))), popListByMasterNicCompleted3);
                } while ((object)popListByMasterNicCompleted2 != (object)popListByMasterNicCompleted3);
            }
        }
        
        /// <remarks/>
        public event serviceModifyOwnerInfosCompletedEventHandler serviceModifyOwnerInfosCompleted {
            // Subscribes to serviceModifyOwnerInfosCompleted through qj.
            add {
                serviceModifyOwnerInfosCompletedEventHandler serviceModifyOwnerInfosCompleted2 = this.qj;
                serviceModifyOwnerInfosCompletedEventHandler serviceModifyOwnerInfosCompleted3;
                do {
                    serviceModifyOwnerInfosCompleted3 = serviceModifyOwnerInfosCompleted2;
                    // The exchange publishes the combined list to qj only if no other thread
                    // replaced it since the snapshot; otherwise the loop runs again.
                    serviceModifyOwnerInfosCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qj, ((serviceModifyOwnerInfosCompletedEventHandler)(Delegate.Combine(serviceModifyOwnerInfosCompleted3, value))), serviceModifyOwnerInfosCompleted3);
                } while ((object)serviceModifyOwnerInfosCompleted2 != (object)serviceModifyOwnerInfosCompleted3);
            }
            // Unsubscribes from qj, the last of the sixteen event fields updated in this part of
            // managerService.
            remove {
                serviceModifyOwnerInfosCompletedEventHandler serviceModifyOwnerInfosCompleted2 = this.qj;
                serviceModifyOwnerInfosCompletedEventHandler serviceModifyOwnerInfosCompleted3;
                do {
                    serviceModifyOwnerInfosCompleted3 = serviceModifyOwnerInfosCompleted2;
                    // The loop ends only once qj holds the list this pass built, or an unchanged
                    // list when value was absent.
                    serviceModifyOwnerInfosCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.qj, ((serviceModifyOwnerInfosCompletedEventHandler)(Delegate.Remove(serviceModifyOwnerInfosCompleted3, value))), serviceModifyOwnerInfosCompleted3);
                } while ((object)serviceModifyOwnerInfosCompleted2 != (object)serviceModifyOwnerInfosCompleted3);
            }
        }
    }
}
