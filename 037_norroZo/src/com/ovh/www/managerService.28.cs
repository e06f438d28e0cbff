/*
 * Stores the subscriber lists for fifteen completion events on the partial managerService class,
 * which derives from SoapHttpClientProtocol. Each event has its own delegate field, yd through yr
 * in declaration order, and the add and remove accessors write only to that field. Every accessor
 * uses the same lock-free pattern. It reads the field, builds a new delegate with Delegate.Combine
 * or Delegate.Remove, and publishes it with Interlocked.CompareExchange, retrying while another
 * thread has replaced the field in the meantime. Delegates are immutable, so a reader of a field
 * sees either the old list or the new one, never a half-built list. The accessors only store
 * handlers and never invoke one.
 */
namespace norroZo.com.ovh.www {
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Subscriptions to this event live in field yd. Its add and remove accessors are the
        /// template that the other fourteen events repeat with their own field and handler type, so
        /// a change to the pattern has to be made in all thirty accessors.
        /// </summary>
        public event telephonyBillDetailsCompletedEventHandler telephonyBillDetailsCompleted {
            add {
                // The field is read once before the loop. On a retry the snapshot is refreshed
                // from CompareExchange's return value rather than by reading the field again.
                telephonyBillDetailsCompletedEventHandler inValue = this.yd;
                telephonyBillDetailsCompletedEventHandler outValue;
                // Each pass assumes outValue is the list it is replacing. The pass succeeds only
                // if the field still holds exactly that object when the exchange runs.
                do {
                    outValue = inValue;
                    // Combine builds a new delegate and leaves outValue unchanged. With an empty
                    // field (null) the result is just value, and a null value returns the existing
                    // list. Adding the same handler twice puts it in the list twice, so it runs
                    // twice.
                    telephonyBillDetailsCompletedEventHandler newValue = ((telephonyBillDetailsCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    // CompareExchange stores newValue only if the field still references outValue,
                    // and returns whatever the field held. Example: the field holds [A] and two
                    // threads add B and C at once. C's exchange wins, giving [A,C]. B's exchange
                    // returns [A,C], which is not [A], so B loops, builds [A,C,B] and succeeds.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yd, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            // Removal uses the same compare-and-swap retry. Without it, a removal working from a
            // stale list could overwrite a handler that another thread had just added.
            remove {
                telephonyBillDetailsCompletedEventHandler inValue = this.yd;
                telephonyBillDetailsCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    // Remove drops the last occurrence of value from the list. If value is not in
                    // the list, the list's contents stay the same. Removing the only handler
                    // yields null, which leaves the field empty for the next add.
                    telephonyBillDetailsCompletedEventHandler newValue = ((telephonyBillDetailsCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    // The loop ends as soon as the field still matches outValue, whether or not
                    // Remove actually changed the list.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yd, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field ye backs this event. Its accessors repeat the yd pattern, differing only in the
        /// field and the delegate type.
        /// </summary>
        public event dedicatedRipeGetRipeIdsCompletedEventHandler dedicatedRipeGetRipeIdsCompleted {
            add {
                dedicatedRipeGetRipeIdsCompletedEventHandler inValue = this.ye;
                dedicatedRipeGetRipeIdsCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    // Combine and Remove both return the base Delegate type, so each result is
                    // cast back to the event's own handler type before it is stored.
                    dedicatedRipeGetRipeIdsCompletedEventHandler newValue = ((dedicatedRipeGetRipeIdsCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.ye, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                dedicatedRipeGetRipeIdsCompletedEventHandler inValue = this.ye;
                dedicatedRipeGetRipeIdsCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    dedicatedRipeGetRipeIdsCompletedEventHandler newValue = ((dedicatedRipeGetRipeIdsCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    // If a concurrent add to ye lands between the read and this exchange, the
                    // exchange fails and the removal is redone on the newer list, so both changes
                    // survive.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.ye, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yf holds this event's handlers and is updated only through the two accessors
        /// below.
        /// </summary>
        public event telephonyLineLogsNotificationOptionsModifyCompletedEventHandler telephonyLineLogsNotificationOptionsModifyCompleted {
            add {
                telephonyLineLogsNotificationOptionsModifyCompletedEventHandler inValue = this.yf;
                telephonyLineLogsNotificationOptionsModifyCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyLineLogsNotificationOptionsModifyCompletedEventHandler newValue = ((telephonyLineLogsNotificationOptionsModifyCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    // The comparison is by reference, not by delegate equality. A list that
                    // another thread rebuilt with the same handlers is a different object, so it
                    // still forces a retry.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yf, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                telephonyLineLogsNotificationOptionsModifyCompletedEventHandler inValue = this.yf;
                telephonyLineLogsNotificationOptionsModifyCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyLineLogsNotificationOptionsModifyCompletedEventHandler newValue = ((telephonyLineLogsNotificationOptionsModifyCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yf, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yg backs this event. Subscribing and unsubscribing follow the shared retry loop.
        /// </summary>
        public event dnsInstallCustomCompletedEventHandler dnsInstallCustomCompleted {
            add {
                dnsInstallCustomCompletedEventHandler inValue = this.yg;
                dnsInstallCustomCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    // Handlers are appended at the end, so the invocation order matches the order
                    // in which the add accessor succeeded across threads.
                    dnsInstallCustomCompletedEventHandler newValue = ((dnsInstallCustomCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yg, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                dnsInstallCustomCompletedEventHandler inValue = this.yg;
                dnsInstallCustomCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    dnsInstallCustomCompletedEventHandler newValue = ((dnsInstallCustomCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yg, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yh stores the subscribers of this event.
        /// </summary>
        public event sqlpriveMysqlActivateOvhManagementCompletedEventHandler sqlpriveMysqlActivateOvhManagementCompleted {
            add {
                sqlpriveMysqlActivateOvhManagementCompletedEventHandler inValue = this.yh;
                sqlpriveMysqlActivateOvhManagementCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    sqlpriveMysqlActivateOvhManagementCompletedEventHandler newValue = ((sqlpriveMysqlActivateOvhManagementCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yh, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                sqlpriveMysqlActivateOvhManagementCompletedEventHandler inValue = this.yh;
                sqlpriveMysqlActivateOvhManagementCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    // Unsubscribing null passes null to Remove, which returns the list as it was,
                    // so the field keeps its handlers.
                    sqlpriveMysqlActivateOvhManagementCompletedEventHandler newValue = ((sqlpriveMysqlActivateOvhManagementCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yh, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yi backs this event under the same compare-and-swap pattern.
        /// </summary>
        public event telephonyClick2CallDoBySessionCompletedEventHandler telephonyClick2CallDoBySessionCompleted {
            add {
                // A stale first read costs only one failed exchange and one more pass of the loop
                // with the value that CompareExchange returned.
                telephonyClick2CallDoBySessionCompletedEventHandler inValue = this.yi;
                telephonyClick2CallDoBySessionCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyClick2CallDoBySessionCompletedEventHandler newValue = ((telephonyClick2CallDoBySessionCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yi, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                telephonyClick2CallDoBySessionCompletedEventHandler inValue = this.yi;
                telephonyClick2CallDoBySessionCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyClick2CallDoBySessionCompletedEventHandler newValue = ((telephonyClick2CallDoBySessionCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yi, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yj holds this event's invocation list.
        /// </summary>
        public event telephonyAbbreviatedNumberAddCompletedEventHandler telephonyAbbreviatedNumberAddCompleted {
            add {
                telephonyAbbreviatedNumberAddCompletedEventHandler inValue = this.yj;
                telephonyAbbreviatedNumberAddCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyAbbreviatedNumberAddCompletedEventHandler newValue = ((telephonyAbbreviatedNumberAddCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yj, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                telephonyAbbreviatedNumberAddCompletedEventHandler inValue = this.yj;
                telephonyAbbreviatedNumberAddCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    // A handler that was added twice needs two removals, because each call to
                    // Remove takes out only its last occurrence.
                    telephonyAbbreviatedNumberAddCompletedEventHandler newValue = ((telephonyAbbreviatedNumberAddCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yj, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yk backs this event and is written only through the exchange in these accessors.
        /// </summary>
        public event prepaidGetThresholdCompletedEventHandler prepaidGetThresholdCompleted {
            add {
                prepaidGetThresholdCompletedEventHandler inValue = this.yk;
                prepaidGetThresholdCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    prepaidGetThresholdCompletedEventHandler newValue = ((prepaidGetThresholdCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yk, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            // Removing from an empty field passes null as outValue. Remove then yields null, and
            // the exchange succeeds as long as the field is still null.
            remove {
                prepaidGetThresholdCompletedEventHandler inValue = this.yk;
                prepaidGetThresholdCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    prepaidGetThresholdCompletedEventHandler newValue = ((prepaidGetThresholdCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yk, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yl stores this event's subscribers using the shared lock-free add and remove
        /// loops.
        /// </summary>
        public event domainWhoisObfuscatorUnsetAllCompletedEventHandler domainWhoisObfuscatorUnsetAllCompleted {
            add {
                domainWhoisObfuscatorUnsetAllCompletedEventHandler inValue = this.yl;
                domainWhoisObfuscatorUnsetAllCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    domainWhoisObfuscatorUnsetAllCompletedEventHandler newValue = ((domainWhoisObfuscatorUnsetAllCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    // Under heavy contention the loop may run several times, but each failed pass
                    // leaves the field unchanged, so no partial update is ever visible.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yl, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                domainWhoisObfuscatorUnsetAllCompletedEventHandler inValue = this.yl;
                domainWhoisObfuscatorUnsetAllCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    domainWhoisObfuscatorUnsetAllCompletedEventHandler newValue = ((domainWhoisObfuscatorUnsetAllCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yl, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field ym backs this event.
        /// </summary>
        public event multiFtpDelCompletedEventHandler multiFtpDelCompleted {
            add {
                multiFtpDelCompletedEventHandler inValue = this.ym;
                multiFtpDelCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    multiFtpDelCompletedEventHandler newValue = ((multiFtpDelCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    // The exchange compares against outValue, which is the snapshot the new list
                    // was built from. Comparing against a fresh read instead could publish a list
                    // built from stale contents.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.ym, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                multiFtpDelCompletedEventHandler inValue = this.ym;
                multiFtpDelCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    multiFtpDelCompletedEventHandler newValue = ((multiFtpDelCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.ym, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yn holds this event's handlers under the same accessor pattern.
        /// </summary>
        public event sqlpriveMysqlGetPossibleDumpCompletedEventHandler sqlpriveMysqlGetPossibleDumpCompleted {
            add {
                sqlpriveMysqlGetPossibleDumpCompletedEventHandler inValue = this.yn;
                sqlpriveMysqlGetPossibleDumpCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    sqlpriveMysqlGetPossibleDumpCompletedEventHandler newValue = ((sqlpriveMysqlGetPossibleDumpCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yn, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            // The removal mirrors the add accessor, with Remove in place of Combine.
            remove {
                sqlpriveMysqlGetPossibleDumpCompletedEventHandler inValue = this.yn;
                sqlpriveMysqlGetPossibleDumpCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    sqlpriveMysqlGetPossibleDumpCompletedEventHandler newValue = ((sqlpriveMysqlGetPossibleDumpCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yn, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yo backs this event. Its accessors touch no other field, so subscriptions to
        /// different events never contend with each other.
        /// </summary>
        public event telephonyNumberOrderCompletedEventHandler telephonyNumberOrderCompleted {
            add {
                telephonyNumberOrderCompletedEventHandler inValue = this.yo;
                telephonyNumberOrderCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyNumberOrderCompletedEventHandler newValue = ((telephonyNumberOrderCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yo, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                telephonyNumberOrderCompletedEventHandler inValue = this.yo;
                telephonyNumberOrderCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyNumberOrderCompletedEventHandler newValue = ((telephonyNumberOrderCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yo, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yp stores this event's handler list.
        /// </summary>
        public event telephonyLineSetIpRestrictionCompletedEventHandler telephonyLineSetIpRestrictionCompleted {
            add {
                telephonyLineSetIpRestrictionCompletedEventHandler inValue = this.yp;
                telephonyLineSetIpRestrictionCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyLineSetIpRestrictionCompletedEventHandler newValue = ((telephonyLineSetIpRestrictionCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    // A successful exchange returns outValue itself, which is what ends the loop.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yp, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                telephonyLineSetIpRestrictionCompletedEventHandler inValue = this.yp;
                telephonyLineSetIpRestrictionCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyLineSetIpRestrictionCompletedEventHandler newValue = ((telephonyLineSetIpRestrictionCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yp, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yq backs this event under the shared compare-and-swap accessors.
        /// </summary>
        public event prepaidGetHistoryCompletedEventHandler prepaidGetHistoryCompleted {
            add {
                prepaidGetHistoryCompletedEventHandler inValue = this.yq;
                prepaidGetHistoryCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    prepaidGetHistoryCompletedEventHandler newValue = ((prepaidGetHistoryCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yq, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            // Removal from yq may be called from any thread. Contention is resolved by retrying,
            // not by blocking.
            remove {
                prepaidGetHistoryCompletedEventHandler inValue = this.yq;
                prepaidGetHistoryCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    prepaidGetHistoryCompletedEventHandler newValue = ((prepaidGetHistoryCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yq, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
        /// <summary>
        /// Field yr backs the last event of this partial class and follows the same pattern as yd.
        /// </summary>
        public event telephonyLineSetCodecsCompletedEventHandler telephonyLineSetCodecsCompleted {
            add {
                telephonyLineSetCodecsCompletedEventHandler inValue = this.yr;
                telephonyLineSetCodecsCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyLineSetCodecsCompletedEventHandler newValue = ((telephonyLineSetCodecsCompletedEventHandler)(global::System.Delegate.Combine(outValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yr, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
            remove {
                telephonyLineSetCodecsCompletedEventHandler inValue = this.yr;
                telephonyLineSetCodecsCompletedEventHandler outValue;
                do {
                    outValue = inValue;
                    telephonyLineSetCodecsCompletedEventHandler newValue = ((telephonyLineSetCodecsCompletedEventHandler)(global::System.Delegate.Remove(outValue, value)));
                    // If the field changed since the snapshot, the returned list becomes the next
                    // outValue and the removal is recomputed from it.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.yr, newValue, outValue);
                }
                while ((object.ReferenceEquals(inValue, outValue) == false));
            }
        }
    }
}
