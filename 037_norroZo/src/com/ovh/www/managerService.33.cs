#pragma warning disable 1591

namespace norroZo.com.ovh.www {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Threading;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="managerBinding", Namespace="http://soapi.ovh.com/manager")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyLineLogsListStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(emailRedirectionStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedNetworkInterfaceStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyNumberCityForZoneStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(prepaidOperationStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sqlpriveGetPossibleDumpStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyAliasToLinePossibilityPriceStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyApplicationTypeStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonySmsplusChoicesStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyCallStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyDirectoryWayTypeStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyTrunkExternalDisplayedNumberStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedBasicInstallProgressStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sqlpriveMysqlProcessStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyPhonebookGroupStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyFaxCallStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(freedomStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(managedServicesAclStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(managedServicesPartitionStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedRipeGetIpStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(InfrastructureIpStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(allSecondaryDNSStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyConferenceParticipantStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(emailFilterRuleStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(emailFilterStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedBackupDateStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyScreenStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(databaseStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(hostingListStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyPortabilityStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedOperationStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyNumberZoneAndPrefixStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyPhonebookContactStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyHuntingInfoMemberStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(logsAccessStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(cmsStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedAllowedDistributionBitFormatStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedAllowedDistributionLanguageStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedAllowedDistributionDetailsStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedAllowedDistributionMoreStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(billingInvoiceInfoDetailStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(cmsAvailableStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedMonitoringStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedFilterIrcRuleStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyLineSwitchOldOfferStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(billingGetReferencesToExpiredStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonySmsBlacklistedSenderStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ortStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonySmsplusTicketsStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(secondaryDNSStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedFailoverStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyGetClosureEventsAsArrayEventStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(supportThreadMessageDetailStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyRecipientStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyVoicemailMailboxStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sqlpriveMysqlDatabaseUserPrivilegeStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sqlpriveMysqlDatabasePrivilegeStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(multiFtpStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedBackupHistoStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(subDomainStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonySpareDetailStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonySpareFamilyStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyFreefaxToVoicefaxCheckStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyAvailableFunctionStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyFunctionKeyStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonySmsSenderStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyLineSwitchPossibilityPriceStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedIpVirtualMacUsedStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(crontabStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyAbbreviatedNumberStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedReverseStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedFailoverRipeStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedMonitoringServiceStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(messageDetailStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyFaxCampaignStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedIPForUDPStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IPForUDPServerListStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(domainCheckStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(accountMovementStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyHuntingGenericScreenOptionsStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyRateStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedBackupGetPlanningStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedInstallationTemplateStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(supportThreadDetailStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(supportDomainStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyHuntingGenericScreenStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ticketContactDomainStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ticketContactStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonySmsHistoryStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyBillingAccountStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyBillingAccountInfoChildrenStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(rtmRaidPartitionVolumeStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(rtmRaidPartitionStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(rtmPortsIfaceDetailStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(rtmPortsIfaceStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(rtmLspciStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(rtmMemoryModuleStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(rtmHddPartitionStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(rtmHddStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sqlpriveStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sqlpriveCronStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyNumberWayNameStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyReversmentsSummationStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyReversmentsSummationNumbersStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyReversmentsDetailsStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyDirectoryPJHeadingStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(orderFollowingUpStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedBackupListStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(automatedMailGetErrorsStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(overquotaInfoStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyBillingAccountSummaryLineStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyBillStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyFaxHistoryStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(zoneStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedRtmListBackdoorStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(serviceLightStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ticketStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(globalAccessStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(billingInvoiceDetailStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(billingInvoiceStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyPhonebookStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(supportCategoryStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedIpLoadBalancingServerStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedIpLoadBalancingStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(automatedMailGetVolumeHistoryStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyCitiesFromZipStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(serviceStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyPhonebookSharePeerStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(rtmRaidPartitionVolumeMemberStruct))]
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event telephonyChangeNicModifyCompletedEventHandler telephonyChangeNicModifyCompleted {
            add {
                telephonyChangeNicModifyCompletedEventHandler current = abc;
                telephonyChangeNicModifyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abc, (telephonyChangeNicModifyCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonyChangeNicModifyCompletedEventHandler current = abc;
                telephonyChangeNicModifyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abc, (telephonyChangeNicModifyCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event dedicatedMonitoringServiceAddSMSCompletedEventHandler dedicatedMonitoringServiceAddSMSCompleted {
            add {
                dedicatedMonitoringServiceAddSMSCompletedEventHandler current = abd;
                dedicatedMonitoringServiceAddSMSCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abd, (dedicatedMonitoringServiceAddSMSCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                dedicatedMonitoringServiceAddSMSCompletedEventHandler current = abd;
                dedicatedMonitoringServiceAddSMSCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abd, (dedicatedMonitoringServiceAddSMSCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event prepaidGetBalanceCompletedEventHandler prepaidGetBalanceCompleted {
            add {
                prepaidGetBalanceCompletedEventHandler current = abe;
                prepaidGetBalanceCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abe, (prepaidGetBalanceCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                prepaidGetBalanceCompletedEventHandler current = abe;
                prepaidGetBalanceCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abe, (prepaidGetBalanceCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event telephonySviInfoCompletedEventHandler telephonySviInfoCompleted {
            add {
                telephonySviInfoCompletedEventHandler current = abf;
                telephonySviInfoCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abf, (telephonySviInfoCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonySviInfoCompletedEventHandler current = abf;
                telephonySviInfoCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abf, (telephonySviInfoCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event dnsGeolocalizeHostingCompletedEventHandler dnsGeolocalizeHostingCompleted {
            add {
                dnsGeolocalizeHostingCompletedEventHandler current = abg;
                dnsGeolocalizeHostingCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abg, (dnsGeolocalizeHostingCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                dnsGeolocalizeHostingCompletedEventHandler current = abg;
                dnsGeolocalizeHostingCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abg, (dnsGeolocalizeHostingCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event popAddCompletedEventHandler popAddCompleted {
            add {
                popAddCompletedEventHandler current = abh;
                popAddCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abh, (popAddCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                popAddCompletedEventHandler current = abh;
                popAddCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abh, (popAddCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event telephonyClick2CallUserAddCompletedEventHandler telephonyClick2CallUserAddCompleted {
            add {
                telephonyClick2CallUserAddCompletedEventHandler current = abi;
                telephonyClick2CallUserAddCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abi, (telephonyClick2CallUserAddCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonyClick2CallUserAddCompletedEventHandler current = abi;
                telephonyClick2CallUserAddCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abi, (telephonyClick2CallUserAddCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event domainHostInfoCompletedEventHandler domainHostInfoCompleted {
            add {
                domainHostInfoCompletedEventHandler current = abj;
                domainHostInfoCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abj, (domainHostInfoCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                domainHostInfoCompletedEventHandler current = abj;
                domainHostInfoCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abj, (domainHostInfoCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event dedicatedListCompletedEventHandler dedicatedListCompleted {
            add {
                dedicatedListCompletedEventHandler current = abk;
                dedicatedListCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abk, (dedicatedListCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                dedicatedListCompletedEventHandler current = abk;
                dedicatedListCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abk, (dedicatedListCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event dedicatedIPForUDPGetCompletedEventHandler dedicatedIPForUDPGetCompleted {
            add {
                dedicatedIPForUDPGetCompletedEventHandler current = abl;
                dedicatedIPForUDPGetCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abl, (dedicatedIPForUDPGetCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                dedicatedIPForUDPGetCompletedEventHandler current = abl;
                dedicatedIPForUDPGetCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abl, (dedicatedIPForUDPGetCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event dedicatedGetAvailableIpFromNetworkCompletedEventHandler dedicatedGetAvailableIpFromNetworkCompleted {
            add {
                dedicatedGetAvailableIpFromNetworkCompletedEventHandler current = abm;
                dedicatedGetAvailableIpFromNetworkCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abm, (dedicatedGetAvailableIpFromNetworkCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                dedicatedGetAvailableIpFromNetworkCompletedEventHandler current = abm;
                dedicatedGetAvailableIpFromNetworkCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abm, (dedicatedGetAvailableIpFromNetworkCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event crontabModifyCompletedEventHandler crontabModifyCompleted {
            add {
                crontabModifyCompletedEventHandler current = abn;
                crontabModifyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abn, (crontabModifyCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                crontabModifyCompletedEventHandler current = abn;
                crontabModifyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abn, (crontabModifyCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event sqlpriveCronGetCompletedEventHandler sqlpriveCronGetCompleted {
            add {
                sqlpriveCronGetCompletedEventHandler current = abo;
                sqlpriveCronGetCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abo, (sqlpriveCronGetCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                sqlpriveCronGetCompletedEventHandler current = abo;
                sqlpriveCronGetCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abo, (sqlpriveCronGetCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event supportReactivateThreadCompletedEventHandler supportReactivateThreadCompleted {
            add {
                supportReactivateThreadCompletedEventHandler current = abp;
                supportReactivateThreadCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abp, (supportReactivateThreadCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                supportReactivateThreadCompletedEventHandler current = abp;
                supportReactivateThreadCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abp, (supportReactivateThreadCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event telephonySmsBlacklistedSendersDeleteCompletedEventHandler telephonySmsBlacklistedSendersDeleteCompleted {
            add {
                telephonySmsBlacklistedSendersDeleteCompletedEventHandler current = abq;
                telephonySmsBlacklistedSendersDeleteCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abq, (telephonySmsBlacklistedSendersDeleteCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                telephonySmsBlacklistedSendersDeleteCompletedEventHandler current = abq;
                telephonySmsBlacklistedSendersDeleteCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abq, (telephonySmsBlacklistedSendersDeleteCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        /// <remarks/>
        public event zoneImportCompletedEventHandler zoneImportCompleted {
            add {
                zoneImportCompletedEventHandler current = abr;
                zoneImportCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abr, (zoneImportCompletedEventHandler)Delegate.Combine(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                zoneImportCompletedEventHandler current = abr;
                zoneImportCompletedEventHandler previous;
                do {
                    previous = current;
                    current = Interlocked.CompareExchange(ref abr, (zoneImportCompletedEventHandler)Delegate.Remove(previous, value), previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    }
}

#pragma warning restore 1591
