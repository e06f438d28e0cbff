/*
 * Declares fifteen completion events on the SOAP client, each backed by a private delegate field
 * with the same name plus an Event suffix. Subscribing or unsubscribing never edits a delegate in
 * place. Each accessor builds a new combined or reduced delegate and publishes it into its field
 * with an atomic compare-and-swap. If another thread changed the field first, the accessor
 * retries. Because delegates are immutable, anything reading a field gets a complete invocation
 * list from either before or after a change. The accessors take no lock, and each one touches only
 * its own field, so no call order between them is needed.
 */
namespace norroZo.com.ovh.www {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Holds the current invocation list for the announce-file completion event. It stays null
        /// until the first subscription and becomes null again when the last handler is removed.
        /// The accessors below only ever replace it as a whole.
        /// </summary>
        private telephonyConferenceSetAnnounceFileCompletedEventHandler telephonyConferenceSetAnnounceFileCompletedEvent;
        
        /// <summary>
        /// The accessors below write this field only through CompareExchange. A plain assignment
        /// elsewhere would race with them and could drop a handler that another thread added at the
        /// same moment.
        /// </summary>
        private automatedMailGetErrorsCompletedEventHandler automatedMailGetErrorsCompletedEvent;
        
        private telephonyPhonebookOnSmsAddCompletedEventHandler telephonyPhonebookOnSmsAddCompletedEvent;
        
        private telephonyClick2CallUserDelCompletedEventHandler telephonyClick2CallUserDelCompletedEvent;
        
        private emailGetCapabilitiesCompletedEventHandler emailGetCapabilitiesCompletedEvent;
        
        private telephonySmsAccountListCompletedEventHandler telephonySmsAccountListCompletedEvent;
        
        private telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler telephonyBillingAccountConsumptionCSVByMailCompletedEvent;
        
        private telephonyFMHuntingModificationVoicemailCompletedEventHandler telephonyFMHuntingModificationVoicemailCompletedEvent;
        
        private dedicatedBackupListCompletedEventHandler dedicatedBackupListCompletedEvent;
        
        private telephonyOrdersFollowingUpCompletedEventHandler telephonyOrdersFollowingUpCompletedEvent;
        
        private telephonyPhonebookOnGroupContactAddCompletedEventHandler telephonyPhonebookOnGroupContactAddCompletedEvent;
        
        private ortDomainDelCompletedEventHandler ortDomainDelCompletedEvent;
        
        private mailingListModeratorListCompletedEventHandler mailingListModeratorListCompletedEvent;
        
        private telephonyBillDetailsCSVCompletedEventHandler telephonyBillDetailsCSVCompletedEvent;
        
        /// <summary>
        /// Like the other backing fields, this one starts as null. It only ever holds a complete
        /// delegate published by the popListCompleted accessors.
        /// </summary>
        private popListCompletedEventHandler popListCompletedEvent;
        
