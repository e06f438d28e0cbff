/*
 * Maintains the subscriber lists for a group of public events on the managerService SOAP client
 * proxy. Each event keeps its handlers in its own private delegate field, and it has no lock
 * around that field. Each add or remove accessor reads a snapshot of the field and builds a new
 * combined or reduced delegate from it. It then publishes the result with
 * Interlocked.CompareExchange, retrying until no other thread has changed the field in between.
 * Callers may therefore subscribe and unsubscribe from any thread in any order. Separate events
 * never share a field, so work on one event does not affect another.
 */
namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Event whose subscribers are held in gq. The add and remove accessors replace the default
        /// field-like event code with an explicit compare-and-swap loop.
        /// </summary>
        public event telephonySmsAddCsvAttachmentCompletedEventHandler telephonySmsAddCsvAttachmentCompleted {
            add {
                // Takes one snapshot of the current list before the loop. Later passes reuse the
                // value CompareExchange hands back instead of reading the field again.
                telephonySmsAddCsvAttachmentCompletedEventHandler handler = this.gq;;
                telephonySmsAddCsvAttachmentCompletedEventHandler obj;
                do {
                    obj = handler;
                    // Delegate.Combine never changes its inputs and returns a new delegate. A
                    // thread that is already invoking the old snapshot still sees a complete list.
                    // If obj is null, the result is value itself; if value is null, the result is
                    // obj unchanged.
                    telephonySmsAddCsvAttachmentCompletedEventHandler obj2 = ((telephonySmsAddCsvAttachmentCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    // Writes obj2 only if the field still holds obj, and returns whatever the
                    // field held. Example: the field is null and threads T1 and T2 add A and B at
                    // once. T1 swaps in A and gets null back, which matches its snapshot, so it
                    // exits. T2 gets A back, which does not match its null snapshot, so it loops
                    // again with obj = A, builds A+B and succeeds.
                    handler = System.Threading.Interlocked.CompareExchange<telephonySmsAddCsvAttachmentCompletedEventHandler>(ref this.gq, obj2, obj);
                }
                while ((obj != handler));
            }
            // Mirrors the add accessor but shrinks the list. The same retry loop keeps a
            // concurrent add from being lost while a removal is in progress.
            remove {
                telephonySmsAddCsvAttachmentCompletedEventHandler handler = this.gq;;
                telephonySmsAddCsvAttachmentCompletedEventHandler obj;
                do {
                    obj = handler;
                    // Delegate.Remove takes out the last occurrence of value's invocation list.
                    // Example: with [A, B, A], removing A leaves [A, B]. If value is not
                    // subscribed, or is null, obj comes back unchanged. Removing the only handler
                    // gives null.
                    telephonySmsAddCsvAttachmentCompletedEventHandler obj2 = ((telephonySmsAddCsvAttachmentCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    // When Remove returns obj unchanged, the swap writes back the same value. The
                    // loop still ends after one pass, so removing an unknown handler is a quiet
                    // no-op.
                    handler = System.Threading.Interlocked.CompareExchange<telephonySmsAddCsvAttachmentCompletedEventHandler>(ref this.gq, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Same lock-free subscription scheme as the event above, applied to the field gr.
        /// </summary>
        public event dedicatedBackupFtpPasswordCompletedEventHandler dedicatedBackupFtpPasswordCompleted {
            add {
                dedicatedBackupFtpPasswordCompletedEventHandler handler = this.gr;;
                dedicatedBackupFtpPasswordCompletedEventHandler obj;
                do {
                    obj = handler;
                    // Adding the same handler twice gives an invocation list with two entries, so
                    // that handler runs twice per raise. Nothing here checks for duplicates.
                    dedicatedBackupFtpPasswordCompletedEventHandler obj2 = ((dedicatedBackupFtpPasswordCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    // The loop has no retry limit. It repeats only while another thread keeps
                    // winning the swap on gr between this thread's snapshot and its
                    // CompareExchange.
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedBackupFtpPasswordCompletedEventHandler>(ref this.gr, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                dedicatedBackupFtpPasswordCompletedEventHandler handler = this.gr;;
                dedicatedBackupFtpPasswordCompletedEventHandler obj;
                do {
                    obj = handler;
                    // A single removal takes out only one of any duplicate entries. A handler that
                    // was added twice must be removed twice before it stops running.
                    dedicatedBackupFtpPasswordCompletedEventHandler obj2 = ((dedicatedBackupFtpPasswordCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedBackupFtpPasswordCompletedEventHandler>(ref this.gr, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Subscription list kept in gs, with the same snapshot, combine and swap steps as every
        /// other event here.
        /// </summary>
        public event telephonyDefaultPrivateHolidaysEventsCompletedEventHandler telephonyDefaultPrivateHolidaysEventsCompleted {
            add {
                telephonyDefaultPrivateHolidaysEventsCompletedEventHandler handler = this.gs;;
                telephonyDefaultPrivateHolidaysEventsCompletedEventHandler obj;
                do {
                    obj = handler;
                    // The new delegate is built from the snapshot obj, not from a fresh read of
                    // gs. The swap below can then tell whether that snapshot is still current.
                    telephonyDefaultPrivateHolidaysEventsCompletedEventHandler obj2 = ((telephonyDefaultPrivateHolidaysEventsCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    // Handlers run in the order they were added, because Combine appends value
                    // after the entries already in obj.
                    handler = System.Threading.Interlocked.CompareExchange<telephonyDefaultPrivateHolidaysEventsCompletedEventHandler>(ref this.gs, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                telephonyDefaultPrivateHolidaysEventsCompletedEventHandler handler = this.gs;;
                telephonyDefaultPrivateHolidaysEventsCompletedEventHandler obj;
                do {
                    obj = handler;
                    telephonyDefaultPrivateHolidaysEventsCompletedEventHandler obj2 = ((telephonyDefaultPrivateHolidaysEventsCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    // After the last handler is removed, gs holds null again. The next add then
                    // starts from an empty list, as at first use.
                    handler = System.Threading.Interlocked.CompareExchange<telephonyDefaultPrivateHolidaysEventsCompletedEventHandler>(ref this.gs, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Event backed by gt. Its accessors follow the same add and remove loop pattern.
        /// </summary>
        public event hostingAccessByNicCompletedEventHandler hostingAccessByNicCompleted {
            add {
                hostingAccessByNicCompletedEventHandler handler = this.gt;;
                hostingAccessByNicCompletedEventHandler obj;
                do {
                    obj = handler;
                    hostingAccessByNicCompletedEventHandler obj2 = ((hostingAccessByNicCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    // A failed swap leaves gt as the other thread wrote it. The returned value
                    // becomes the next snapshot, so no subscription made by another thread is
                    // overwritten.
                    handler = System.Threading.Interlocked.CompareExchange<hostingAccessByNicCompletedEventHandler>(ref this.gt, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                hostingAccessByNicCompletedEventHandler handler = this.gt;;
                hostingAccessByNicCompletedEventHandler obj;
                do {
                    obj = handler;
                    hostingAccessByNicCompletedEventHandler obj2 = ((hostingAccessByNicCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    // Only the exact handler passed in is removed. A new delegate built over the
                    // same method and target counts as equal for Delegate.Remove and is also
                    // found.
                    handler = System.Threading.Interlocked.CompareExchange<hostingAccessByNicCompletedEventHandler>(ref this.gt, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Subscriber list for this event lives in gu and is guarded only by the compare-and-swap
        /// loop.
        /// </summary>
        public event sqlpriveAlertInfoCompletedEventHandler sqlpriveAlertInfoCompleted {
            add {
                sqlpriveAlertInfoCompletedEventHandler handler = this.gu;;
                sqlpriveAlertInfoCompletedEventHandler obj;
                do {
                    obj = handler;
                    sqlpriveAlertInfoCompletedEventHandler obj2 = ((sqlpriveAlertInfoCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    // If the swap succeeds on the first pass, the loop body runs once. Further
                    // passes happen only under contention.
                    handler = System.Threading.Interlocked.CompareExchange<sqlpriveAlertInfoCompletedEventHandler>(ref this.gu, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                sqlpriveAlertInfoCompletedEventHandler handler = this.gu;;
                sqlpriveAlertInfoCompletedEventHandler obj;
                do {
                    obj = handler;
                    sqlpriveAlertInfoCompletedEventHandler obj2 = ((sqlpriveAlertInfoCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    // As with every remove accessor here, a handler that was never added makes the
                    // loop run one pass and leaves gu unchanged.
                    handler = System.Threading.Interlocked.CompareExchange<sqlpriveAlertInfoCompletedEventHandler>(ref this.gu, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Event backed by gv. Adding and removing go through the same retry loop as the other
        /// events.
        /// </summary>
        public event mailingListFullInfoCompletedEventHandler mailingListFullInfoCompleted {
            add {
                mailingListFullInfoCompletedEventHandler handler = this.gv;;
                mailingListFullInfoCompletedEventHandler obj;
                do {
                    obj = handler;
                    mailingListFullInfoCompletedEventHandler obj2 = ((mailingListFullInfoCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    // Because gv is replaced rather than changed in place, any code that has
                    // already copied the old delegate keeps using the old list.
                    handler = System.Threading.Interlocked.CompareExchange<mailingListFullInfoCompletedEventHandler>(ref this.gv, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                mailingListFullInfoCompletedEventHandler handler = this.gv;;
                mailingListFullInfoCompletedEventHandler obj;
                do {
                    obj = handler;
                    mailingListFullInfoCompletedEventHandler obj2 = ((mailingListFullInfoCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<mailingListFullInfoCompletedEventHandler>(ref this.gv, obj2, obj);
                }
                while ((obj != handler));
            }
        }

        /// <summary>
        /// Subscriber list kept in gw, updated with the same compare-and-swap pattern.
        /// </summary>
        public event dedicatedRtmBackdoorUpdateAlertCompletedEventHandler dedicatedRtmBackdoorUpdateAlertCompleted {
            add {
                dedicatedRtmBackdoorUpdateAlertCompletedEventHandler handler = this.gw;;
                dedicatedRtmBackdoorUpdateAlertCompletedEventHandler obj;
                do {
                    obj = handler;
                    dedicatedRtmBackdoorUpdateAlertCompletedEventHandler obj2 = ((dedicatedRtmBackdoorUpdateAlertCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    // Subscribing a null handler leaves the list unchanged, because Combine(obj,
                    // null) returns obj.
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedRtmBackdoorUpdateAlertCompletedEventHandler>(ref this.gw, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                dedicatedRtmBackdoorUpdateAlertCompletedEventHandler handler = this.gw;;
                dedicatedRtmBackdoorUpdateAlertCompletedEventHandler obj;
                do {
                    obj = handler;
                    dedicatedRtmBackdoorUpdateAlertCompletedEventHandler obj2 = ((dedicatedRtmBackdoorUpdateAlertCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedRtmBackdoorUpdateAlertCompletedEventHandler>(ref this.gw, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Event backed by gx. Its add and remove behave like those of the other events.
        /// </summary>
        public event responderEmailInfoCompletedEventHandler responderEmailInfoCompleted {
            add {
                responderEmailInfoCompletedEventHandler handler = this.gx;;
                responderEmailInfoCompletedEventHandler obj;
                do {
                    obj = handler;
                    responderEmailInfoCompletedEventHandler obj2 = ((responderEmailInfoCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<responderEmailInfoCompletedEventHandler>(ref this.gx, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                responderEmailInfoCompletedEventHandler handler = this.gx;;
                responderEmailInfoCompletedEventHandler obj;
                do {
                    obj = handler;
                    responderEmailInfoCompletedEventHandler obj2 = ((responderEmailInfoCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    // Removal and addition can interleave freely. Whichever swap lands second sees
                    // the other's result as its snapshot and rebuilds from it.
                    handler = System.Threading.Interlocked.CompareExchange<responderEmailInfoCompletedEventHandler>(ref this.gx, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Subscriber list kept in gy, with the same lock-free accessors.
        /// </summary>
        public event telephonyToneRemoteUploadCompletedEventHandler telephonyToneRemoteUploadCompleted {
            add {
                telephonyToneRemoteUploadCompletedEventHandler handler = this.gy;;
                telephonyToneRemoteUploadCompletedEventHandler obj;
                do {
                    obj = handler;
                    telephonyToneRemoteUploadCompletedEventHandler obj2 = ((telephonyToneRemoteUploadCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<telephonyToneRemoteUploadCompletedEventHandler>(ref this.gy, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                telephonyToneRemoteUploadCompletedEventHandler handler = this.gy;;
                telephonyToneRemoteUploadCompletedEventHandler obj;
                do {
                    obj = handler;
                    telephonyToneRemoteUploadCompletedEventHandler obj2 = ((telephonyToneRemoteUploadCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<telephonyToneRemoteUploadCompletedEventHandler>(ref this.gy, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Event backed by gz. Its add and remove use the shared compare-and-swap pattern.
        /// </summary>
        public event telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler telephonyNumberGetFrWayNamesFromInseeCompleted {
            add {
                telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler handler = this.gz;;
                telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler obj;
                do {
                    obj = handler;
                    telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler obj2 = ((telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler>(ref this.gz, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler handler = this.gz;;
                telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler obj;
                do {
                    obj = handler;
                    telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler obj2 = ((telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler>(ref this.gz, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Subscriber list held in ha, updated only through these two accessors.
        /// </summary>
        public event dedicatedSecondaryDNSAddCompletedEventHandler dedicatedSecondaryDNSAddCompleted {
            add {
                dedicatedSecondaryDNSAddCompletedEventHandler handler = this.ha;;
                dedicatedSecondaryDNSAddCompletedEventHandler obj;
                do {
                    obj = handler;
                    dedicatedSecondaryDNSAddCompletedEventHandler obj2 = ((dedicatedSecondaryDNSAddCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedSecondaryDNSAddCompletedEventHandler>(ref this.ha, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                dedicatedSecondaryDNSAddCompletedEventHandler handler = this.ha;;
                dedicatedSecondaryDNSAddCompletedEventHandler obj;
                do {
                    obj = handler;
                    dedicatedSecondaryDNSAddCompletedEventHandler obj2 = ((dedicatedSecondaryDNSAddCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedSecondaryDNSAddCompletedEventHandler>(ref this.ha, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Event backed by hb, with the same retrying add and remove.
        /// </summary>
        public event popUpgradeQuotaCompletedEventHandler popUpgradeQuotaCompleted {
            add {
                popUpgradeQuotaCompletedEventHandler handler = this.hb;;
                popUpgradeQuotaCompletedEventHandler obj;
                do {
                    obj = handler;
                    popUpgradeQuotaCompletedEventHandler obj2 = ((popUpgradeQuotaCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<popUpgradeQuotaCompletedEventHandler>(ref this.hb, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                popUpgradeQuotaCompletedEventHandler handler = this.hb;;
                popUpgradeQuotaCompletedEventHandler obj;
                do {
                    obj = handler;
                    popUpgradeQuotaCompletedEventHandler obj2 = ((popUpgradeQuotaCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<popUpgradeQuotaCompletedEventHandler>(ref this.hb, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Subscriber list kept in hc, maintained with the same snapshot and swap loop.
        /// </summary>
        public event telephonyFMHuntingModificationModeCompletedEventHandler telephonyFMHuntingModificationModeCompleted {
            add {
                telephonyFMHuntingModificationModeCompletedEventHandler handler = this.hc;;
                telephonyFMHuntingModificationModeCompletedEventHandler obj;
                do {
                    obj = handler;
                    telephonyFMHuntingModificationModeCompletedEventHandler obj2 = ((telephonyFMHuntingModificationModeCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<telephonyFMHuntingModificationModeCompletedEventHandler>(ref this.hc, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                telephonyFMHuntingModificationModeCompletedEventHandler handler = this.hc;;
                telephonyFMHuntingModificationModeCompletedEventHandler obj;
                do {
                    obj = handler;
                    telephonyFMHuntingModificationModeCompletedEventHandler obj2 = ((telephonyFMHuntingModificationModeCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<telephonyFMHuntingModificationModeCompletedEventHandler>(ref this.hc, obj2, obj);
                }
                while ((obj != handler));
            }
        }
        
        /// <summary>
        /// Event backed by hd. Handlers are added and removed lock-free as above.
        /// </summary>
        public event sqlpriveListCompletedEventHandler sqlpriveListCompleted {
            add {
                sqlpriveListCompletedEventHandler handler = this.hd;;
                sqlpriveListCompletedEventHandler obj;
                do {
                    obj = handler;
                    sqlpriveListCompletedEventHandler obj2 = ((sqlpriveListCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<sqlpriveListCompletedEventHandler>(ref this.hd, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                sqlpriveListCompletedEventHandler handler = this.hd;;
                sqlpriveListCompletedEventHandler obj;
                do {
                    obj = handler;
                    sqlpriveListCompletedEventHandler obj2 = ((sqlpriveListCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<sqlpriveListCompletedEventHandler>(ref this.hd, obj2, obj);
                }
                while ((obj != handler));
            }
        }

        /// <summary>
        /// Subscriber list held in he, the last of these events. Its accessors keep the same rules
        /// for null, duplicate and unknown handlers as the others.
        /// </summary>
        public event dnsInstallCompletedEventHandler dnsInstallCompleted {
            add {
                dnsInstallCompletedEventHandler handler = this.he;;
                dnsInstallCompletedEventHandler obj;
                do {
                    obj = handler;
                    dnsInstallCompletedEventHandler obj2 = ((dnsInstallCompletedEventHandler) (System.Delegate.Combine(obj, value)));
                    handler = System.Threading.Interlocked.CompareExchange<dnsInstallCompletedEventHandler>(ref this.he, obj2, obj);
                }
                while ((obj != handler));
            }
            remove {
                dnsInstallCompletedEventHandler handler = this.he;;
                dnsInstallCompletedEventHandler obj;
                do {
                    obj = handler;
                    dnsInstallCompletedEventHandler obj2 = ((dnsInstallCompletedEventHandler) (System.Delegate.Remove(obj, value)));
                    // Removing the last remaining handler writes null into he. Any later add
                    // rebuilds the list starting from value alone.
                    handler = System.Threading.Interlocked.CompareExchange<dnsInstallCompletedEventHandler>(ref this.he, obj2, obj);
                }
                while ((obj != handler));
            }
        }

    }
}
