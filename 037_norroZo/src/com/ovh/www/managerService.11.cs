namespace norroZo.com.ovh.www {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="managerBinding", Namespace="http://soapi.ovh.com/manager")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyLineLogsListStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(emailRedirectionStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedNetworkInterfaceStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyNumberCityForZoneStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedMonitoringServiceStruct))]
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(crontabStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sqlpriveCronStruct))]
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyBillingAccountStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedMonitoringStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedFilterIrcRuleStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyLineSwitchOldOfferStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(billingGetReferencesToExpiredStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonySmsBlacklistedSenderStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ortStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonySmsplusTicketsStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyReversmentsDetailsStruct))]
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(serviceLightStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedIpVirtualMacUsedStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyAbbreviatedNumberStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedReverseStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedFailoverRipeStruct))]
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyNumberWayNameStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyReversmentsSummationStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyReversmentsSummationNumbersStruct))]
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
        
        private domainCheckCompletedEventHandler domainCheckCompletedHandler;
        
        private prepaidDomainTransferCompletedEventHandler prepaidDomainTransferCompletedHandler;
        
        private dedicatedEditServiceMonitoringItemCompletedEventHandler dedicatedEditServiceMonitoringItemCompletedHandler;
        
        private telephonySmsplusIsFreeKeywordCompletedEventHandler telephonySmsplusIsFreeKeywordCompletedHandler;
        
        private telephonyLineGetCodecsCompletedEventHandler telephonyLineGetCodecsCompletedHandler;
        
        private telephonySmsSenderValidateCompletedEventHandler telephonySmsSenderValidateCompletedHandler;
        
        private dedicatedIPForUDPServerListCompletedEventHandler dedicatedIPForUDPServerListCompletedHandler;
        
        private telephonyHuntingModificationSimultaneousCallsCompletedEventHandler telephonyHuntingModificationSimultaneousCallsCompletedHandler;
        
        private telephonyDirectoryInfoGetSameSiretCompletedEventHandler telephonyDirectoryInfoGetSameSiretCompletedHandler;
        
        private serviceGroupCreateCompletedEventHandler serviceGroupCreateCompletedHandler;
        
        private telephonyConferenceSetParamsCompletedEventHandler telephonyConferenceSetParamsCompletedHandler;
        
        private orderTelephonySmsCreditCompletedEventHandler orderTelephonySmsCreditCompletedHandler;
        
        private dedicatedBackupSetCompletedEventHandler dedicatedBackupSetCompletedHandler;
        
        private dedicatedVirtualMacIpDeleteCompletedEventHandler dedicatedVirtualMacIpDeleteCompletedHandler;
        
        private dedicatedFailoverRipeSplitCompletedEventHandler dedicatedFailoverRipeSplitCompletedHandler;
        
        public event domainCheckCompletedEventHandler domainCheckCompleted {
            add {
                domainCheckCompletedEventHandler handler = this.domainCheckCompletedHandler;
                domainCheckCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    domainCheckCompletedEventHandler handler3 = ((domainCheckCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.domainCheckCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                domainCheckCompletedEventHandler handler = this.domainCheckCompletedHandler;
                domainCheckCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    domainCheckCompletedEventHandler handler3 = ((domainCheckCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.domainCheckCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event prepaidDomainTransferCompletedEventHandler prepaidDomainTransferCompleted {
            add {
                prepaidDomainTransferCompletedEventHandler handler = this.prepaidDomainTransferCompletedHandler;
                prepaidDomainTransferCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    prepaidDomainTransferCompletedEventHandler handler3 = ((prepaidDomainTransferCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.prepaidDomainTransferCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                prepaidDomainTransferCompletedEventHandler handler = this.prepaidDomainTransferCompletedHandler;
                prepaidDomainTransferCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    prepaidDomainTransferCompletedEventHandler handler3 = ((prepaidDomainTransferCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.prepaidDomainTransferCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event dedicatedEditServiceMonitoringItemCompletedEventHandler dedicatedEditServiceMonitoringItemCompleted {
            add {
                dedicatedEditServiceMonitoringItemCompletedEventHandler handler = this.dedicatedEditServiceMonitoringItemCompletedHandler;
                dedicatedEditServiceMonitoringItemCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedEditServiceMonitoringItemCompletedEventHandler handler3 = ((dedicatedEditServiceMonitoringItemCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dedicatedEditServiceMonitoringItemCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                dedicatedEditServiceMonitoringItemCompletedEventHandler handler = this.dedicatedEditServiceMonitoringItemCompletedHandler;
                dedicatedEditServiceMonitoringItemCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedEditServiceMonitoringItemCompletedEventHandler handler3 = ((dedicatedEditServiceMonitoringItemCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dedicatedEditServiceMonitoringItemCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event telephonySmsplusIsFreeKeywordCompletedEventHandler telephonySmsplusIsFreeKeywordCompleted {
            add {
                telephonySmsplusIsFreeKeywordCompletedEventHandler handler = this.telephonySmsplusIsFreeKeywordCompletedHandler;
                telephonySmsplusIsFreeKeywordCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonySmsplusIsFreeKeywordCompletedEventHandler handler3 = ((telephonySmsplusIsFreeKeywordCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonySmsplusIsFreeKeywordCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                telephonySmsplusIsFreeKeywordCompletedEventHandler handler = this.telephonySmsplusIsFreeKeywordCompletedHandler;
                telephonySmsplusIsFreeKeywordCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonySmsplusIsFreeKeywordCompletedEventHandler handler3 = ((telephonySmsplusIsFreeKeywordCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonySmsplusIsFreeKeywordCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event telephonyLineGetCodecsCompletedEventHandler telephonyLineGetCodecsCompleted {
            add {
                telephonyLineGetCodecsCompletedEventHandler handler = this.telephonyLineGetCodecsCompletedHandler;
                telephonyLineGetCodecsCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyLineGetCodecsCompletedEventHandler handler3 = ((telephonyLineGetCodecsCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonyLineGetCodecsCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                telephonyLineGetCodecsCompletedEventHandler handler = this.telephonyLineGetCodecsCompletedHandler;
                telephonyLineGetCodecsCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyLineGetCodecsCompletedEventHandler handler3 = ((telephonyLineGetCodecsCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonyLineGetCodecsCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event telephonySmsSenderValidateCompletedEventHandler telephonySmsSenderValidateCompleted {
            add {
                telephonySmsSenderValidateCompletedEventHandler handler = this.telephonySmsSenderValidateCompletedHandler;
                telephonySmsSenderValidateCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonySmsSenderValidateCompletedEventHandler handler3 = ((telephonySmsSenderValidateCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonySmsSenderValidateCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                telephonySmsSenderValidateCompletedEventHandler handler = this.telephonySmsSenderValidateCompletedHandler;
                telephonySmsSenderValidateCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonySmsSenderValidateCompletedEventHandler handler3 = ((telephonySmsSenderValidateCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonySmsSenderValidateCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event dedicatedIPForUDPServerListCompletedEventHandler dedicatedIPForUDPServerListCompleted {
            add {
                dedicatedIPForUDPServerListCompletedEventHandler handler = this.dedicatedIPForUDPServerListCompletedHandler;
                dedicatedIPForUDPServerListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedIPForUDPServerListCompletedEventHandler handler3 = ((dedicatedIPForUDPServerListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dedicatedIPForUDPServerListCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                dedicatedIPForUDPServerListCompletedEventHandler handler = this.dedicatedIPForUDPServerListCompletedHandler;
                dedicatedIPForUDPServerListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedIPForUDPServerListCompletedEventHandler handler3 = ((dedicatedIPForUDPServerListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dedicatedIPForUDPServerListCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event telephonyHuntingModificationSimultaneousCallsCompletedEventHandler telephonyHuntingModificationSimultaneousCallsCompleted {
            add {
                telephonyHuntingModificationSimultaneousCallsCompletedEventHandler handler = this.telephonyHuntingModificationSimultaneousCallsCompletedHandler;
                telephonyHuntingModificationSimultaneousCallsCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyHuntingModificationSimultaneousCallsCompletedEventHandler handler3 = ((telephonyHuntingModificationSimultaneousCallsCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonyHuntingModificationSimultaneousCallsCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                telephonyHuntingModificationSimultaneousCallsCompletedEventHandler handler = this.telephonyHuntingModificationSimultaneousCallsCompletedHandler;
                telephonyHuntingModificationSimultaneousCallsCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyHuntingModificationSimultaneousCallsCompletedEventHandler handler3 = ((telephonyHuntingModificationSimultaneousCallsCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonyHuntingModificationSimultaneousCallsCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event telephonyDirectoryInfoGetSameSiretCompletedEventHandler telephonyDirectoryInfoGetSameSiretCompleted {
            add {
                telephonyDirectoryInfoGetSameSiretCompletedEventHandler handler = this.telephonyDirectoryInfoGetSameSiretCompletedHandler;
                telephonyDirectoryInfoGetSameSiretCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyDirectoryInfoGetSameSiretCompletedEventHandler handler3 = ((telephonyDirectoryInfoGetSameSiretCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonyDirectoryInfoGetSameSiretCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                telephonyDirectoryInfoGetSameSiretCompletedEventHandler handler = this.telephonyDirectoryInfoGetSameSiretCompletedHandler;
                telephonyDirectoryInfoGetSameSiretCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyDirectoryInfoGetSameSiretCompletedEventHandler handler3 = ((telephonyDirectoryInfoGetSameSiretCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonyDirectoryInfoGetSameSiretCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event serviceGroupCreateCompletedEventHandler serviceGroupCreateCompleted {
            add {
                serviceGroupCreateCompletedEventHandler handler = this.serviceGroupCreateCompletedHandler;
                serviceGroupCreateCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    serviceGroupCreateCompletedEventHandler handler3 = ((serviceGroupCreateCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.serviceGroupCreateCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                serviceGroupCreateCompletedEventHandler handler = this.serviceGroupCreateCompletedHandler;
                serviceGroupCreateCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    serviceGroupCreateCompletedEventHandler handler3 = ((serviceGroupCreateCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.serviceGroupCreateCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event telephonyConferenceSetParamsCompletedEventHandler telephonyConferenceSetParamsCompleted {
            add {
                telephonyConferenceSetParamsCompletedEventHandler handler = this.telephonyConferenceSetParamsCompletedHandler;
                telephonyConferenceSetParamsCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyConferenceSetParamsCompletedEventHandler handler3 = ((telephonyConferenceSetParamsCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonyConferenceSetParamsCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                telephonyConferenceSetParamsCompletedEventHandler handler = this.telephonyConferenceSetParamsCompletedHandler;
                telephonyConferenceSetParamsCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    telephonyConferenceSetParamsCompletedEventHandler handler3 = ((telephonyConferenceSetParamsCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.telephonyConferenceSetParamsCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event orderTelephonySmsCreditCompletedEventHandler orderTelephonySmsCreditCompleted {
            add {
                orderTelephonySmsCreditCompletedEventHandler handler = this.orderTelephonySmsCreditCompletedHandler;
                orderTelephonySmsCreditCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    orderTelephonySmsCreditCompletedEventHandler handler3 = ((orderTelephonySmsCreditCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.orderTelephonySmsCreditCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                orderTelephonySmsCreditCompletedEventHandler handler = this.orderTelephonySmsCreditCompletedHandler;
                orderTelephonySmsCreditCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    orderTelephonySmsCreditCompletedEventHandler handler3 = ((orderTelephonySmsCreditCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.orderTelephonySmsCreditCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event dedicatedBackupSetCompletedEventHandler dedicatedBackupSetCompleted {
            add {
                dedicatedBackupSetCompletedEventHandler handler = this.dedicatedBackupSetCompletedHandler;
                dedicatedBackupSetCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedBackupSetCompletedEventHandler handler3 = ((dedicatedBackupSetCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dedicatedBackupSetCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                dedicatedBackupSetCompletedEventHandler handler = this.dedicatedBackupSetCompletedHandler;
                dedicatedBackupSetCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedBackupSetCompletedEventHandler handler3 = ((dedicatedBackupSetCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dedicatedBackupSetCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event dedicatedVirtualMacIpDeleteCompletedEventHandler dedicatedVirtualMacIpDeleteCompleted {
            add {
                dedicatedVirtualMacIpDeleteCompletedEventHandler handler = this.dedicatedVirtualMacIpDeleteCompletedHandler;
                dedicatedVirtualMacIpDeleteCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedVirtualMacIpDeleteCompletedEventHandler handler3 = ((dedicatedVirtualMacIpDeleteCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dedicatedVirtualMacIpDeleteCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                dedicatedVirtualMacIpDeleteCompletedEventHandler handler = this.dedicatedVirtualMacIpDeleteCompletedHandler;
                dedicatedVirtualMacIpDeleteCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedVirtualMacIpDeleteCompletedEventHandler handler3 = ((dedicatedVirtualMacIpDeleteCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dedicatedVirtualMacIpDeleteCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
        
        public event dedicatedFailoverRipeSplitCompletedEventHandler dedicatedFailoverRipeSplitCompleted {
            add {
                dedicatedFailoverRipeSplitCompletedEventHandler handler = this.dedicatedFailoverRipeSplitCompletedHandler;
                dedicatedFailoverRipeSplitCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedFailoverRipeSplitCompletedEventHandler handler3 = ((dedicatedFailoverRipeSplitCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dedicatedFailoverRipeSplitCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
            remove {
                dedicatedFailoverRipeSplitCompletedEventHandler handler = this.dedicatedFailoverRipeSplitCompletedHandler;
                dedicatedFailoverRipeSplitCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    dedicatedFailoverRipeSplitCompletedEventHandler handler3 = ((dedicatedFailoverRipeSplitCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dedicatedFailoverRipeSplitCompletedHandler, handler3, handler2);
                }
                while (((object)handler != (object)handler2));
            }
        }
    }
}
