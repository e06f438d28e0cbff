/*
 * Lets callers subscribe to and unsubscribe from the managerService SOAP client's events, each
 * named after a service operation such as a database import, a phone number change or a domain
 * host update. Each event keeps its handler list in its own field of the class. A += or -= never
 * edits that list: it builds a new delegate with Delegate.Combine or Delegate.Remove and installs
 * it with Interlocked.CompareExchange inside a retry loop, taking no lock. Every accessor below
 * follows the same read, rebuild and swap steps; only the delegate type and the field differ.
 */
namespace norroZo.com.ovh.www {
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Subscriptions are stored in field cx. Add and remove both change that field only through
        /// CompareExchange, so a += and a -= racing on this event each see the other's result
        /// instead of overwriting it.
        /// </summary>
        public event sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler sqlpriveMysqlDatabaseImportFromFileCompleted {
            // value is the handler on the right of +=. It may itself be a multicast delegate, in
            // which case all its entries are appended in order.
            add {
                // Reads the current list once. This snapshot is what the swap below must still
                // find in cx before the new list can be installed.
                sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler handler = this.cx;
                sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler handler2;
                do {
                    // On a retry, handler holds the value CompareExchange just returned, so the
                    // rebuilt list starts from the latest contents without reading cx again.
                    handler2 = handler;
                    // Combine does not change handler2; it returns a new delegate. With cx null
                    // the result is value itself, and with value null the result is handler2, so
                    // adding null leaves the list as it was. Adding a handler already present
                    // appends a second copy, which is then invoked twice.
                    sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler value2 = (sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    // Writes value2 only if cx still refers to handler2, and returns what cx held.
                    // Example: cx holds A, this thread builds A+B, and another thread installs A+C
                    // first; the swap fails and returns A+C, the loop runs again and installs
                    // A+C+B, keeping both. The loop test compares references through the object
                    // cast because delegate == compares contents, and a different but equal list
                    // would end the loop with B never installed.
                    handler = System.Threading.Interlocked.CompareExchange<sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler>(ref this.cx, value2, handler2);
                } while ((object)handler != handler2);
            }
            // Removal uses the same loop as add, so a -= racing with a += on this event does not
            // undo the other thread's change.
            remove {
                sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler handler = this.cx;
                sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Remove takes out the last occurrence of value: A+B+A minus A gives A+B.
                    // Removing the only handler leaves null.
                    sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler value2 = (sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // The loop retries on failure instead of exiting, because exiting after a
                    // failed swap would leave the handler subscribed.
                    handler = System.Threading.Interlocked.CompareExchange<sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler>(ref this.cx, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Uses its own field cy, so contention on another event causes no retry here; loops for
        /// different events do not interfere.
        /// </summary>
        public event telephonyNumberModifyCompletedEventHandler telephonyNumberModifyCompleted {
            add {
                telephonyNumberModifyCompletedEventHandler handler = this.cy;
                telephonyNumberModifyCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // The invocation list keeps addition order, because Combine appends value
                    // after the entries already in handler2.
                    telephonyNumberModifyCompletedEventHandler value2 = (telephonyNumberModifyCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<telephonyNumberModifyCompletedEventHandler>(ref this.cy, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                telephonyNumberModifyCompletedEventHandler handler = this.cy;
                telephonyNumberModifyCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyNumberModifyCompletedEventHandler value2 = (telephonyNumberModifyCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // When value is itself multicast, Remove drops it only as a contiguous run.
                    // From A+B+C, removing B+C leaves A, while removing A+C leaves the list
                    // unchanged.
                    handler = System.Threading.Interlocked.CompareExchange<telephonyNumberModifyCompletedEventHandler>(ref this.cy, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field cz holds this event's list. A caller that has already read an earlier list keeps
        /// that object unchanged, since every update installs a new delegate rather than editing
        /// the old one.
        /// </summary>
        public event dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler dedicatedAddServiceMonitoringAlertSMSCompleted {
            add {
                dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler handler = this.cz;
                dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // value2 is rebuilt on every pass from the fresh snapshot; reusing a value2
                    // from a failed pass would reinstall a list that lacks the other thread's
                    // handler.
                    dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler value2 = (dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler>(ref this.cz, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler handler = this.cz;
                dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler value2 = (dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // The cast is needed because Delegate.Remove returns the base Delegate type.
                    // Both operands have this event's type, so the result has it too, or is null.
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler>(ref this.cz, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field da. Subscribing the same method on the same object from two threads at once adds
        /// two entries, one for each successful swap.
        /// </summary>
        public event telephonyGetCitiesFromZipCompletedEventHandler telephonyGetCitiesFromZipCompleted {
            add {
                telephonyGetCitiesFromZipCompletedEventHandler handler = this.da;
                telephonyGetCitiesFromZipCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Combine throws ArgumentException for mismatched delegate types. Here both
                    // arguments are typed as this event's handler, so that case does not arise.
                    telephonyGetCitiesFromZipCompletedEventHandler value2 = (telephonyGetCitiesFromZipCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<telephonyGetCitiesFromZipCompletedEventHandler>(ref this.da, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                telephonyGetCitiesFromZipCompletedEventHandler handler = this.da;
                telephonyGetCitiesFromZipCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyGetCitiesFromZipCompletedEventHandler value2 = (telephonyGetCitiesFromZipCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // Unsubscribing with a new delegate instance for the same method and target
                    // still removes the earlier entry, because Remove matches entries by equality,
                    // not by reference.
                    handler = System.Threading.Interlocked.CompareExchange<telephonyGetCitiesFromZipCompletedEventHandler>(ref this.da, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// This event's list lives in dc. No lock is held, so a handler can add or remove itself on
        /// this event from any thread without waiting on one.
        /// </summary>
        public event automatedMailGetVolumeHistoryCompletedEventHandler automatedMailGetVolumeHistoryCompleted {
            add {
                automatedMailGetVolumeHistoryCompletedEventHandler handler = this.dc;
                automatedMailGetVolumeHistoryCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Combine allocates a new delegate on every pass. A pass that loses the race
                    // leaves only a discarded object behind, and dc is untouched by it.
                    automatedMailGetVolumeHistoryCompletedEventHandler value2 = (automatedMailGetVolumeHistoryCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<automatedMailGetVolumeHistoryCompletedEventHandler>(ref this.dc, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                automatedMailGetVolumeHistoryCompletedEventHandler handler = this.dc;
                automatedMailGetVolumeHistoryCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    automatedMailGetVolumeHistoryCompletedEventHandler value2 = (automatedMailGetVolumeHistoryCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // A -= for a handler that was never added, or while dd is null, is not an
                    // error: Remove returns handler2, the swap writes the same reference back, and
                    // the loop ends.
                    handler = System.Threading.Interlocked.CompareExchange<automatedMailGetVolumeHistoryCompletedEventHandler>(ref this.dc, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field dd is passed by ref so that CompareExchange reads and writes the field itself, not
        /// the local copies.
        /// </summary>
        public event automatedMailGetTodoCompletedEventHandler automatedMailGetTodoCompleted {
            add {
                automatedMailGetTodoCompletedEventHandler handler = this.dd;
                automatedMailGetTodoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Adding handler A twice and then removing it once leaves one A, since Combine
                    // gave A+A and Remove takes only the last copy.
                    automatedMailGetTodoCompletedEventHandler value2 = (automatedMailGetTodoCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<automatedMailGetTodoCompletedEventHandler>(ref this.dd, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                automatedMailGetTodoCompletedEventHandler handler = this.dd;
                automatedMailGetTodoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    automatedMailGetTodoCompletedEventHandler value2 = (automatedMailGetTodoCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // When something is removed, the result is a new delegate. The snapshot
                    // handler2 still lists the removed handler, so a caller already holding it can
                    // still reach that handler.
                    handler = System.Threading.Interlocked.CompareExchange<automatedMailGetTodoCompletedEventHandler>(ref this.dd, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field df. The retry loop has no bound, but it repeats only while other threads keep
        /// changing df between this thread's read and its swap.
        /// </summary>
        public event telephonySmsplusSendSmsMtCompletedEventHandler telephonySmsplusSendSmsMtCompleted {
            add {
                telephonySmsplusSendSmsMtCompletedEventHandler handler = this.df;
                telephonySmsplusSendSmsMtCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Example with an empty list: df is null and Combine(null, H) returns H.
                    // CompareExchange finds the expected null, stores H and returns null, which
                    // matches handler2, so the loop exits after one pass.
                    telephonySmsplusSendSmsMtCompletedEventHandler value2 = (telephonySmsplusSendSmsMtCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<telephonySmsplusSendSmsMtCompletedEventHandler>(ref this.df, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                telephonySmsplusSendSmsMtCompletedEventHandler handler = this.df;
                telephonySmsplusSendSmsMtCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonySmsplusSendSmsMtCompletedEventHandler value2 = (telephonySmsplusSendSmsMtCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // Example removing the only handler: df holds H and Remove(H, H) is null. The
                    // swap stores null and returns H, equal to handler2, so one pass is enough and
                    // df is empty again.
                    handler = System.Threading.Interlocked.CompareExchange<telephonySmsplusSendSmsMtCompletedEventHandler>(ref this.df, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field dg. The field is replaced atomically as a single reference, so a reader of dg sees
        /// either the whole old list or the whole new one.
        /// </summary>
        public event dedicatedIpLoadBalancingListCompletedEventHandler dedicatedIpLoadBalancingListCompleted {
            add {
                dedicatedIpLoadBalancingListCompletedEventHandler handler = this.dg;
                dedicatedIpLoadBalancingListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Order example: adding H1 and then H2 gives H1+H2. When two adds race, the
                    // handler whose swap lands first comes ahead of the one that retries.
                    dedicatedIpLoadBalancingListCompletedEventHandler value2 = (dedicatedIpLoadBalancingListCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedIpLoadBalancingListCompletedEventHandler>(ref this.dg, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                dedicatedIpLoadBalancingListCompletedEventHandler handler = this.dg;
                dedicatedIpLoadBalancingListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedIpLoadBalancingListCompletedEventHandler value2 = (dedicatedIpLoadBalancingListCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // Removing a multicast value that appears twice, such as B+C from B+C+A+B+C,
                    // takes out the later run and leaves B+C+A.
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedIpLoadBalancingListCompletedEventHandler>(ref this.dg, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field dh uses the same add and remove loops, without a lock.
        /// </summary>
        public event dedicatedBackupReinstallConfigurationCompletedEventHandler dedicatedBackupReinstallConfigurationCompleted {
            add {
                dedicatedBackupReinstallConfigurationCompletedEventHandler handler = this.dh;
                dedicatedBackupReinstallConfigurationCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // handler is overwritten by the CompareExchange result on every pass, so after
                    // the loop it equals handler2, the list that value was combined with.
                    dedicatedBackupReinstallConfigurationCompletedEventHandler value2 = (dedicatedBackupReinstallConfigurationCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedBackupReinstallConfigurationCompletedEventHandler>(ref this.dh, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                dedicatedBackupReinstallConfigurationCompletedEventHandler handler = this.dh;
                dedicatedBackupReinstallConfigurationCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedBackupReinstallConfigurationCompletedEventHandler value2 = (dedicatedBackupReinstallConfigurationCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedBackupReinstallConfigurationCompletedEventHandler>(ref this.dh, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field di. The local handler2 keeps the compared snapshot apart from handler, which the
        /// swap overwrites, so the loop test can tell whether the field moved.
        /// </summary>
        public event telephonySmsUserGetCsvAttachmentCompletedEventHandler telephonySmsUserGetCsvAttachmentCompleted {
            add {
                telephonySmsUserGetCsvAttachmentCompletedEventHandler handler = this.di;
                telephonySmsUserGetCsvAttachmentCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonySmsUserGetCsvAttachmentCompletedEventHandler value2 = (telephonySmsUserGetCsvAttachmentCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<telephonySmsUserGetCsvAttachmentCompletedEventHandler>(ref this.di, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                telephonySmsUserGetCsvAttachmentCompletedEventHandler handler = this.di;
                telephonySmsUserGetCsvAttachmentCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonySmsUserGetCsvAttachmentCompletedEventHandler value2 = (telephonySmsUserGetCsvAttachmentCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // A handler that arrived inside a larger multicast value can still be removed
                    // on its own, because Combine stores a flattened invocation list.
                    handler = System.Threading.Interlocked.CompareExchange<telephonySmsUserGetCsvAttachmentCompletedEventHandler>(ref this.di, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field dj. The two accessors of this event contend only with each other, not with the
        /// accessors of other events in the class.
        /// </summary>
        public event dedicatedBackupGetHistoCompletedEventHandler dedicatedBackupGetHistoCompleted {
            add {
                dedicatedBackupGetHistoCompletedEventHandler handler = this.dj;
                dedicatedBackupGetHistoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedBackupGetHistoCompletedEventHandler value2 = (dedicatedBackupGetHistoCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedBackupGetHistoCompletedEventHandler>(ref this.dj, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                dedicatedBackupGetHistoCompletedEventHandler handler = this.dj;
                dedicatedBackupGetHistoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedBackupGetHistoCompletedEventHandler value2 = (dedicatedBackupGetHistoCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // If two threads remove the same handler that was added once, the first swap
                    // removes it. The second thread then finds it absent and ends with no further
                    // change.
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedBackupGetHistoCompletedEventHandler>(ref this.dj, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field dk holds the handlers for domainHostUpdateCompleted and is updated by the same
        /// snapshot, rebuild and swap steps.
        /// </summary>
        public event domainHostUpdateCompletedEventHandler domainHostUpdateCompleted {
            add {
                domainHostUpdateCompletedEventHandler handler = this.dk;
                domainHostUpdateCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Combine copies both invocation lists into the new delegate, so the cost of
                    // each add grows with the number of handlers already subscribed.
                    domainHostUpdateCompletedEventHandler value2 = (domainHostUpdateCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<domainHostUpdateCompletedEventHandler>(ref this.dk, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                domainHostUpdateCompletedEventHandler handler = this.dk;
                domainHostUpdateCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    domainHostUpdateCompletedEventHandler value2 = (domainHostUpdateCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // Remove likewise builds a new, shorter list by copying the remaining entries.
                    handler = System.Threading.Interlocked.CompareExchange<domainHostUpdateCompletedEventHandler>(ref this.dk, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field dl. CompareExchange acts as a full memory barrier, so a handler installed on one
        /// thread is visible to other threads that read dl after the swap.
        /// </summary>
        public event dedicatedBackupUpdateCompletedEventHandler dedicatedBackupUpdateCompleted {
            add {
                dedicatedBackupUpdateCompletedEventHandler handler = this.dl;
                dedicatedBackupUpdateCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedBackupUpdateCompletedEventHandler value2 = (dedicatedBackupUpdateCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedBackupUpdateCompletedEventHandler>(ref this.dl, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                dedicatedBackupUpdateCompletedEventHandler handler = this.dl;
                dedicatedBackupUpdateCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedBackupUpdateCompletedEventHandler value2 = (dedicatedBackupUpdateCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<dedicatedBackupUpdateCompletedEventHandler>(ref this.dl, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field dm. A handler added several times has to be removed the same number of times
        /// before it is gone from the list.
        /// </summary>
        public event telephonyPhonebookOnSmsListCompletedEventHandler telephonyPhonebookOnSmsListCompleted {
            add {
                telephonyPhonebookOnSmsListCompletedEventHandler handler = this.dm;
                telephonyPhonebookOnSmsListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // A subscriber added here stays in dm until a matching -= removes it; the
                    // accessors never drop entries on their own.
                    telephonyPhonebookOnSmsListCompletedEventHandler value2 = (telephonyPhonebookOnSmsListCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<telephonyPhonebookOnSmsListCompletedEventHandler>(ref this.dm, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                telephonyPhonebookOnSmsListCompletedEventHandler handler = this.dm;
                telephonyPhonebookOnSmsListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyPhonebookOnSmsListCompletedEventHandler value2 = (telephonyPhonebookOnSmsListCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<telephonyPhonebookOnSmsListCompletedEventHandler>(ref this.dm, value2, handler2);
                } while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Field dn follows the same add and remove loops as every other event here, so a change to
        /// the pattern must be made in each accessor alike.
        /// </summary>
        public event serviceGroupListCompletedEventHandler serviceGroupListCompleted {
            add {
                serviceGroupListCompletedEventHandler handler = this.dn;
                serviceGroupListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Example: dn holds A, and two threads add B and C at once. The thread whose
                    // swap lands second retries once, so the result is A+B+C or A+C+B.
                    serviceGroupListCompletedEventHandler value2 = (serviceGroupListCompletedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<serviceGroupListCompletedEventHandler>(ref this.dn, value2, handler2);
                } while ((object)handler != handler2);
            }
            remove {
                serviceGroupListCompletedEventHandler handler = this.dn;
                serviceGroupListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    serviceGroupListCompletedEventHandler value2 = (serviceGroupListCompletedEventHandler)System.Delegate.Remove(handler2, value);
                    // Example: dn holds A+B while one thread removes A and another adds C. The
                    // final list is B+C whichever swap wins, because the loser rebuilds from the
                    // winner's list.
                    handler = System.Threading.Interlocked.CompareExchange<serviceGroupListCompletedEventHandler>(ref this.dn, value2, handler2);
                } while ((object)handler != handler2);
            }
        }
    }
}