        /// <summary>
        /// The explicit add and remove accessors publish each subscription change atomically into
        /// telephonyConferenceSetAnnounceFileCompletedEvent without taking a lock.
        /// </summary>
        public event telephonyConferenceSetAnnounceFileCompletedEventHandler telephonyConferenceSetAnnounceFileCompleted {
            // Subscribing repeats a read, build, swap and check cycle until no other thread has
            // changed the field between the read and the swap.
            add {
                // Initial snapshot of the current list. It can already be stale by the next
                // statement, which is why the loop below checks again before it finishes.
                telephonyConferenceSetAnnounceFileCompletedEventHandler inumerableDelegate = this.telephonyConferenceSetAnnounceFileCompletedEvent;
                telephonyConferenceSetAnnounceFileCompletedEventHandler inumerableDelegate2;
                // From the second pass on, each pass starts from the value that CompareExchange
                // last reported, so a retry works from the newest list without reading the field
                // again.
                do {
                    // The reference this pass expects to find in the field. CompareExchange stores
                    // the new list only if the field still holds exactly this object.
                    inumerableDelegate2 = inumerableDelegate;
                    // Combine returns a new delegate and leaves the expected one untouched. When
                    // the field is null, the result is value itself; when value is null, the
                    // existing list comes back unchanged. Example: with A then B subscribed,
                    // adding C gives a list that invokes A, B, C in that order.
                    telephonyConferenceSetAnnounceFileCompletedEventHandler inumerableDelegate3 = ((telephonyConferenceSetAnnounceFileCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    // CompareExchange returns what the field held at the moment of the attempt. If
                    // another thread stored a different list in between, nothing is written, and
                    // that newer list seeds the next pass.
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyConferenceSetAnnounceFileCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            // Unsubscribing runs the same retry cycle, with Remove in place of Combine.
            remove {
                telephonyConferenceSetAnnounceFileCompletedEventHandler inumerableDelegate = this.telephonyConferenceSetAnnounceFileCompletedEvent;
                telephonyConferenceSetAnnounceFileCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // Remove drops the last occurrence of value's invocation list. If value was
                    // never added, the same reference comes back. Removing the only handler yields
                    // null, which returns the field to its unsubscribed state. Example: A, B, A
                    // minus A gives A, B.
                    telephonyConferenceSetAnnounceFileCompletedEventHandler inumerableDelegate3 = ((telephonyConferenceSetAnnounceFileCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    // If two threads remove different handlers at once, one swap fails. That
                    // thread retries on the list the other one produced, so neither removal is
                    // lost.
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyConferenceSetAnnounceFileCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Same lock-free scheme, applied to the backing field for automatedMailGetErrorsCompleted.
        /// </summary>
        public event automatedMailGetErrorsCompletedEventHandler automatedMailGetErrorsCompleted {
            add {
                automatedMailGetErrorsCompletedEventHandler inumerableDelegate = this.automatedMailGetErrorsCompletedEvent;
                automatedMailGetErrorsCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    automatedMailGetErrorsCompletedEventHandler inumerableDelegate3 = ((automatedMailGetErrorsCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    // Example of a retry: thread one reads null and builds X. Thread two stores Y
                    // first. Thread one's CompareExchange then returns Y, which is not null, so it
                    // loops, combines Y with X and stores the list Y, X.
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.automatedMailGetErrorsCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                automatedMailGetErrorsCompletedEventHandler inumerableDelegate = this.automatedMailGetErrorsCompletedEvent;
                automatedMailGetErrorsCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // If the handler being removed has already been removed by another thread,
                    // Remove returns the list unchanged, the swap writes the same reference back,
                    // and the loop ends.
                    automatedMailGetErrorsCompletedEventHandler inumerableDelegate3 = ((automatedMailGetErrorsCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.automatedMailGetErrorsCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Subscribing the same handler twice adds two entries, so it runs twice per raise. A
        /// single remove takes out only one of them.
        /// </summary>
        public event telephonyPhonebookOnSmsAddCompletedEventHandler telephonyPhonebookOnSmsAddCompleted {
            add {
                telephonyPhonebookOnSmsAddCompletedEventHandler inumerableDelegate = this.telephonyPhonebookOnSmsAddCompletedEvent;
                telephonyPhonebookOnSmsAddCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // A new list is allocated on every pass, even one whose swap later fails. The
                    // losing list is discarded, so contention costs allocations but never corrupts
                    // the field.
                    telephonyPhonebookOnSmsAddCompletedEventHandler inumerableDelegate3 = ((telephonyPhonebookOnSmsAddCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyPhonebookOnSmsAddCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                telephonyPhonebookOnSmsAddCompletedEventHandler inumerableDelegate = this.telephonyPhonebookOnSmsAddCompletedEvent;
                telephonyPhonebookOnSmsAddCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // With a null value, Remove returns the expected list. CompareExchange then
                    // writes back the same reference, and the loop exits after one pass.
                    telephonyPhonebookOnSmsAddCompletedEventHandler inumerableDelegate3 = ((telephonyPhonebookOnSmsAddCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyPhonebookOnSmsAddCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Subscription changes for the Click2Call user deletion event touch only
        /// telephonyClick2CallUserDelCompletedEvent.
        /// </summary>
        public event telephonyClick2CallUserDelCompletedEventHandler telephonyClick2CallUserDelCompleted {
            add {
                telephonyClick2CallUserDelCompletedEventHandler inumerableDelegate = this.telephonyClick2CallUserDelCompletedEvent;
                telephonyClick2CallUserDelCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonyClick2CallUserDelCompletedEventHandler inumerableDelegate3 = ((telephonyClick2CallUserDelCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    // The loop test compares references, not delegate equality. Two distinct lists
                    // holding the same handlers still count as a change and force another pass,
                    // which keeps a concurrent update from being mistaken for the state this pass
                    // expected.
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyClick2CallUserDelCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                telephonyClick2CallUserDelCompletedEventHandler inumerableDelegate = this.telephonyClick2CallUserDelCompletedEvent;
                telephonyClick2CallUserDelCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonyClick2CallUserDelCompletedEventHandler inumerableDelegate3 = ((telephonyClick2CallUserDelCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyClick2CallUserDelCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Handlers run in the order their add calls won the swap, which under contention may
        /// differ from the order the calls started.
        /// </summary>
        public event emailGetCapabilitiesCompletedEventHandler emailGetCapabilitiesCompleted {
            add {
                emailGetCapabilitiesCompletedEventHandler inumerableDelegate = this.emailGetCapabilitiesCompletedEvent;
                emailGetCapabilitiesCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    emailGetCapabilitiesCompletedEventHandler inumerableDelegate3 = ((emailGetCapabilitiesCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    // After a failed swap, the local variable already holds the winner's list. The
                    // do loop's first statement turns that into the new expected value, so the
                    // field is read only once per accessor call.
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.emailGetCapabilitiesCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                emailGetCapabilitiesCompletedEventHandler inumerableDelegate = this.emailGetCapabilitiesCompletedEvent;
                emailGetCapabilitiesCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    emailGetCapabilitiesCompletedEventHandler inumerableDelegate3 = ((emailGetCapabilitiesCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.emailGetCapabilitiesCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// The backing field is not volatile, so the first read may see an older value.
        /// CompareExchange reports the real current value, so a stale first read costs at most one
        /// extra pass.
        /// </summary>
        public event telephonySmsAccountListCompletedEventHandler telephonySmsAccountListCompleted {
            add {
                telephonySmsAccountListCompletedEventHandler inumerableDelegate = this.telephonySmsAccountListCompletedEvent;
                telephonySmsAccountListCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonySmsAccountListCompletedEventHandler inumerableDelegate3 = ((telephonySmsAccountListCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    // This swap succeeds only while the field still matches the snapshot taken at
                    // the start of this pass.
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonySmsAccountListCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                telephonySmsAccountListCompletedEventHandler inumerableDelegate = this.telephonySmsAccountListCompletedEvent;
                telephonySmsAccountListCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonySmsAccountListCompletedEventHandler inumerableDelegate3 = ((telephonySmsAccountListCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonySmsAccountListCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// The loop always ends in practice. Each failed pass means some other thread's swap
        /// succeeded, so overall progress is guaranteed. A single thread keeps retrying only while
        /// competing writes keep landing first.
        /// </summary>
        public event telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler telephonyBillingAccountConsumptionCSVByMailCompleted {
            add {
                telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler inumerableDelegate = this.telephonyBillingAccountConsumptionCSVByMailCompletedEvent;
                telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler inumerableDelegate3 = ((telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    // On success, the returned value equals the comparand, so the loop test sees
                    // identical references and stops.
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyBillingAccountConsumptionCSVByMailCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler inumerableDelegate = this.telephonyBillingAccountConsumptionCSVByMailCompletedEvent;
                telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler inumerableDelegate3 = ((telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyBillingAccountConsumptionCSVByMailCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// The accessors never invoke the delegates they store. A handler's code therefore cannot
        /// run inside this loop or hold it up.
        /// </summary>
        public event telephonyFMHuntingModificationVoicemailCompletedEventHandler telephonyFMHuntingModificationVoicemailCompleted {
            add {
                telephonyFMHuntingModificationVoicemailCompletedEventHandler inumerableDelegate = this.telephonyFMHuntingModificationVoicemailCompletedEvent;
                telephonyFMHuntingModificationVoicemailCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonyFMHuntingModificationVoicemailCompletedEventHandler inumerableDelegate3 = ((telephonyFMHuntingModificationVoicemailCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    // The return value and the comparand are the only two references the exit test
                    // looks at. The freshly built list is discarded if the swap fails.
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyFMHuntingModificationVoicemailCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                telephonyFMHuntingModificationVoicemailCompletedEventHandler inumerableDelegate = this.telephonyFMHuntingModificationVoicemailCompletedEvent;
                telephonyFMHuntingModificationVoicemailCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonyFMHuntingModificationVoicemailCompletedEventHandler inumerableDelegate3 = ((telephonyFMHuntingModificationVoicemailCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyFMHuntingModificationVoicemailCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Accessors for dedicatedBackupListCompleted, backed by dedicatedBackupListCompletedEvent.
        /// </summary>
        public event dedicatedBackupListCompletedEventHandler dedicatedBackupListCompleted {
            add {
                dedicatedBackupListCompletedEventHandler inumerableDelegate = this.dedicatedBackupListCompletedEvent;
                dedicatedBackupListCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    dedicatedBackupListCompletedEventHandler inumerableDelegate3 = ((dedicatedBackupListCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.dedicatedBackupListCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                dedicatedBackupListCompletedEventHandler inumerableDelegate = this.dedicatedBackupListCompletedEvent;
                dedicatedBackupListCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // Removing from an unsubscribed event is harmless. Remove of anything from
                    // null yields null, and CompareExchange with a null comparand succeeds on a
                    // null field, so no exception is raised.
                    dedicatedBackupListCompletedEventHandler inumerableDelegate3 = ((dedicatedBackupListCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.dedicatedBackupListCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Each accessor call changes at most one handler entry in
        /// telephonyOrdersFollowingUpCompletedEvent.
        /// </summary>
        public event telephonyOrdersFollowingUpCompletedEventHandler telephonyOrdersFollowingUpCompleted {
            add {
                telephonyOrdersFollowingUpCompletedEventHandler inumerableDelegate = this.telephonyOrdersFollowingUpCompletedEvent;
                telephonyOrdersFollowingUpCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // Combine and Remove return the base Delegate type, so the cast is needed to
                    // store the result in the typed field. Both operands share that handler type,
                    // which meets Combine's requirement that the types match.
                    telephonyOrdersFollowingUpCompletedEventHandler inumerableDelegate3 = ((telephonyOrdersFollowingUpCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyOrdersFollowingUpCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                telephonyOrdersFollowingUpCompletedEventHandler inumerableDelegate = this.telephonyOrdersFollowingUpCompletedEvent;
                telephonyOrdersFollowingUpCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonyOrdersFollowingUpCompletedEventHandler inumerableDelegate3 = ((telephonyOrdersFollowingUpCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyOrdersFollowingUpCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Contention on this event's field has no effect on the other fourteen, because each pair
        /// of accessors swaps only its own field.
        /// </summary>
        public event telephonyPhonebookOnGroupContactAddCompletedEventHandler telephonyPhonebookOnGroupContactAddCompleted {
            add {
                telephonyPhonebookOnGroupContactAddCompletedEventHandler inumerableDelegate = this.telephonyPhonebookOnGroupContactAddCompletedEvent;
                telephonyPhonebookOnGroupContactAddCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonyPhonebookOnGroupContactAddCompletedEventHandler inumerableDelegate3 = ((telephonyPhonebookOnGroupContactAddCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyPhonebookOnGroupContactAddCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                telephonyPhonebookOnGroupContactAddCompletedEventHandler inumerableDelegate = this.telephonyPhonebookOnGroupContactAddCompletedEvent;
                telephonyPhonebookOnGroupContactAddCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // Remove matches entries by delegate equality, meaning the same method on the
                    // same target. A delegate wrapping some other method leaves the list as it is,
                    // and the loop exits after one pass.
                    telephonyPhonebookOnGroupContactAddCompletedEventHandler inumerableDelegate3 = ((telephonyPhonebookOnGroupContactAddCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyPhonebookOnGroupContactAddCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Accessors for ortDomainDelCompleted. The field holds null or an immutable delegate,
        /// never a partly built list.
        /// </summary>
        public event ortDomainDelCompletedEventHandler ortDomainDelCompleted {
            add {
                ortDomainDelCompletedEventHandler inumerableDelegate = this.ortDomainDelCompletedEvent;
                ortDomainDelCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // Combine copies the expected invocation list into a new array with value's
                    // handlers appended. The cost therefore grows with the number of subscribers
                    // already present.
                    ortDomainDelCompletedEventHandler inumerableDelegate3 = ((ortDomainDelCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.ortDomainDelCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                ortDomainDelCompletedEventHandler inumerableDelegate = this.ortDomainDelCompletedEvent;
                ortDomainDelCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    ortDomainDelCompletedEventHandler inumerableDelegate3 = ((ortDomainDelCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.ortDomainDelCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Since the field is swapped and never edited, a reader that took an earlier copy keeps
        /// the handlers subscribed at that moment. A handler removed here can still run once from
        /// such a copy.
        /// </summary>
        public event mailingListModeratorListCompletedEventHandler mailingListModeratorListCompleted {
            add {
                mailingListModeratorListCompletedEventHandler inumerableDelegate = this.mailingListModeratorListCompletedEvent;
                mailingListModeratorListCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    mailingListModeratorListCompletedEventHandler inumerableDelegate3 = ((mailingListModeratorListCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.mailingListModeratorListCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                mailingListModeratorListCompletedEventHandler inumerableDelegate = this.mailingListModeratorListCompletedEvent;
                mailingListModeratorListCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // Removing a handler that sits in the middle of the list keeps the relative
                    // order of the rest. Example: A, B, C minus B gives A, C.
                    mailingListModeratorListCompletedEventHandler inumerableDelegate3 = ((mailingListModeratorListCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.mailingListModeratorListCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Accessors for telephonyBillDetailsCSVCompleted, backed by
        /// telephonyBillDetailsCSVCompletedEvent.
        /// </summary>
        public event telephonyBillDetailsCSVCompletedEventHandler telephonyBillDetailsCSVCompleted {
            add {
                telephonyBillDetailsCSVCompletedEventHandler inumerableDelegate = this.telephonyBillDetailsCSVCompletedEvent;
                telephonyBillDetailsCSVCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    telephonyBillDetailsCSVCompletedEventHandler inumerableDelegate3 = ((telephonyBillDetailsCSVCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyBillDetailsCSVCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                telephonyBillDetailsCSVCompletedEventHandler inumerableDelegate = this.telephonyBillDetailsCSVCompletedEvent;
                telephonyBillDetailsCSVCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // If value is itself a multicast list, Remove takes it out only when it
                    // appears as a contiguous run in the expected list. Otherwise the list comes
                    // back unchanged.
                    telephonyBillDetailsCSVCompletedEventHandler inumerableDelegate3 = ((telephonyBillDetailsCSVCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.telephonyBillDetailsCSVCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
        
        /// <summary>
        /// Accessors for popListCompleted, using the same atomic publish-and-retry pattern as every
        /// other event here.
        /// </summary>
        public event popListCompletedEventHandler popListCompleted {
            add {
                popListCompletedEventHandler inumerableDelegate = this.popListCompletedEvent;
                popListCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    popListCompletedEventHandler inumerableDelegate3 = ((popListCompletedEventHandler)(System.Delegate.Combine(inumerableDelegate2, value)));
                    // When the field is null and value is non-null, the swap stores value itself,
                    // so the first subscriber's delegate becomes the field's entire list.
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.popListCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
            remove {
                popListCompletedEventHandler inumerableDelegate = this.popListCompletedEvent;
                popListCompletedEventHandler inumerableDelegate2;
                do {
                    inumerableDelegate2 = inumerableDelegate;
                    // Once the final handler is removed, the null stored here makes the event look
                    // as if it had never been subscribed.
                    popListCompletedEventHandler inumerableDelegate3 = ((popListCompletedEventHandler)(System.Delegate.Remove(inumerableDelegate2, value)));
                    inumerableDelegate = System.Threading.Interlocked.CompareExchange(ref this.popListCompletedEvent, inumerableDelegate3, inumerableDelegate2);
                }
                while (!object.ReferenceEquals(inumerableDelegate, inumerableDelegate2));
            }
        }
    }
}
