/*
 * Holds the subscribe and unsubscribe logic for fifteen events on a SOAP client proxy class, and
 * each event is backed by its own delegate field. Every add and remove accessor follows one
 * lock-free pattern. It reads the field, builds a new delegate with Delegate.Combine or
 * Delegate.Remove, and publishes it with Interlocked.CompareExchange. It retries until the
 * exchange succeeds. The accessors take no lock, and any thread may subscribe or unsubscribe at
 * any time with no required call order.
 */
namespace norroZo.com.ovh.www {
    using System.Xml.Serialization;
    using System;
    using System.Threading;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        #region completion events for async mode
        /// <summary>
        /// Subscriptions go through the explicit accessors below, so every change to rp is
        /// published atomically without a lock.
        /// </summary>
        public event ripeDeleteOrganisationCompletedEventHandler ripeDeleteOrganisationCompleted {
            add {
                // current starts as one read of rp. previous is reassigned inside the loop, so
                // each retry compares against the value just observed rather than the first read.
                ripeDeleteOrganisationCompletedEventHandler current = rp, previous;
                do {
                    previous = current;
                    // CompareExchange writes the combined delegate only if rp still holds
                    // previous, and it returns what rp held at that moment. For example, two
                    // threads adding A and B both read null. The first stores A, gets null back
                    // and stops. The second gets A back, loops with previous = A and stores A
                    // followed by B. Combine with a null previous simply yields value.
                    current = Interlocked.CompareExchange(ref rp, (ripeDeleteOrganisationCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            // Removal uses the same retry loop, so a concurrent add on another thread is not lost
            // to an overwrite.
            remove {
                ripeDeleteOrganisationCompletedEventHandler current = rp, previous;
                do {
                    previous = current;
                    // Delegate.Remove drops the last occurrence of value's invocation list. If
                    // value was never added, it returns previous itself, the exchange stores the
                    // same reference and the loop ends after one pass. Removing the only handler
                    // leaves rp null.
                    current = Interlocked.CompareExchange(ref rp, (ripeDeleteOrganisationCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// This is the same atomic pattern applied to rq. Each event has a separate field, so
        /// contention on one event never forces retries on another.
        /// </summary>
        public event logsAccessListCompletedEventHandler logsAccessListCompleted {
            add {
                // The read of rq happens on every call, so no subscriber list cached from an
                // earlier call is written back.
                logsAccessListCompletedEventHandler current = rq, previous;
                do {
                    previous = current;
                    // A handler added twice is stored twice in the invocation list, and each
                    // remove below takes out only one copy.
                    current = Interlocked.CompareExchange(ref rq, (logsAccessListCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                logsAccessListCompletedEventHandler current = rq, previous;
                do {
                    previous = current;
                    // The loop condition compares the returned value with previous. Equal means
                    // the exchange stored the new delegate, and different means nothing was
                    // written and the loop retries with the newer value.
                    current = Interlocked.CompareExchange(ref rq, (logsAccessListCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The rr accessors repeat the same add and remove loop unchanged.
        /// </summary>
        public event telephonyHuntingInfoCompletedEventHandler telephonyHuntingInfoCompleted {
            add {
                telephonyHuntingInfoCompletedEventHandler current = rr, previous;
                do {
                    previous = current;
                    // Under contention the Combine call is rebuilt from the newer value on each
                    // pass. rr changes only on the pass whose exchange succeeds, so a failed pass
                    // leaves no partial update.
                    current = Interlocked.CompareExchange(ref rr, (telephonyHuntingInfoCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonyHuntingInfoCompletedEventHandler current = rr, previous;
                do {
                    previous = current;
                    // Combine and Remove build new delegates and leave the one in rr as it was, so
                    // a thread still holding the old reference sees a consistent list.
                    current = Interlocked.CompareExchange(ref rr, (telephonyHuntingInfoCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The rs accessors touch only rs, so editing this block cannot disturb the other events.
        /// </summary>
        public event dedicatedMonitoringAddCompletedEventHandler dedicatedMonitoringAddCompleted {
            add {
                dedicatedMonitoringAddCompletedEventHandler current = rs, previous;
                do {
                    previous = current;
                    // The cast back to dedicatedMonitoringAddCompletedEventHandler holds because
                    // both operands of Combine are of that type or null.
                    current = Interlocked.CompareExchange(ref rs, (dedicatedMonitoringAddCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                dedicatedMonitoringAddCompletedEventHandler current = rs, previous;
                do {
                    previous = current;
                    // A null value passed to remove leaves rs unchanged, because Delegate.Remove
                    // returns previous when value is null. The loop therefore exits after one
                    // exchange.
                    current = Interlocked.CompareExchange(ref rs, (dedicatedMonitoringAddCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The rt accessors use the identical compare-and-retry loop.
        /// </summary>
        public event telephonyPhonebookContactListCompletedEventHandler telephonyPhonebookContactListCompleted {
            add {
                telephonyPhonebookContactListCompletedEventHandler current = rt, previous;
                do {
                    previous = current;
                    // Adding a null value is harmless, because Combine(previous, null) returns
                    // previous and the exchange stores the same reference.
                    current = Interlocked.CompareExchange(ref rt, (telephonyPhonebookContactListCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonyPhonebookContactListCompletedEventHandler current = rt, previous;
                do {
                    previous = current;
                    // Removing a handler that appears in the middle of the list keeps the order of
                    // the remaining handlers.
                    current = Interlocked.CompareExchange(ref rt, (telephonyPhonebookContactListCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The ru accessors follow the same pattern.
        /// </summary>
        public event resellerDomainTransferASIACompletedEventHandler resellerDomainTransferASIACompleted {
            add {
                resellerDomainTransferASIACompletedEventHandler current = ru, previous;
                do {
                    previous = current;
                    // Subscription order is preserved, because Combine appends the new handler
                    // after those already held in ru.
                    current = Interlocked.CompareExchange(ref ru, (resellerDomainTransferASIACompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                resellerDomainTransferASIACompletedEventHandler current = ru, previous;
                do {
                    previous = current;
                    // If another thread adds while this remove is in progress, the exchange fails
                    // and the removal is recomputed against the list that includes the new
                    // handler.
                    current = Interlocked.CompareExchange(ref ru, (resellerDomainTransferASIACompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The rv accessors follow the same lock-free loop.
        /// </summary>
        public event telephonySmsUserPasswordCompletedEventHandler telephonySmsUserPasswordCompleted {
            add {
                telephonySmsUserPasswordCompletedEventHandler current = rv, previous;
                do {
                    previous = current;
                    // Each pass allocates a new combined delegate, so heavy contention costs extra
                    // allocations but never blocks a thread.
                    current = Interlocked.CompareExchange(ref rv, (telephonySmsUserPasswordCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonySmsUserPasswordCompletedEventHandler current = rv, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref rv, (telephonySmsUserPasswordCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The rw accessors follow the same pattern.
        /// </summary>
        public event domainHostListCompletedEventHandler domainHostListCompleted {
            add {
                domainHostListCompletedEventHandler current = rw, previous;
                do {
                    previous = current;
                    // The exchange compares references, not contents, so only the exact instance
                    // read into previous lets the write through.
                    current = Interlocked.CompareExchange(ref rw, (domainHostListCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                domainHostListCompletedEventHandler current = rw, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref rw, (domainHostListCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The rx accessors follow the same pattern.
        /// </summary>
        public event hostingChangeMainDomainCompletedEventHandler hostingChangeMainDomainCompleted {
            add {
                hostingChangeMainDomainCompletedEventHandler current = rx, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref rx, (hostingChangeMainDomainCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                hostingChangeMainDomainCompletedEventHandler current = rx, previous;
                do {
                    previous = current;
                    // After a successful removal, rx may hold null when no handlers remain.
                    current = Interlocked.CompareExchange(ref rx, (hostingChangeMainDomainCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The ry accessors follow the same pattern.
        /// </summary>
        public event telephonyLineGetOfferPricesCompletedEventHandler telephonyLineGetOfferPricesCompleted {
            add {
                telephonyLineGetOfferPricesCompletedEventHandler current = ry, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref ry, (telephonyLineGetOfferPricesCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonyLineGetOfferPricesCompletedEventHandler current = ry, previous;
                do {
                    previous = current;
                    // The remove loop retries only while another thread keeps changing ry between
                    // the read and the exchange.
                    current = Interlocked.CompareExchange(ref ry, (telephonyLineGetOfferPricesCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The rz accessors follow the same pattern.
        /// </summary>
        public event telephonySmsGetQuotaNotificationCompletedEventHandler telephonySmsGetQuotaNotificationCompleted {
            add {
                telephonySmsGetQuotaNotificationCompletedEventHandler current = rz, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref rz, (telephonySmsGetQuotaNotificationCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonySmsGetQuotaNotificationCompletedEventHandler current = rz, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref rz, (telephonySmsGetQuotaNotificationCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The sa accessors follow the same pattern.
        /// </summary>
        public event telephonyHuntingModificationModeCompletedEventHandler telephonyHuntingModificationModeCompleted {
            add {
                telephonyHuntingModificationModeCompletedEventHandler current = sa, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref sa, (telephonyHuntingModificationModeCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonyHuntingModificationModeCompletedEventHandler current = sa, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref sa, (telephonyHuntingModificationModeCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The sb accessors follow the same pattern.
        /// </summary>
        public event telephonyScreenListBlackWhiteChoiceCompletedEventHandler telephonyScreenListBlackWhiteChoiceCompleted {
            add {
                telephonyScreenListBlackWhiteChoiceCompletedEventHandler current = sb, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref sb, (telephonyScreenListBlackWhiteChoiceCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonyScreenListBlackWhiteChoiceCompletedEventHandler current = sb, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref sb, (telephonyScreenListBlackWhiteChoiceCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The sc accessors follow the same pattern.
        /// </summary>
        public event telephonySmsDeleteCsvAttachmentCompletedEventHandler telephonySmsDeleteCsvAttachmentCompleted {
            add {
                telephonySmsDeleteCsvAttachmentCompletedEventHandler current = sc, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref sc, (telephonySmsDeleteCsvAttachmentCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonySmsDeleteCsvAttachmentCompletedEventHandler current = sc, previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref sc, (telephonySmsDeleteCsvAttachmentCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    
        /// <summary>
        /// The sd accessors are the last event in this set, built on the same CompareExchange retry
        /// loop.
        /// </summary>
        public event telephonyNumberZoneAndPrefixListCompletedEventHandler telephonyNumberZoneAndPrefixListCompleted {
            add {
                telephonyNumberZoneAndPrefixListCompletedEventHandler current = sd, previous;
                do {
                    previous = current;
                    // With several subscribers racing, each one lands in sd exactly once, because
                    // a thread leaves the loop only after its own exchange succeeded.
                    current = Interlocked.CompareExchange(ref sd, (telephonyNumberZoneAndPrefixListCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonyNumberZoneAndPrefixListCompletedEventHandler current = sd, previous;
                do {
                    previous = current;
                    // The loop makes unsubscribe as safe under concurrency as subscribe, and the
                    // list left in sd is the one from the last successful exchange.
                    current = Interlocked.CompareExchange(ref sd, (telephonyNumberZoneAndPrefixListCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        #endregion
    }
}
