/*
 * Gives the managerService SOAP client sixteen public events whose add and remove accessors each
 * keep a delegate in their own field, wk through wz, and update it without a lock. Each accessor
 * takes a snapshot of its field, builds a new delegate from it with Delegate.Combine or
 * Delegate.Remove, and publishes that delegate with Interlocked.CompareExchange. If another thread
 * changed the field in between, it retries. Because delegates are immutable, a copy of a field
 * taken before an update keeps its old handler list. The add and remove accessors of one event
 * share its field, and no accessor touches another event's field.
 */
namespace norroZo.com.ovh.www {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event telephonySpareServiceListCompletedEventHandler telephonySpareServiceListCompleted {
            // Runs for each += on telephonySpareServiceListCompleted. It appends value to the
            // delegate held in wk and retries until no other thread has replaced wk during the
            // attempt.
            add {
                // The field is read once, outside the loop. On later passes the value returned by
                // CompareExchange becomes the snapshot, so a stale first read costs one extra pass
                // rather than a lost update.
                telephonySpareServiceListCompletedEventHandler telephonySpareServiceListCompletedEvent_local = this.wk;
                telephonySpareServiceListCompletedEventHandler telephonySpareServiceListCompletedEvent_tmp;
              // The loop ends when CompareExchange returns the same reference that was expected.
              // The condition casts to object so the test is reference identity, which is what
              // CompareExchange compares, rather than delegate equality by target and method.
              do {
                // tmp holds the value this pass expects wk to still hold. It must be refreshed
                // from local on each pass, because local now holds whatever value won the race.
                telephonySpareServiceListCompletedEvent_tmp = telephonySpareServiceListCompletedEvent_local;
                // Combine returns value itself when the snapshot is null, and the snapshot itself
                // when value is null, so the first subscription and a null handler need no special
                // case. Otherwise it builds a new delegate whose list is the snapshot's entries
                // followed by value's.
                telephonySpareServiceListCompletedEventHandler telephonySpareServiceListCompletedEvent_tmp_local = (telephonySpareServiceListCompletedEventHandler)System.Delegate.Combine(telephonySpareServiceListCompletedEvent_tmp, value);
                // CompareExchange writes the new delegate only if wk still references tmp, and
                // returns what wk held. Example: wk is [A] and this thread builds [A,B], but
                // another thread first stored [A,C]. The call returns [A,C], which differs from
                // tmp, so the next pass builds [A,C,B].
                telephonySpareServiceListCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wk, telephonySpareServiceListCompletedEvent_tmp_local, telephonySpareServiceListCompletedEvent_tmp);
              } while ((object)telephonySpareServiceListCompletedEvent_local != telephonySpareServiceListCompletedEvent_tmp);

            }
            // Runs for each -= on the same event and uses the same retry loop over wk, so add and
            // remove calls racing on this event are ordered by the swap rather than by a lock.
            remove {
                telephonySpareServiceListCompletedEventHandler telephonySpareServiceListCompletedEvent_local = this.wk;
                telephonySpareServiceListCompletedEventHandler telephonySpareServiceListCompletedEvent_tmp;
              do {
                telephonySpareServiceListCompletedEvent_tmp = telephonySpareServiceListCompletedEvent_local;
                // Remove drops the last occurrence of value's invocation list from the snapshot.
                // If value is not found, the snapshot is returned unchanged; if it was the only
                // entry, the result is null.
                telephonySpareServiceListCompletedEventHandler telephonySpareServiceListCompletedEvent_tmp_local = (telephonySpareServiceListCompletedEventHandler)System.Delegate.Remove(telephonySpareServiceListCompletedEvent_tmp, value);
                // When nothing was removed, the same reference is written back. CompareExchange
                // then returns tmp, and the loop exits after one pass with wk unchanged.
                telephonySpareServiceListCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wk, telephonySpareServiceListCompletedEvent_tmp_local, telephonySpareServiceListCompletedEvent_tmp);
              } while ((object)telephonySpareServiceListCompletedEvent_local != telephonySpareServiceListCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event popInfoCompletedEventHandler popInfoCompleted {
            // Same lock-free append as the previous event, over wl. Because each event has its own
            // field, a swap on wl never fails because of a change to another event's field.
            add {
                popInfoCompletedEventHandler popInfoCompletedEvent_local = this.wl;
                popInfoCompletedEventHandler popInfoCompletedEvent_tmp;
              do {
                popInfoCompletedEvent_tmp = popInfoCompletedEvent_local;
                // Combine keeps duplicates: adding handler A twice gives [A,A], so A runs twice
                // when the list is invoked and needs two removals before it is gone.
                popInfoCompletedEventHandler popInfoCompletedEvent_tmp_local = (popInfoCompletedEventHandler)System.Delegate.Combine(popInfoCompletedEvent_tmp, value);
                popInfoCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wl, popInfoCompletedEvent_tmp_local, popInfoCompletedEvent_tmp);
              } while ((object)popInfoCompletedEvent_local != popInfoCompletedEvent_tmp);

            }
            // A handler that was never added to popInfoCompleted leaves wl's reference unchanged
            // instead of raising an error.
            remove {
                popInfoCompletedEventHandler popInfoCompletedEvent_local = this.wl;
                popInfoCompletedEventHandler popInfoCompletedEvent_tmp;
              do {
                popInfoCompletedEvent_tmp = popInfoCompletedEvent_local;
                // Only one occurrence goes per call, and it is the last one: removing A from
                // [A,B,A] leaves [A,B].
                popInfoCompletedEventHandler popInfoCompletedEvent_tmp_local = (popInfoCompletedEventHandler)System.Delegate.Remove(popInfoCompletedEvent_tmp, value);
                popInfoCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wl, popInfoCompletedEvent_tmp_local, popInfoCompletedEvent_tmp);
              } while ((object)popInfoCompletedEvent_local != popInfoCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event zoneExportCompletedEventHandler zoneExportCompleted {
            // For zoneExportCompleted over wm, a copy of wm taken by other code before this runs
            // keeps the old list. Combine builds a new delegate instead of changing the existing
            // one.
            add {
                zoneExportCompletedEventHandler zoneExportCompletedEvent_local = this.wm;
                zoneExportCompletedEventHandler zoneExportCompletedEvent_tmp;
              do {
                zoneExportCompletedEvent_tmp = zoneExportCompletedEvent_local;
                zoneExportCompletedEventHandler zoneExportCompletedEvent_tmp_local = (zoneExportCompletedEventHandler)System.Delegate.Combine(zoneExportCompletedEvent_tmp, value);
                // No thread blocks here. A failed swap only means another thread's update
                // succeeded, and this thread retries from the value that update stored.
                zoneExportCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wm, zoneExportCompletedEvent_tmp_local, zoneExportCompletedEvent_tmp);
              } while ((object)zoneExportCompletedEvent_local != zoneExportCompletedEvent_tmp);

            }
            remove {
                zoneExportCompletedEventHandler zoneExportCompletedEvent_local = this.wm;
                zoneExportCompletedEventHandler zoneExportCompletedEvent_tmp;
              do {
                zoneExportCompletedEvent_tmp = zoneExportCompletedEvent_local;
                // With no subscribers wm is null, and Remove(null, value) returns null. Removing
                // from an empty event therefore writes null back and ends after one pass.
                zoneExportCompletedEventHandler zoneExportCompletedEvent_tmp_local = (zoneExportCompletedEventHandler)System.Delegate.Remove(zoneExportCompletedEvent_tmp, value);
                zoneExportCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wm, zoneExportCompletedEvent_tmp_local, zoneExportCompletedEvent_tmp);
              } while ((object)zoneExportCompletedEvent_local != zoneExportCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event dedicatedMrtgInfoCompletedEventHandler dedicatedMrtgInfoCompleted {
            // For dedicatedMrtgInfoCompleted over wn, adding null makes Combine return the current
            // list. wn keeps its reference, and the loop exits on the first pass when no other
            // thread interferes.
            add {
                dedicatedMrtgInfoCompletedEventHandler dedicatedMrtgInfoCompletedEvent_local = this.wn;
                dedicatedMrtgInfoCompletedEventHandler dedicatedMrtgInfoCompletedEvent_tmp;
              do {
                // Reassigning tmp here is what lets a retry use the newest value. Without it the
                // comparison would keep expecting the first snapshot, and the loop would not end
                // while wn differs from it.
                dedicatedMrtgInfoCompletedEvent_tmp = dedicatedMrtgInfoCompletedEvent_local;
                dedicatedMrtgInfoCompletedEventHandler dedicatedMrtgInfoCompletedEvent_tmp_local = (dedicatedMrtgInfoCompletedEventHandler)System.Delegate.Combine(dedicatedMrtgInfoCompletedEvent_tmp, value);
                dedicatedMrtgInfoCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wn, dedicatedMrtgInfoCompletedEvent_tmp_local, dedicatedMrtgInfoCompletedEvent_tmp);
              } while ((object)dedicatedMrtgInfoCompletedEvent_local != dedicatedMrtgInfoCompletedEvent_tmp);

            }
            // Removing from dedicatedMrtgInfoCompleted goes through the same snapshot, rebuild and
            // swap steps over wn as its add accessor.
            remove {
                dedicatedMrtgInfoCompletedEventHandler dedicatedMrtgInfoCompletedEvent_local = this.wn;
                dedicatedMrtgInfoCompletedEventHandler dedicatedMrtgInfoCompletedEvent_tmp;
              do {
                dedicatedMrtgInfoCompletedEvent_tmp = dedicatedMrtgInfoCompletedEvent_local;
                // The cast back to the handler type holds because Remove returns the snapshot,
                // null, or a delegate of the snapshot's own type.
                dedicatedMrtgInfoCompletedEventHandler dedicatedMrtgInfoCompletedEvent_tmp_local = (dedicatedMrtgInfoCompletedEventHandler)System.Delegate.Remove(dedicatedMrtgInfoCompletedEvent_tmp, value);
                dedicatedMrtgInfoCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wn, dedicatedMrtgInfoCompletedEvent_tmp_local, dedicatedMrtgInfoCompletedEvent_tmp);
              } while ((object)dedicatedMrtgInfoCompletedEvent_local != dedicatedMrtgInfoCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event dedicatedBackupReinstallDataCompletedEventHandler dedicatedBackupReinstallDataCompleted {
            // Handlers of dedicatedBackupReinstallDataCompleted in wo run in the order they were
            // added, because Combine places value after the entries already present.
            add {
                dedicatedBackupReinstallDataCompletedEventHandler dedicatedBackupReinstallDataCompletedEvent_local = this.wo;
                dedicatedBackupReinstallDataCompletedEventHandler dedicatedBackupReinstallDataCompletedEvent_tmp;
              do {
                dedicatedBackupReinstallDataCompletedEvent_tmp = dedicatedBackupReinstallDataCompletedEvent_local;
                dedicatedBackupReinstallDataCompletedEventHandler dedicatedBackupReinstallDataCompletedEvent_tmp_local = (dedicatedBackupReinstallDataCompletedEventHandler)System.Delegate.Combine(dedicatedBackupReinstallDataCompletedEvent_tmp, value);
                // When two threads add at once, both handlers end up in wo. One swap wins; the
                // other thread sees the winner's delegate come back, rebuilds on top of it and
                // swaps again.
                dedicatedBackupReinstallDataCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wo, dedicatedBackupReinstallDataCompletedEvent_tmp_local, dedicatedBackupReinstallDataCompletedEvent_tmp);
              } while ((object)dedicatedBackupReinstallDataCompletedEvent_local != dedicatedBackupReinstallDataCompletedEvent_tmp);

            }
            // Unsubscribing from dedicatedBackupReinstallDataCompleted rebuilds wo from a
            // snapshot, exactly as the add accessor does, but with Remove.
            remove {
                dedicatedBackupReinstallDataCompletedEventHandler dedicatedBackupReinstallDataCompletedEvent_local = this.wo;
                dedicatedBackupReinstallDataCompletedEventHandler dedicatedBackupReinstallDataCompletedEvent_tmp;
              do {
                dedicatedBackupReinstallDataCompletedEvent_tmp = dedicatedBackupReinstallDataCompletedEvent_local;
                // When value is itself a multicast delegate such as [B,C], it is removed only
                // where its whole list appears as a contiguous run. [A,B,C] becomes [A], while
                // [B,A,C] is left unchanged.
                dedicatedBackupReinstallDataCompletedEventHandler dedicatedBackupReinstallDataCompletedEvent_tmp_local = (dedicatedBackupReinstallDataCompletedEventHandler)System.Delegate.Remove(dedicatedBackupReinstallDataCompletedEvent_tmp, value);
                dedicatedBackupReinstallDataCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wo, dedicatedBackupReinstallDataCompletedEvent_tmp_local, dedicatedBackupReinstallDataCompletedEvent_tmp);
              } while ((object)dedicatedBackupReinstallDataCompletedEvent_local != dedicatedBackupReinstallDataCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event serviceFreedomListCompletedEventHandler serviceFreedomListCompleted {
            // serviceFreedomListCompleted keeps its handlers in wp, and this accessor starts from
            // a plain read of that field.
            add {
                serviceFreedomListCompletedEventHandler serviceFreedomListCompletedEvent_local = this.wp;
                serviceFreedomListCompletedEventHandler serviceFreedomListCompletedEvent_tmp;
              do {
                serviceFreedomListCompletedEvent_tmp = serviceFreedomListCompletedEvent_local;
                // First subscription traced: wp is null, and Combine(null, H) gives H.
                // CompareExchange(ref wp, H, null) returns null, which equals tmp, so the loop
                // stops with wp holding H.
                serviceFreedomListCompletedEventHandler serviceFreedomListCompletedEvent_tmp_local = (serviceFreedomListCompletedEventHandler)System.Delegate.Combine(serviceFreedomListCompletedEvent_tmp, value);
                serviceFreedomListCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wp, serviceFreedomListCompletedEvent_tmp_local, serviceFreedomListCompletedEvent_tmp);
              } while ((object)serviceFreedomListCompletedEvent_local != serviceFreedomListCompletedEvent_tmp);

            }
            // Unsubscribing from serviceFreedomListCompleted updates wp by the same retry loop.
            remove {
                serviceFreedomListCompletedEventHandler serviceFreedomListCompletedEvent_local = this.wp;
                serviceFreedomListCompletedEventHandler serviceFreedomListCompletedEvent_tmp;
              do {
                serviceFreedomListCompletedEvent_tmp = serviceFreedomListCompletedEvent_local;
                // Removing H from a wp that holds just H gives null. This returns the event to the
                // state it had before any subscription.
                serviceFreedomListCompletedEventHandler serviceFreedomListCompletedEvent_tmp_local = (serviceFreedomListCompletedEventHandler)System.Delegate.Remove(serviceFreedomListCompletedEvent_tmp, value);
                serviceFreedomListCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wp, serviceFreedomListCompletedEvent_tmp_local, serviceFreedomListCompletedEvent_tmp);
              } while ((object)serviceFreedomListCompletedEvent_local != serviceFreedomListCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event supportGetFullMessageCompletedEventHandler supportGetFullMessageCompleted {
            // supportGetFullMessageCompleted's accessor touches only wq, so it can run at the same
            // time as any other event's accessors in this class without retries caused by them.
            add {
                supportGetFullMessageCompletedEventHandler supportGetFullMessageCompletedEvent_local = this.wq;
                supportGetFullMessageCompletedEventHandler supportGetFullMessageCompletedEvent_tmp;
              do {
                supportGetFullMessageCompletedEvent_tmp = supportGetFullMessageCompletedEvent_local;
                supportGetFullMessageCompletedEventHandler supportGetFullMessageCompletedEvent_tmp_local = (supportGetFullMessageCompletedEventHandler)System.Delegate.Combine(supportGetFullMessageCompletedEvent_tmp, value);
                // Success is judged solely by reference. If wq changed to another delegate and
                // back to the same object between the read and this call, the swap still goes
                // through. The result is still correct, because the new list was built from that
                // very object.
                supportGetFullMessageCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wq, supportGetFullMessageCompletedEvent_tmp_local, supportGetFullMessageCompletedEvent_tmp);
              } while ((object)supportGetFullMessageCompletedEvent_local != supportGetFullMessageCompletedEvent_tmp);

            }
            // Unsubscribing from supportGetFullMessageCompleted follows the same snapshot and swap
            // over wq.
            remove {
                supportGetFullMessageCompletedEventHandler supportGetFullMessageCompletedEvent_local = this.wq;
                supportGetFullMessageCompletedEventHandler supportGetFullMessageCompletedEvent_tmp;
              do {
                supportGetFullMessageCompletedEvent_tmp = supportGetFullMessageCompletedEvent_local;
                // Among the remaining handlers, Remove keeps the relative order they had in the
                // snapshot.
                supportGetFullMessageCompletedEventHandler supportGetFullMessageCompletedEvent_tmp_local = (supportGetFullMessageCompletedEventHandler)System.Delegate.Remove(supportGetFullMessageCompletedEvent_tmp, value);
                supportGetFullMessageCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wq, supportGetFullMessageCompletedEvent_tmp_local, supportGetFullMessageCompletedEvent_tmp);
              } while ((object)supportGetFullMessageCompletedEvent_local != supportGetFullMessageCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event telephonySmsUserListCsvAttachmentCompletedEventHandler telephonySmsUserListCsvAttachmentCompleted {
            // telephonySmsUserListCsvAttachmentCompleted keeps its handlers in wr.
            add {
                telephonySmsUserListCsvAttachmentCompletedEventHandler telephonySmsUserListCsvAttachmentCompletedEvent_local = this.wr;
                telephonySmsUserListCsvAttachmentCompletedEventHandler telephonySmsUserListCsvAttachmentCompletedEvent_tmp;
              do {
                telephonySmsUserListCsvAttachmentCompletedEvent_tmp = telephonySmsUserListCsvAttachmentCompletedEvent_local;
                telephonySmsUserListCsvAttachmentCompletedEventHandler telephonySmsUserListCsvAttachmentCompletedEvent_tmp_local = (telephonySmsUserListCsvAttachmentCompletedEventHandler)System.Delegate.Combine(telephonySmsUserListCsvAttachmentCompletedEvent_tmp, value);
                // Example: wr is [A] and two threads add B and C together. Whichever swaps second
                // rebuilds on the first one's result, leaving either [A,B,C] or [A,C,B].
                telephonySmsUserListCsvAttachmentCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wr, telephonySmsUserListCsvAttachmentCompletedEvent_tmp_local, telephonySmsUserListCsvAttachmentCompletedEvent_tmp);
              } while ((object)telephonySmsUserListCsvAttachmentCompletedEvent_local != telephonySmsUserListCsvAttachmentCompletedEvent_tmp);

            }
            // Unsubscribing from telephonySmsUserListCsvAttachmentCompleted rebuilds wr by the
            // same loop.
            remove {
                telephonySmsUserListCsvAttachmentCompletedEventHandler telephonySmsUserListCsvAttachmentCompletedEvent_local = this.wr;
                telephonySmsUserListCsvAttachmentCompletedEventHandler telephonySmsUserListCsvAttachmentCompletedEvent_tmp;
              do {
                telephonySmsUserListCsvAttachmentCompletedEvent_tmp = telephonySmsUserListCsvAttachmentCompletedEvent_local;
                telephonySmsUserListCsvAttachmentCompletedEventHandler telephonySmsUserListCsvAttachmentCompletedEvent_tmp_local = (telephonySmsUserListCsvAttachmentCompletedEventHandler)System.Delegate.Remove(telephonySmsUserListCsvAttachmentCompletedEvent_tmp, value);
                // Two removers racing: wr is [A,B,C], and one thread stores [A,C] after removing
                // B. The other thread, removing C, built [A,B] from the old snapshot. It gets
                // [A,C] back, fails, and retries to store [A].
                telephonySmsUserListCsvAttachmentCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wr, telephonySmsUserListCsvAttachmentCompletedEvent_tmp_local, telephonySmsUserListCsvAttachmentCompletedEvent_tmp);
              } while ((object)telephonySmsUserListCsvAttachmentCompletedEvent_local != telephonySmsUserListCsvAttachmentCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event emailGetDomainCatchAllCompletedEventHandler emailGetDomainCatchAllCompleted {
            // emailGetDomainCatchAllCompleted keeps its handlers in ws.
            add {
                emailGetDomainCatchAllCompletedEventHandler emailGetDomainCatchAllCompletedEvent_local = this.ws;
                emailGetDomainCatchAllCompletedEventHandler emailGetDomainCatchAllCompletedEvent_tmp;
              do {
                emailGetDomainCatchAllCompletedEvent_tmp = emailGetDomainCatchAllCompletedEvent_local;
                // Each pass allocates a new delegate, so contention on ws costs one discarded
                // delegate per failed pass.
                emailGetDomainCatchAllCompletedEventHandler emailGetDomainCatchAllCompletedEvent_tmp_local = (emailGetDomainCatchAllCompletedEventHandler)System.Delegate.Combine(emailGetDomainCatchAllCompletedEvent_tmp, value);
                emailGetDomainCatchAllCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.ws, emailGetDomainCatchAllCompletedEvent_tmp_local, emailGetDomainCatchAllCompletedEvent_tmp);
              } while ((object)emailGetDomainCatchAllCompletedEvent_local != emailGetDomainCatchAllCompletedEvent_tmp);

            }
            // Unsubscribing from emailGetDomainCatchAllCompleted updates ws the same way.
            remove {
                emailGetDomainCatchAllCompletedEventHandler emailGetDomainCatchAllCompletedEvent_local = this.ws;
                emailGetDomainCatchAllCompletedEventHandler emailGetDomainCatchAllCompletedEvent_tmp;
              do {
                emailGetDomainCatchAllCompletedEvent_tmp = emailGetDomainCatchAllCompletedEvent_local;
                // Remove matches entries by target and method, not by reference. A fresh delegate
                // made from the same method and object as an earlier one therefore removes that
                // earlier entry.
                emailGetDomainCatchAllCompletedEventHandler emailGetDomainCatchAllCompletedEvent_tmp_local = (emailGetDomainCatchAllCompletedEventHandler)System.Delegate.Remove(emailGetDomainCatchAllCompletedEvent_tmp, value);
                emailGetDomainCatchAllCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.ws, emailGetDomainCatchAllCompletedEvent_tmp_local, emailGetDomainCatchAllCompletedEvent_tmp);
              } while ((object)emailGetDomainCatchAllCompletedEvent_local != emailGetDomainCatchAllCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event telephonyFaxCallListCompletedEventHandler telephonyFaxCallListCompleted {
            // telephonyFaxCallListCompleted keeps its handlers in wt.
            add {
                telephonyFaxCallListCompletedEventHandler telephonyFaxCallListCompletedEvent_local = this.wt;
                telephonyFaxCallListCompletedEventHandler telephonyFaxCallListCompletedEvent_tmp;
              do {
                telephonyFaxCallListCompletedEvent_tmp = telephonyFaxCallListCompletedEvent_local;
                telephonyFaxCallListCompletedEventHandler telephonyFaxCallListCompletedEvent_tmp_local = (telephonyFaxCallListCompletedEventHandler)System.Delegate.Combine(telephonyFaxCallListCompletedEvent_tmp, value);
                // The returned value goes into local, which both drives the loop test and seeds
                // the next pass. After the first read, wt is read again only through this call.
                telephonyFaxCallListCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wt, telephonyFaxCallListCompletedEvent_tmp_local, telephonyFaxCallListCompletedEvent_tmp);
              } while ((object)telephonyFaxCallListCompletedEvent_local != telephonyFaxCallListCompletedEvent_tmp);

            }
            // Unsubscribing from telephonyFaxCallListCompleted updates wt the same way.
            remove {
                telephonyFaxCallListCompletedEventHandler telephonyFaxCallListCompletedEvent_local = this.wt;
                telephonyFaxCallListCompletedEventHandler telephonyFaxCallListCompletedEvent_tmp;
              do {
                telephonyFaxCallListCompletedEvent_tmp = telephonyFaxCallListCompletedEvent_local;
                telephonyFaxCallListCompletedEventHandler telephonyFaxCallListCompletedEvent_tmp_local = (telephonyFaxCallListCompletedEventHandler)System.Delegate.Remove(telephonyFaxCallListCompletedEvent_tmp, value);
                // The number of retries has no bound. Each failure means another thread's swap on
                // wt succeeded, so some thread always makes progress even if this one loops more
                // than once.
                telephonyFaxCallListCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wt, telephonyFaxCallListCompletedEvent_tmp_local, telephonyFaxCallListCompletedEvent_tmp);
              } while ((object)telephonyFaxCallListCompletedEvent_local != telephonyFaxCallListCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event telephonySmsUserSendCompletedEventHandler telephonySmsUserSendCompleted {
            // telephonySmsUserSendCompleted keeps its handlers in wu.
            add {
                telephonySmsUserSendCompletedEventHandler telephonySmsUserSendCompletedEvent_local = this.wu;
                telephonySmsUserSendCompletedEventHandler telephonySmsUserSendCompletedEvent_tmp;
              do {
                telephonySmsUserSendCompletedEvent_tmp = telephonySmsUserSendCompletedEvent_local;
                // A handler added here after another thread has copied wu is not in that copy, so
                // invoking the copy does not call it.
                telephonySmsUserSendCompletedEventHandler telephonySmsUserSendCompletedEvent_tmp_local = (telephonySmsUserSendCompletedEventHandler)System.Delegate.Combine(telephonySmsUserSendCompletedEvent_tmp, value);
                telephonySmsUserSendCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wu, telephonySmsUserSendCompletedEvent_tmp_local, telephonySmsUserSendCompletedEvent_tmp);
              } while ((object)telephonySmsUserSendCompletedEvent_local != telephonySmsUserSendCompletedEvent_tmp);

            }
            // Likewise, a handler removed from wu here still runs when a copy of wu taken before
            // the swap is invoked.
            remove {
                telephonySmsUserSendCompletedEventHandler telephonySmsUserSendCompletedEvent_local = this.wu;
                telephonySmsUserSendCompletedEventHandler telephonySmsUserSendCompletedEvent_tmp;
              do {
                telephonySmsUserSendCompletedEvent_tmp = telephonySmsUserSendCompletedEvent_local;
                telephonySmsUserSendCompletedEventHandler telephonySmsUserSendCompletedEvent_tmp_local = (telephonySmsUserSendCompletedEventHandler)System.Delegate.Remove(telephonySmsUserSendCompletedEvent_tmp, value);
                telephonySmsUserSendCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wu, telephonySmsUserSendCompletedEvent_tmp_local, telephonySmsUserSendCompletedEvent_tmp);
              } while ((object)telephonySmsUserSendCompletedEvent_local != telephonySmsUserSendCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event mailingListAddCompletedEventHandler mailingListAddCompleted {
            // mailingListAddCompleted keeps its handlers in wv.
            add {
                mailingListAddCompletedEventHandler mailingListAddCompletedEvent_local = this.wv;
                mailingListAddCompletedEventHandler mailingListAddCompletedEvent_tmp;
              do {
                mailingListAddCompletedEvent_tmp = mailingListAddCompletedEvent_local;
                mailingListAddCompletedEventHandler mailingListAddCompletedEvent_tmp_local = (mailingListAddCompletedEventHandler)System.Delegate.Combine(mailingListAddCompletedEvent_tmp, value);
                // The swap publishes the whole new list at once, so no reader of wv can see a
                // half-built list.
                mailingListAddCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wv, mailingListAddCompletedEvent_tmp_local, mailingListAddCompletedEvent_tmp);
              } while ((object)mailingListAddCompletedEvent_local != mailingListAddCompletedEvent_tmp);

            }
            // Unsubscribing from mailingListAddCompleted updates wv the same way.
            remove {
                mailingListAddCompletedEventHandler mailingListAddCompletedEvent_local = this.wv;
                mailingListAddCompletedEventHandler mailingListAddCompletedEvent_tmp;
              do {
                mailingListAddCompletedEvent_tmp = mailingListAddCompletedEvent_local;
                // Removing a null value returns the snapshot unchanged, so -= with null leaves wv
                // as it is.
                mailingListAddCompletedEventHandler mailingListAddCompletedEvent_tmp_local = (mailingListAddCompletedEventHandler)System.Delegate.Remove(mailingListAddCompletedEvent_tmp, value);
                mailingListAddCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wv, mailingListAddCompletedEvent_tmp_local, mailingListAddCompletedEvent_tmp);
              } while ((object)mailingListAddCompletedEvent_local != mailingListAddCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event dedicatedBackupFtpInfoCompletedEventHandler dedicatedBackupFtpInfoCompleted {
            // dedicatedBackupFtpInfoCompleted keeps its handlers in ww.
            add {
                dedicatedBackupFtpInfoCompletedEventHandler dedicatedBackupFtpInfoCompletedEvent_local = this.ww;
                dedicatedBackupFtpInfoCompletedEventHandler dedicatedBackupFtpInfoCompletedEvent_tmp;
              do {
                dedicatedBackupFtpInfoCompletedEvent_tmp = dedicatedBackupFtpInfoCompletedEvent_local;
                // Worked count: ww holding [A,B] plus a value of [C,D] gives the four-entry list
                // [A,B,C,D], because Combine concatenates invocation lists.
                dedicatedBackupFtpInfoCompletedEventHandler dedicatedBackupFtpInfoCompletedEvent_tmp_local = (dedicatedBackupFtpInfoCompletedEventHandler)System.Delegate.Combine(dedicatedBackupFtpInfoCompletedEvent_tmp, value);
                dedicatedBackupFtpInfoCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.ww, dedicatedBackupFtpInfoCompletedEvent_tmp_local, dedicatedBackupFtpInfoCompletedEvent_tmp);
              } while ((object)dedicatedBackupFtpInfoCompletedEvent_local != dedicatedBackupFtpInfoCompletedEvent_tmp);

            }
            // Unsubscribing from dedicatedBackupFtpInfoCompleted updates ww the same way.
            remove {
                dedicatedBackupFtpInfoCompletedEventHandler dedicatedBackupFtpInfoCompletedEvent_local = this.ww;
                dedicatedBackupFtpInfoCompletedEventHandler dedicatedBackupFtpInfoCompletedEvent_tmp;
              do {
                dedicatedBackupFtpInfoCompletedEvent_tmp = dedicatedBackupFtpInfoCompletedEvent_local;
                dedicatedBackupFtpInfoCompletedEventHandler dedicatedBackupFtpInfoCompletedEvent_tmp_local = (dedicatedBackupFtpInfoCompletedEventHandler)System.Delegate.Remove(dedicatedBackupFtpInfoCompletedEvent_tmp, value);
                dedicatedBackupFtpInfoCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.ww, dedicatedBackupFtpInfoCompletedEvent_tmp_local, dedicatedBackupFtpInfoCompletedEvent_tmp);
              } while ((object)dedicatedBackupFtpInfoCompletedEvent_local != dedicatedBackupFtpInfoCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupGroupListCompletedEventHandler telephonyPhonebookOnGroupGroupListCompleted {
            // telephonyPhonebookOnGroupGroupListCompleted keeps its handlers in wx.
            add {
                telephonyPhonebookOnGroupGroupListCompletedEventHandler telephonyPhonebookOnGroupGroupListCompletedEvent_local = this.wx;
                telephonyPhonebookOnGroupGroupListCompletedEventHandler telephonyPhonebookOnGroupGroupListCompletedEvent_tmp;
              do {
                telephonyPhonebookOnGroupGroupListCompletedEvent_tmp = telephonyPhonebookOnGroupGroupListCompletedEvent_local;
                telephonyPhonebookOnGroupGroupListCompletedEventHandler telephonyPhonebookOnGroupGroupListCompletedEvent_tmp_local = (telephonyPhonebookOnGroupGroupListCompletedEventHandler)System.Delegate.Combine(telephonyPhonebookOnGroupGroupListCompletedEvent_tmp, value);
                // The call returns the value found in wx. If it equals tmp, the new list is now
                // stored; if it differs, nothing was written.
                telephonyPhonebookOnGroupGroupListCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wx, telephonyPhonebookOnGroupGroupListCompletedEvent_tmp_local, telephonyPhonebookOnGroupGroupListCompletedEvent_tmp);
              } while ((object)telephonyPhonebookOnGroupGroupListCompletedEvent_local != telephonyPhonebookOnGroupGroupListCompletedEvent_tmp);

            }
            // Unsubscribing from telephonyPhonebookOnGroupGroupListCompleted updates wx the same
            // way.
            remove {
                telephonyPhonebookOnGroupGroupListCompletedEventHandler telephonyPhonebookOnGroupGroupListCompletedEvent_local = this.wx;
                telephonyPhonebookOnGroupGroupListCompletedEventHandler telephonyPhonebookOnGroupGroupListCompletedEvent_tmp;
              do {
                telephonyPhonebookOnGroupGroupListCompletedEvent_tmp = telephonyPhonebookOnGroupGroupListCompletedEvent_local;
                // Removing A from [A] yields null rather than an empty delegate. No zero-entry
                // delegate exists, so null is the only empty state of wx.
                telephonyPhonebookOnGroupGroupListCompletedEventHandler telephonyPhonebookOnGroupGroupListCompletedEvent_tmp_local = (telephonyPhonebookOnGroupGroupListCompletedEventHandler)System.Delegate.Remove(telephonyPhonebookOnGroupGroupListCompletedEvent_tmp, value);
                telephonyPhonebookOnGroupGroupListCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wx, telephonyPhonebookOnGroupGroupListCompletedEvent_tmp_local, telephonyPhonebookOnGroupGroupListCompletedEvent_tmp);
              } while ((object)telephonyPhonebookOnGroupGroupListCompletedEvent_local != telephonyPhonebookOnGroupGroupListCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event telephonyClick2CallUserPasswordCompletedEventHandler telephonyClick2CallUserPasswordCompleted {
            // telephonyClick2CallUserPasswordCompleted keeps its handlers in wy.
            add {
                telephonyClick2CallUserPasswordCompletedEventHandler telephonyClick2CallUserPasswordCompletedEvent_local = this.wy;
                telephonyClick2CallUserPasswordCompletedEventHandler telephonyClick2CallUserPasswordCompletedEvent_tmp;
              do {
                telephonyClick2CallUserPasswordCompletedEvent_tmp = telephonyClick2CallUserPasswordCompletedEvent_local;
                telephonyClick2CallUserPasswordCompletedEventHandler telephonyClick2CallUserPasswordCompletedEvent_tmp_local = (telephonyClick2CallUserPasswordCompletedEventHandler)System.Delegate.Combine(telephonyClick2CallUserPasswordCompletedEvent_tmp, value);
                telephonyClick2CallUserPasswordCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wy, telephonyClick2CallUserPasswordCompletedEvent_tmp_local, telephonyClick2CallUserPasswordCompletedEvent_tmp);
              } while ((object)telephonyClick2CallUserPasswordCompletedEvent_local != telephonyClick2CallUserPasswordCompletedEvent_tmp);

            }
            // Unsubscribing from telephonyClick2CallUserPasswordCompleted updates wy the same way.
            remove {
                telephonyClick2CallUserPasswordCompletedEventHandler telephonyClick2CallUserPasswordCompletedEvent_local = this.wy;
                telephonyClick2CallUserPasswordCompletedEventHandler telephonyClick2CallUserPasswordCompletedEvent_tmp;
              do {
                telephonyClick2CallUserPasswordCompletedEvent_tmp = telephonyClick2CallUserPasswordCompletedEvent_local;
                telephonyClick2CallUserPasswordCompletedEventHandler telephonyClick2CallUserPasswordCompletedEvent_tmp_local = (telephonyClick2CallUserPasswordCompletedEventHandler)System.Delegate.Remove(telephonyClick2CallUserPasswordCompletedEvent_tmp, value);
                telephonyClick2CallUserPasswordCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wy, telephonyClick2CallUserPasswordCompletedEvent_tmp_local, telephonyClick2CallUserPasswordCompletedEvent_tmp);
              } while ((object)telephonyClick2CallUserPasswordCompletedEvent_local != telephonyClick2CallUserPasswordCompletedEvent_tmp);

            }
        }
        
        /// <remarks/>
        public event dedicatedMonitoringModifyCompletedEventHandler dedicatedMonitoringModifyCompleted {
            // dedicatedMonitoringModifyCompleted keeps its handlers in wz, the last of the sixteen
            // fields these accessors update.
            add {
                dedicatedMonitoringModifyCompletedEventHandler dedicatedMonitoringModifyCompletedEvent_local = this.wz;
                dedicatedMonitoringModifyCompletedEventHandler dedicatedMonitoringModifyCompletedEvent_tmp;
              do {
                dedicatedMonitoringModifyCompletedEvent_tmp = dedicatedMonitoringModifyCompletedEvent_local;
                dedicatedMonitoringModifyCompletedEventHandler dedicatedMonitoringModifyCompletedEvent_tmp_local = (dedicatedMonitoringModifyCompletedEventHandler)System.Delegate.Combine(dedicatedMonitoringModifyCompletedEvent_tmp, value);
                // Interlocked.CompareExchange acts as a full memory barrier, so the new list is
                // visible to other threads once this call succeeds.
                dedicatedMonitoringModifyCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wz, dedicatedMonitoringModifyCompletedEvent_tmp_local, dedicatedMonitoringModifyCompletedEvent_tmp);
              } while ((object)dedicatedMonitoringModifyCompletedEvent_local != dedicatedMonitoringModifyCompletedEvent_tmp);

            }
            remove {
                dedicatedMonitoringModifyCompletedEventHandler dedicatedMonitoringModifyCompletedEvent_local = this.wz;
                dedicatedMonitoringModifyCompletedEventHandler dedicatedMonitoringModifyCompletedEvent_tmp;
              do {
                dedicatedMonitoringModifyCompletedEvent_tmp = dedicatedMonitoringModifyCompletedEvent_local;
                dedicatedMonitoringModifyCompletedEventHandler dedicatedMonitoringModifyCompletedEvent_tmp_local = (dedicatedMonitoringModifyCompletedEventHandler)System.Delegate.Remove(dedicatedMonitoringModifyCompletedEvent_tmp, value);
                // The loop ends once the rebuilt list is stored, or once it is found identical to
                // what wz already held.
                dedicatedMonitoringModifyCompletedEvent_local = System.Threading.Interlocked.CompareExchange(ref this.wz, dedicatedMonitoringModifyCompletedEvent_tmp_local, dedicatedMonitoringModifyCompletedEvent_tmp);
              } while ((object)dedicatedMonitoringModifyCompletedEvent_local != dedicatedMonitoringModifyCompletedEvent_tmp);

            }
        }
    }
}
