#pragma warning disable   
using System;
namespace norroZo.com.ovh.www
{
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event telephonyLineListCompletedEventHandler telephonyLineListCompleted {
            // Subscribing appends value to the invocation list held in pf without taking a lock;
            // concurrent subscribers cannot lose each other's handlers because a write only
            // succeeds against an unchanged snapshot.
            add {
                // The first read of pf is an ordinary read and may be stale; that is acceptable
                // because the exchange below rejects any snapshot that no longer matches the field
                // and hands back the current value for the next pass.
                telephonyLineListCompletedEventHandler telephonyLineListCompleted_delegate = pf;
                // Holds the snapshot a pass builds on; it must stay separate from the delegate
                // variable, which after the exchange carries whatever pf actually held.
                telephonyLineListCompletedEventHandler telephonyLineListCompleted_temp;
                do{
                    // Each pass restarts from the value the exchange last returned, so after a
                    // lost race the new combination is built on the handlers another thread just
                    // installed, not on the outdated list.
                    telephonyLineListCompleted_temp = telephonyLineListCompleted_delegate;
                    // Combine never changes its arguments; it returns a new delegate whose list is
                    // the snapshot's handlers followed by value's, so handlers keep subscription
                    // order. A null snapshot yields value itself, and a null value yields the
                    // snapshot unchanged. The cast is needed because Combine returns the base
                    // Delegate type.
                    telephonyLineListCompletedEventHandler telephonyLineListCompleted_execute = (telephonyLineListCompletedEventHandler)(System.Delegate.Combine(telephonyLineListCompleted_temp, value));
                    // The exchange writes into pf only if pf is still reference-identical to the
                    // snapshot, and always returns what pf held before the call. Example: this
                    // thread reads null, another installs h1, this exchange sees h1, leaves pf
                    // alone and returns h1, so the loop repeats and builds [h1, value].
                    telephonyLineListCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pf, telephonyLineListCompleted_execute, telephonyLineListCompleted_temp);
                } while ((object) telephonyLineListCompleted_delegate != (object)telephonyLineListCompleted_temp);
            }
            // Unsubscribing mirrors the add accessor but uses Delegate.Remove, so the same retry
            // loop guards against a concurrent add or remove changing pf between the read and the
            // exchange.
            remove {
                telephonyLineListCompletedEventHandler telephonyLineListCompleted_delegate = pf;
                telephonyLineListCompletedEventHandler telephonyLineListCompleted_temp;
                do{
                    telephonyLineListCompleted_temp = telephonyLineListCompleted_delegate;
                    // Remove takes out the last occurrence of value's invocation list. If value
                    // was never subscribed, or is null, the snapshot comes back unchanged; if
                    // value was the only handler, the result is null and pf becomes null.
                    telephonyLineListCompletedEventHandler telephonyLineListCompleted_execute = (telephonyLineListCompletedEventHandler)(System.Delegate.Remove(telephonyLineListCompleted_temp, value));
                    // The loop condition below casts both sides to object so it tests reference
                    // identity, the same test the exchange uses; delegate equality compares
                    // targets and methods, so a distinct but equal list put there by another
                    // thread would end the loop although nothing was written.
                    telephonyLineListCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pf, telephonyLineListCompleted_execute, telephonyLineListCompleted_temp);
                } while ((object) telephonyLineListCompleted_delegate != (object)telephonyLineListCompleted_temp);
            }
        }

        /// <remarks/>
        public event databaseCreateCompletedEventHandler databaseCreateCompleted {
            // Adds a handler to the list kept in pg; the accessor has no failure path, so the loop
            // runs until one exchange succeeds, which without contention is the first pass.
            add {
                databaseCreateCompletedEventHandler databaseCreateCompleted_delegate = pg;
                databaseCreateCompletedEventHandler databaseCreateCompleted_temp;
                do{
                    databaseCreateCompleted_temp = databaseCreateCompleted_delegate;
                    // Combine does no duplicate check: subscribing the same handler twice yields
                    // two entries, and that handler is then invoked twice per raise.
                    databaseCreateCompletedEventHandler databaseCreateCompleted_execute = (databaseCreateCompletedEventHandler)(System.Delegate.Combine(databaseCreateCompleted_temp, value));
                    // Only a successful exchange changes pg; a failed one leaves the field as
                    // another thread wrote it, so a reader of pg never sees a half-built list.
                    databaseCreateCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pg, databaseCreateCompleted_execute, databaseCreateCompleted_temp);
                } while ((object) databaseCreateCompleted_delegate != (object)databaseCreateCompleted_temp);
            }
            remove {
                // Snapshot of pg taken once before the loop; later passes take their snapshot from
                // the exchange result instead of rereading the field.
                databaseCreateCompletedEventHandler databaseCreateCompleted_delegate = pg;
                databaseCreateCompletedEventHandler databaseCreateCompleted_temp;
                do{
                    databaseCreateCompleted_temp = databaseCreateCompleted_delegate;
                    // Because Remove matches the last occurrence, a handler added twice needs two
                    // unsubscribes. Example: [h1, h2, h1] minus h1 gives [h1, h2].
                    databaseCreateCompletedEventHandler databaseCreateCompleted_execute = (databaseCreateCompletedEventHandler)(System.Delegate.Remove(databaseCreateCompleted_temp, value));
                    databaseCreateCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pg, databaseCreateCompleted_execute, databaseCreateCompleted_temp);
                } while ((object) databaseCreateCompleted_delegate != (object)databaseCreateCompleted_temp);
            }
        }

        /// <remarks/>
        public event billingGetAccessByNicCompletedEventHandler billingGetAccessByNicCompleted {
            // Same lock-free add over ph; since delegates are immutable, any code reading ph sees
            // the list either before or after this subscription, never a mix.
            add {
                billingGetAccessByNicCompletedEventHandler billingGetAccessByNicCompleted_delegate = ph;
                billingGetAccessByNicCompletedEventHandler billingGetAccessByNicCompleted_temp;
                do{
                    billingGetAccessByNicCompleted_temp = billingGetAccessByNicCompleted_delegate;
                    // A multicast value is appended as a whole run in its own order. Example:
                    // snapshot [h1] plus value [h2, h3] gives [h1, h2, h3].
                    billingGetAccessByNicCompletedEventHandler billingGetAccessByNicCompleted_execute = (billingGetAccessByNicCompletedEventHandler)(System.Delegate.Combine(billingGetAccessByNicCompleted_temp, value));
                    // The result lands in the variable the next pass copies into the snapshot,
                    // which is what lets the loop converge without rereading ph.
                    billingGetAccessByNicCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref ph, billingGetAccessByNicCompleted_execute, billingGetAccessByNicCompleted_temp);
                } while ((object) billingGetAccessByNicCompleted_delegate != (object)billingGetAccessByNicCompleted_temp);
            }
            // Detaches value from ph with the same compare-and-swap retry as the add accessor.
            remove {
                billingGetAccessByNicCompletedEventHandler billingGetAccessByNicCompleted_delegate = ph;
                billingGetAccessByNicCompletedEventHandler billingGetAccessByNicCompleted_temp;
                do{
                    billingGetAccessByNicCompleted_temp = billingGetAccessByNicCompleted_delegate;
                    // A multicast value is removed only where its whole list appears as a
                    // contiguous run. Example: [h1, h2, h3] minus [h2, h3] gives [h1], while minus
                    // [h1, h3] returns the snapshot unchanged.
                    billingGetAccessByNicCompletedEventHandler billingGetAccessByNicCompleted_execute = (billingGetAccessByNicCompletedEventHandler)(System.Delegate.Remove(billingGetAccessByNicCompleted_temp, value));
                    billingGetAccessByNicCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref ph, billingGetAccessByNicCompleted_execute, billingGetAccessByNicCompleted_temp);
                } while ((object) billingGetAccessByNicCompleted_delegate != (object)billingGetAccessByNicCompleted_temp);
            }
        }

        /// <remarks/>
        public event dedicatedBackupExcludeAddCompletedEventHandler dedicatedBackupExcludeAddCompleted {
            // Registers a handler in pi under the same compare-and-swap scheme; a second pass
            // happens only while another thread changes pi at the same moment.
            add {
                dedicatedBackupExcludeAddCompletedEventHandler dedicatedBackupExcludeAddCompleted_delegate = pi;
                dedicatedBackupExcludeAddCompletedEventHandler dedicatedBackupExcludeAddCompleted_temp;
                do{
                    dedicatedBackupExcludeAddCompleted_temp = dedicatedBackupExcludeAddCompleted_delegate;
                    dedicatedBackupExcludeAddCompletedEventHandler dedicatedBackupExcludeAddCompleted_execute = (dedicatedBackupExcludeAddCompletedEventHandler)(System.Delegate.Combine(dedicatedBackupExcludeAddCompleted_temp, value));
                    // No lock object is involved, so a thread preempted here blocks no other
                    // subscriber; the cost to it is at most another pass.
                    dedicatedBackupExcludeAddCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pi, dedicatedBackupExcludeAddCompleted_execute, dedicatedBackupExcludeAddCompleted_temp);
                } while ((object) dedicatedBackupExcludeAddCompleted_delegate != (object)dedicatedBackupExcludeAddCompleted_temp);
            }
            // Detaches value from pi; unsubscribing a handler that is not present leaves pi as it
            // was, after one pass without contention.
            remove {
                dedicatedBackupExcludeAddCompletedEventHandler dedicatedBackupExcludeAddCompleted_delegate = pi;
                dedicatedBackupExcludeAddCompletedEventHandler dedicatedBackupExcludeAddCompleted_temp;
                do{
                    dedicatedBackupExcludeAddCompleted_temp = dedicatedBackupExcludeAddCompleted_delegate;
                    dedicatedBackupExcludeAddCompletedEventHandler dedicatedBackupExcludeAddCompleted_execute = (dedicatedBackupExcludeAddCompletedEventHandler)(System.Delegate.Remove(dedicatedBackupExcludeAddCompleted_temp, value));
                    // When Remove returned the snapshot itself, this exchange puts the identical
                    // reference back, so pi keeps its value and the loop exits at once unless
                    // another thread intervened.
                    dedicatedBackupExcludeAddCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pi, dedicatedBackupExcludeAddCompleted_execute, dedicatedBackupExcludeAddCompleted_temp);
                } while ((object) dedicatedBackupExcludeAddCompleted_delegate != (object)dedicatedBackupExcludeAddCompleted_temp);
            }
        }

        /// <remarks/>
        public event serviceModifyOwnerCompletedEventHandler serviceModifyOwnerCompleted {
            // Adds to pj; since the event exposes only add and remove, outside code can neither
            // read nor overwrite pj through this member.
            add {
                serviceModifyOwnerCompletedEventHandler serviceModifyOwnerCompleted_delegate = pj;
                serviceModifyOwnerCompletedEventHandler serviceModifyOwnerCompleted_temp;
                do{
                    serviceModifyOwnerCompleted_temp = serviceModifyOwnerCompleted_delegate;
                    // A new delegate is built on every pass and simply dropped when the exchange
                    // fails, so no shared list is ever mutated in place.
                    serviceModifyOwnerCompletedEventHandler serviceModifyOwnerCompleted_execute = (serviceModifyOwnerCompletedEventHandler)(System.Delegate.Combine(serviceModifyOwnerCompleted_temp, value));
                    serviceModifyOwnerCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pj, serviceModifyOwnerCompleted_execute, serviceModifyOwnerCompleted_temp);
                } while ((object) serviceModifyOwnerCompleted_delegate != (object)serviceModifyOwnerCompleted_temp);
            }
            // Removes value from pj; an add on another thread between the read and the exchange
            // makes this pass fail and redo the removal on the newer list.
            remove {
                serviceModifyOwnerCompletedEventHandler serviceModifyOwnerCompleted_delegate = pj;
                serviceModifyOwnerCompletedEventHandler serviceModifyOwnerCompleted_temp;
                do{
                    serviceModifyOwnerCompleted_temp = serviceModifyOwnerCompleted_delegate;
                    // A null result means pj now holds no handlers; an empty event is represented
                    // by null rather than by an empty list.
                    serviceModifyOwnerCompletedEventHandler serviceModifyOwnerCompleted_execute = (serviceModifyOwnerCompletedEventHandler)(System.Delegate.Remove(serviceModifyOwnerCompleted_temp, value));
                    serviceModifyOwnerCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pj, serviceModifyOwnerCompleted_execute, serviceModifyOwnerCompleted_temp);
                } while ((object) serviceModifyOwnerCompleted_delegate != (object)serviceModifyOwnerCompleted_temp);
            }
        }

        /// <remarks/>
        public event telephonyLineOptionsModifyCompletedEventHandler telephonyLineOptionsModifyCompleted {
            // Adds to pk; the loop is lock-free, meaning every failed exchange is caused by
            // another thread's successful one, so some thread always progresses.
            add {
                telephonyLineOptionsModifyCompletedEventHandler telephonyLineOptionsModifyCompleted_delegate = pk;
                telephonyLineOptionsModifyCompletedEventHandler telephonyLineOptionsModifyCompleted_temp;
                do{
                    telephonyLineOptionsModifyCompleted_temp = telephonyLineOptionsModifyCompleted_delegate;
                    // Example of racing accessors on one event: with pk at [h1], this thread adds
                    // h2 while another removes h1; whichever exchange loses recomputes, and pk
                    // ends as [h2] in either order.
                    telephonyLineOptionsModifyCompletedEventHandler telephonyLineOptionsModifyCompleted_execute = (telephonyLineOptionsModifyCompletedEventHandler)(System.Delegate.Combine(telephonyLineOptionsModifyCompleted_temp, value));
                    // If pk changed between the read and this call, nothing is written and the
                    // returned current value drives the retry.
                    telephonyLineOptionsModifyCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pk, telephonyLineOptionsModifyCompleted_execute, telephonyLineOptionsModifyCompleted_temp);
                } while ((object) telephonyLineOptionsModifyCompleted_delegate != (object)telephonyLineOptionsModifyCompleted_temp);
            }
            // Unsubscribing from pk uses the same retry loop; subscribing and unsubscribing the
            // same handler restores an equal list, though not necessarily the same delegate
            // instance.
            remove {
                telephonyLineOptionsModifyCompletedEventHandler telephonyLineOptionsModifyCompleted_delegate = pk;
                telephonyLineOptionsModifyCompletedEventHandler telephonyLineOptionsModifyCompleted_temp;
                do{
                    telephonyLineOptionsModifyCompleted_temp = telephonyLineOptionsModifyCompleted_delegate;
                    telephonyLineOptionsModifyCompletedEventHandler telephonyLineOptionsModifyCompleted_execute = (telephonyLineOptionsModifyCompletedEventHandler)(System.Delegate.Remove(telephonyLineOptionsModifyCompleted_temp, value));
                    // Removing from a null pk gives null again, so unsubscribing from an empty
                    // event is a no-op.
                    telephonyLineOptionsModifyCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pk, telephonyLineOptionsModifyCompleted_execute, telephonyLineOptionsModifyCompleted_temp);
                } while ((object) telephonyLineOptionsModifyCompleted_delegate != (object)telephonyLineOptionsModifyCompleted_temp);
            }
        }

        /// <remarks/>
        public event telephonyHuntingGenericScreenSetCompletedEventHandler telephonyHuntingGenericScreenSetCompleted {
            // Adds to pl; each event owns a separate field, so a handler attached here is never
            // invoked through any of the other completion events.
            add {
                telephonyHuntingGenericScreenSetCompletedEventHandler telephonyHuntingGenericScreenSetCompleted_delegate = pl;
                telephonyHuntingGenericScreenSetCompletedEventHandler telephonyHuntingGenericScreenSetCompleted_temp;
                do{
                    telephonyHuntingGenericScreenSetCompleted_temp = telephonyHuntingGenericScreenSetCompleted_delegate;
                    telephonyHuntingGenericScreenSetCompletedEventHandler telephonyHuntingGenericScreenSetCompleted_execute = (telephonyHuntingGenericScreenSetCompletedEventHandler)(System.Delegate.Combine(telephonyHuntingGenericScreenSetCompleted_temp, value));
                    // Combining null with a null value gives null, so adding a null handler to an
                    // empty pl keeps it null and the loop ends after one pass.
                    telephonyHuntingGenericScreenSetCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pl, telephonyHuntingGenericScreenSetCompleted_execute, telephonyHuntingGenericScreenSetCompleted_temp);
                } while ((object) telephonyHuntingGenericScreenSetCompleted_delegate != (object)telephonyHuntingGenericScreenSetCompleted_temp);
            }
            // Removes value from pl under the same compare-and-swap retry.
            remove {
                telephonyHuntingGenericScreenSetCompletedEventHandler telephonyHuntingGenericScreenSetCompleted_delegate = pl;
                telephonyHuntingGenericScreenSetCompletedEventHandler telephonyHuntingGenericScreenSetCompleted_temp;
                do{
                    telephonyHuntingGenericScreenSetCompleted_temp = telephonyHuntingGenericScreenSetCompleted_delegate;
                    telephonyHuntingGenericScreenSetCompletedEventHandler telephonyHuntingGenericScreenSetCompleted_execute = (telephonyHuntingGenericScreenSetCompletedEventHandler)(System.Delegate.Remove(telephonyHuntingGenericScreenSetCompleted_temp, value));
                    // The exchange compares references, not contents, which is why the snapshot
                    // variable must hold exactly the instance read from pl.
                    telephonyHuntingGenericScreenSetCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pl, telephonyHuntingGenericScreenSetCompleted_execute, telephonyHuntingGenericScreenSetCompleted_temp);
                } while ((object) telephonyHuntingGenericScreenSetCompleted_delegate != (object)telephonyHuntingGenericScreenSetCompleted_temp);
            }
        }

        /// <remarks/>
        public event sqlpriveCronDelCompletedEventHandler sqlpriveCronDelCompleted {
            // Adds to pm with the usual read, combine, exchange and retry sequence.
            add {
                sqlpriveCronDelCompletedEventHandler sqlpriveCronDelCompleted_delegate = pm;
                sqlpriveCronDelCompletedEventHandler sqlpriveCronDelCompleted_temp;
                do{
                    sqlpriveCronDelCompleted_temp = sqlpriveCronDelCompleted_delegate;
                    sqlpriveCronDelCompletedEventHandler sqlpriveCronDelCompleted_execute = (sqlpriveCronDelCompletedEventHandler)(System.Delegate.Combine(sqlpriveCronDelCompleted_temp, value));
                    // The snapshot for the exchange must be the same instance passed to Combine;
                    // building from one value and comparing against another could overwrite a
                    // newer list.
                    sqlpriveCronDelCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pm, sqlpriveCronDelCompleted_execute, sqlpriveCronDelCompleted_temp);
                } while ((object) sqlpriveCronDelCompleted_delegate != (object)sqlpriveCronDelCompleted_temp);
            }
            // Removes value from pm; the loop has no retry limit and ends as soon as one exchange
            // finds pm unchanged since the read.
            remove {
                sqlpriveCronDelCompletedEventHandler sqlpriveCronDelCompleted_delegate = pm;
                sqlpriveCronDelCompletedEventHandler sqlpriveCronDelCompleted_temp;
                do{
                    sqlpriveCronDelCompleted_temp = sqlpriveCronDelCompleted_delegate;
                    // The removed handler is no longer in the published list, but a copy of pm
                    // taken earlier by another thread still contains it.
                    sqlpriveCronDelCompletedEventHandler sqlpriveCronDelCompleted_execute = (sqlpriveCronDelCompletedEventHandler)(System.Delegate.Remove(sqlpriveCronDelCompleted_temp, value));
                    sqlpriveCronDelCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pm, sqlpriveCronDelCompleted_execute, sqlpriveCronDelCompleted_temp);
                } while ((object) sqlpriveCronDelCompleted_delegate != (object)sqlpriveCronDelCompleted_temp);
            }
        }

        /// <remarks/>
        public event telephonyFaxCampaignStartStopCompletedEventHandler telephonyFaxCampaignStartStopCompleted {
            // Adds to pn; the loop needs no lock because the whole update is one atomic reference
            // swap.
            add {
                telephonyFaxCampaignStartStopCompletedEventHandler telephonyFaxCampaignStartStopCompleted_delegate = pn;
                telephonyFaxCampaignStartStopCompletedEventHandler telephonyFaxCampaignStartStopCompleted_temp;
                do{
                    telephonyFaxCampaignStartStopCompleted_temp = telephonyFaxCampaignStartStopCompleted_delegate;
                    telephonyFaxCampaignStartStopCompletedEventHandler telephonyFaxCampaignStartStopCompleted_execute = (telephonyFaxCampaignStartStopCompletedEventHandler)(System.Delegate.Combine(telephonyFaxCampaignStartStopCompleted_temp, value));
                    // On success the return value equals the snapshot, which is the exit
                    // condition; on failure it is the newer pn value that the next pass uses.
                    telephonyFaxCampaignStartStopCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pn, telephonyFaxCampaignStartStopCompleted_execute, telephonyFaxCampaignStartStopCompleted_temp);
                } while ((object) telephonyFaxCampaignStartStopCompleted_delegate != (object)telephonyFaxCampaignStartStopCompleted_temp);
            }
            // Removes value from pn, retrying on contention like the add accessor.
            remove {
                telephonyFaxCampaignStartStopCompletedEventHandler telephonyFaxCampaignStartStopCompleted_delegate = pn;
                telephonyFaxCampaignStartStopCompletedEventHandler telephonyFaxCampaignStartStopCompleted_temp;
                do{
                    telephonyFaxCampaignStartStopCompleted_temp = telephonyFaxCampaignStartStopCompleted_delegate;
                    telephonyFaxCampaignStartStopCompletedEventHandler telephonyFaxCampaignStartStopCompleted_execute = (telephonyFaxCampaignStartStopCompletedEventHandler)(System.Delegate.Remove(telephonyFaxCampaignStartStopCompleted_temp, value));
                    // Example: pn is [h1, h2], this thread removes h1 and another adds h3 first;
                    // this exchange fails, the next pass removes h1 from [h1, h2, h3] and
                    // publishes [h2, h3].
                    telephonyFaxCampaignStartStopCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pn, telephonyFaxCampaignStartStopCompleted_execute, telephonyFaxCampaignStartStopCompleted_temp);
                } while ((object) telephonyFaxCampaignStartStopCompleted_delegate != (object)telephonyFaxCampaignStartStopCompleted_temp);
            }
        }

        /// <remarks/>
        public event dedicatedFilterIrcServerRuleDelCompletedEventHandler dedicatedFilterIrcServerRuleDelCompleted {
            // Adds to po; handlers run in the order they were added because Combine appends the
            // new handler to the end.
            add {
                dedicatedFilterIrcServerRuleDelCompletedEventHandler dedicatedFilterIrcServerRuleDelCompleted_delegate = po;
                dedicatedFilterIrcServerRuleDelCompletedEventHandler dedicatedFilterIrcServerRuleDelCompleted_temp;
                do{
                    dedicatedFilterIrcServerRuleDelCompleted_temp = dedicatedFilterIrcServerRuleDelCompleted_delegate;
                    // The new list is only a candidate until the exchange below succeeds; nothing
                    // reads it before then.
                    dedicatedFilterIrcServerRuleDelCompletedEventHandler dedicatedFilterIrcServerRuleDelCompleted_execute = (dedicatedFilterIrcServerRuleDelCompletedEventHandler)(System.Delegate.Combine(dedicatedFilterIrcServerRuleDelCompleted_temp, value));
                    dedicatedFilterIrcServerRuleDelCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref po, dedicatedFilterIrcServerRuleDelCompleted_execute, dedicatedFilterIrcServerRuleDelCompleted_temp);
                } while ((object) dedicatedFilterIrcServerRuleDelCompleted_delegate != (object)dedicatedFilterIrcServerRuleDelCompleted_temp);
            }
            // Removes value from po, matching its invocation list from the end.
            remove {
                dedicatedFilterIrcServerRuleDelCompletedEventHandler dedicatedFilterIrcServerRuleDelCompleted_delegate = po;
                dedicatedFilterIrcServerRuleDelCompletedEventHandler dedicatedFilterIrcServerRuleDelCompleted_temp;
                do{
                    dedicatedFilterIrcServerRuleDelCompleted_temp = dedicatedFilterIrcServerRuleDelCompleted_delegate;
                    dedicatedFilterIrcServerRuleDelCompletedEventHandler dedicatedFilterIrcServerRuleDelCompleted_execute = (dedicatedFilterIrcServerRuleDelCompletedEventHandler)(System.Delegate.Remove(dedicatedFilterIrcServerRuleDelCompleted_temp, value));
                    // A failed exchange here costs only the discarded result of Remove; po itself
                    // is never partially updated.
                    dedicatedFilterIrcServerRuleDelCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref po, dedicatedFilterIrcServerRuleDelCompleted_execute, dedicatedFilterIrcServerRuleDelCompleted_temp);
                } while ((object) dedicatedFilterIrcServerRuleDelCompleted_delegate != (object)dedicatedFilterIrcServerRuleDelCompleted_temp);
            }
        }

        /// <remarks/>
        public event hostingGetCapabilitiesCompletedEventHandler hostingGetCapabilitiesCompleted {
            // Adds to pp under the same compare-and-swap loop.
            add {
                hostingGetCapabilitiesCompletedEventHandler hostingGetCapabilitiesCompleted_delegate = pp;
                hostingGetCapabilitiesCompletedEventHandler hostingGetCapabilitiesCompleted_temp;
                do{
                    hostingGetCapabilitiesCompleted_temp = hostingGetCapabilitiesCompleted_delegate;
                    hostingGetCapabilitiesCompletedEventHandler hostingGetCapabilitiesCompleted_execute = (hostingGetCapabilitiesCompletedEventHandler)(System.Delegate.Combine(hostingGetCapabilitiesCompleted_temp, value));
                    // A losing thread rebuilds from the winner's list, so both handlers end up in
                    // pp regardless of which exchange ran first.
                    hostingGetCapabilitiesCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pp, hostingGetCapabilitiesCompleted_execute, hostingGetCapabilitiesCompleted_temp);
                } while ((object) hostingGetCapabilitiesCompleted_delegate != (object)hostingGetCapabilitiesCompleted_temp);
            }
            // Removes value from pp; an absent handler leaves the list untouched.
            remove {
                hostingGetCapabilitiesCompletedEventHandler hostingGetCapabilitiesCompleted_delegate = pp;
                hostingGetCapabilitiesCompletedEventHandler hostingGetCapabilitiesCompleted_temp;
                do{
                    hostingGetCapabilitiesCompleted_temp = hostingGetCapabilitiesCompleted_delegate;
                    hostingGetCapabilitiesCompletedEventHandler hostingGetCapabilitiesCompleted_execute = (hostingGetCapabilitiesCompletedEventHandler)(System.Delegate.Remove(hostingGetCapabilitiesCompleted_temp, value));
                    // Identical reference in and out when Remove found nothing, so this exchange
                    // succeeds without changing pp.
                    hostingGetCapabilitiesCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pp, hostingGetCapabilitiesCompleted_execute, hostingGetCapabilitiesCompleted_temp);
                } while ((object) hostingGetCapabilitiesCompleted_delegate != (object)hostingGetCapabilitiesCompleted_temp);
            }
        }

        /// <remarks/>
        public event domainWhoisObfuscatorUnsetCompletedEventHandler domainWhoisObfuscatorUnsetCompleted {
            // Adds to pq; subscribing a handler whose list is already in pq appends a second copy
            // rather than being ignored.
            add {
                domainWhoisObfuscatorUnsetCompletedEventHandler domainWhoisObfuscatorUnsetCompleted_delegate = pq;
                domainWhoisObfuscatorUnsetCompletedEventHandler domainWhoisObfuscatorUnsetCompleted_temp;
                do{
                    domainWhoisObfuscatorUnsetCompleted_temp = domainWhoisObfuscatorUnsetCompleted_delegate;
                    domainWhoisObfuscatorUnsetCompletedEventHandler domainWhoisObfuscatorUnsetCompleted_execute = (domainWhoisObfuscatorUnsetCompletedEventHandler)(System.Delegate.Combine(domainWhoisObfuscatorUnsetCompleted_temp, value));
                    // Whichever thread wins, pq only ever moves from one complete list to another.
                    domainWhoisObfuscatorUnsetCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pq, domainWhoisObfuscatorUnsetCompleted_execute, domainWhoisObfuscatorUnsetCompleted_temp);
                } while ((object) domainWhoisObfuscatorUnsetCompleted_delegate != (object)domainWhoisObfuscatorUnsetCompleted_temp);
            }
            // Removes value from pq using the same retry loop.
            remove {
                domainWhoisObfuscatorUnsetCompletedEventHandler domainWhoisObfuscatorUnsetCompleted_delegate = pq;
                domainWhoisObfuscatorUnsetCompletedEventHandler domainWhoisObfuscatorUnsetCompleted_temp;
                do{
                    domainWhoisObfuscatorUnsetCompleted_temp = domainWhoisObfuscatorUnsetCompleted_delegate;
                    domainWhoisObfuscatorUnsetCompletedEventHandler domainWhoisObfuscatorUnsetCompleted_execute = (domainWhoisObfuscatorUnsetCompletedEventHandler)(System.Delegate.Remove(domainWhoisObfuscatorUnsetCompleted_temp, value));
                    // After the last handler goes, pq is null, and a later add starts a new list
                    // from value alone.
                    domainWhoisObfuscatorUnsetCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pq, domainWhoisObfuscatorUnsetCompleted_execute, domainWhoisObfuscatorUnsetCompleted_temp);
                } while ((object) domainWhoisObfuscatorUnsetCompleted_delegate != (object)domainWhoisObfuscatorUnsetCompleted_temp);
            }
        }

        /// <remarks/>
        public event domainHostDelCompletedEventHandler domainHostDelCompleted {
            // Adds to pr; the field is read once, then updated only through the exchange below.
            add {
                domainHostDelCompletedEventHandler domainHostDelCompleted_delegate = pr;
                domainHostDelCompletedEventHandler domainHostDelCompleted_temp;
                do{
                    domainHostDelCompleted_temp = domainHostDelCompleted_delegate;
                    domainHostDelCompletedEventHandler domainHostDelCompleted_execute = (domainHostDelCompletedEventHandler)(System.Delegate.Combine(domainHostDelCompleted_temp, value));
                    // Returned value equal to the snapshot means this pass's list is now in pr and
                    // the loop ends.
                    domainHostDelCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pr, domainHostDelCompleted_execute, domainHostDelCompleted_temp);
                } while ((object) domainHostDelCompleted_delegate != (object)domainHostDelCompleted_temp);
            }
            // Removes value from pr with the same lock-free retry.
            remove {
                domainHostDelCompletedEventHandler domainHostDelCompleted_delegate = pr;
                domainHostDelCompletedEventHandler domainHostDelCompleted_temp;
                do{
                    domainHostDelCompleted_temp = domainHostDelCompleted_delegate;
                    domainHostDelCompletedEventHandler domainHostDelCompleted_execute = (domainHostDelCompletedEventHandler)(System.Delegate.Remove(domainHostDelCompleted_temp, value));
                    // A concurrent remove of the same handler makes one pass fail; on retry Remove
                    // may find nothing left and return the list unchanged.
                    domainHostDelCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pr, domainHostDelCompleted_execute, domainHostDelCompleted_temp);
                } while ((object) domainHostDelCompleted_delegate != (object)domainHostDelCompleted_temp);
            }
        }

        /// <remarks/>
        public event dedicatedFailoverRipeModifyCompletedEventHandler dedicatedFailoverRipeModifyCompleted {
            // Adds to ps under the same compare-and-swap loop used by every event here.
            add {
                dedicatedFailoverRipeModifyCompletedEventHandler dedicatedFailoverRipeModifyCompleted_delegate = ps;
                dedicatedFailoverRipeModifyCompletedEventHandler dedicatedFailoverRipeModifyCompleted_temp;
                do{
                    dedicatedFailoverRipeModifyCompleted_temp = dedicatedFailoverRipeModifyCompleted_delegate;
                    // The cast back to the handler type cannot fail, since both arguments to
                    // Combine are of this delegate type.
                    dedicatedFailoverRipeModifyCompletedEventHandler dedicatedFailoverRipeModifyCompleted_execute = (dedicatedFailoverRipeModifyCompletedEventHandler)(System.Delegate.Combine(dedicatedFailoverRipeModifyCompleted_temp, value));
                    dedicatedFailoverRipeModifyCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref ps, dedicatedFailoverRipeModifyCompleted_execute, dedicatedFailoverRipeModifyCompleted_temp);
                } while ((object) dedicatedFailoverRipeModifyCompleted_delegate != (object)dedicatedFailoverRipeModifyCompleted_temp);
            }
            // Removes value from ps, retrying while another thread changes the field.
            remove {
                dedicatedFailoverRipeModifyCompletedEventHandler dedicatedFailoverRipeModifyCompleted_delegate = ps;
                dedicatedFailoverRipeModifyCompletedEventHandler dedicatedFailoverRipeModifyCompleted_temp;
                do{
                    dedicatedFailoverRipeModifyCompleted_temp = dedicatedFailoverRipeModifyCompleted_delegate;
                    dedicatedFailoverRipeModifyCompletedEventHandler dedicatedFailoverRipeModifyCompleted_execute = (dedicatedFailoverRipeModifyCompletedEventHandler)(System.Delegate.Remove(dedicatedFailoverRipeModifyCompleted_temp, value));
                    // The exchange publishes the shortened list only if ps still matches the
                    // snapshot the removal was computed from.
                    dedicatedFailoverRipeModifyCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref ps, dedicatedFailoverRipeModifyCompleted_execute, dedicatedFailoverRipeModifyCompleted_temp);
                } while ((object) dedicatedFailoverRipeModifyCompleted_delegate != (object)dedicatedFailoverRipeModifyCompleted_temp);
            }
        }

        /// <remarks/>
        public event responderEmailDelCompletedEventHandler responderEmailDelCompleted {
            // Adds to pt, the last of the event fields in this part of the class, with the same
            // retry loop.
            add {
                responderEmailDelCompletedEventHandler responderEmailDelCompleted_delegate = pt;
                responderEmailDelCompletedEventHandler responderEmailDelCompleted_temp;
                do{
                    responderEmailDelCompleted_temp = responderEmailDelCompleted_delegate;
                    responderEmailDelCompletedEventHandler responderEmailDelCompleted_execute = (responderEmailDelCompletedEventHandler)(System.Delegate.Combine(responderEmailDelCompleted_temp, value));
                    // Failure here means pt changed after the read; the returned list becomes the
                    // next snapshot.
                    responderEmailDelCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pt, responderEmailDelCompleted_execute, responderEmailDelCompleted_temp);
                } while ((object) responderEmailDelCompleted_delegate != (object)responderEmailDelCompleted_temp);
            }
            // Removes value from pt; removing a handler never added, or a null value, leaves pt
            // unchanged.
            remove {
                responderEmailDelCompletedEventHandler responderEmailDelCompleted_delegate = pt;
                responderEmailDelCompletedEventHandler responderEmailDelCompleted_temp;
                do{
                    responderEmailDelCompleted_temp = responderEmailDelCompleted_delegate;
                    responderEmailDelCompletedEventHandler responderEmailDelCompleted_execute = (responderEmailDelCompletedEventHandler)(System.Delegate.Remove(responderEmailDelCompleted_temp, value));
                    // Success requires pt to still hold the exact instance the removal started
                    // from; otherwise the loop runs the removal again.
                    responderEmailDelCompleted_delegate = System.Threading.Interlocked.CompareExchange(ref pt, responderEmailDelCompleted_execute, responderEmailDelCompleted_temp);
                } while ((object) responderEmailDelCompleted_delegate != (object)responderEmailDelCompleted_temp);
            }
        }
    }
}
