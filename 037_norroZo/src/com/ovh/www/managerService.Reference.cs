namespace norroZo.com.ovh.www {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="managerBinding", Namespace="http://soapi.ovh.com/manager")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedMonitoringServiceStruct))]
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sqlpriveCronStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyBillingAccountStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyReversmentsDetailsStruct))]
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event dedicatedReverseInfoCompletedEventHandler dedicatedReverseInfoCompleted {
            add {
                dedicatedReverseInfoCompletedEventHandler dedicatedReverseInfoCompletedEventHandler1 = this.jt;
                dedicatedReverseInfoCompletedEventHandler dedicatedReverseInfoCompletedEventHandler2;
                do {
                    dedicatedReverseInfoCompletedEventHandler2 = dedicatedReverseInfoCompletedEventHandler1;
                    dedicatedReverseInfoCompletedEventHandler dedicatedReverseInfoCompletedEventHandler3 = ((dedicatedReverseInfoCompletedEventHandler)(System.Delegate.Combine(dedicatedReverseInfoCompletedEventHandler2, value)));
                    dedicatedReverseInfoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jt, dedicatedReverseInfoCompletedEventHandler3, dedicatedReverseInfoCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedReverseInfoCompletedEventHandler1, dedicatedReverseInfoCompletedEventHandler2) == false));
            }
            remove {
                dedicatedReverseInfoCompletedEventHandler dedicatedReverseInfoCompletedEventHandler1 = this.jt;
                dedicatedReverseInfoCompletedEventHandler dedicatedReverseInfoCompletedEventHandler2;
                do {
                    dedicatedReverseInfoCompletedEventHandler2 = dedicatedReverseInfoCompletedEventHandler1;
                    dedicatedReverseInfoCompletedEventHandler dedicatedReverseInfoCompletedEventHandler3 = ((dedicatedReverseInfoCompletedEventHandler)(System.Delegate.Remove(dedicatedReverseInfoCompletedEventHandler2, value)));
                    dedicatedReverseInfoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jt, dedicatedReverseInfoCompletedEventHandler3, dedicatedReverseInfoCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedReverseInfoCompletedEventHandler1, dedicatedReverseInfoCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedCapabilitiesGetAllCompletedEventHandler dedicatedCapabilitiesGetAllCompleted {
            add {
                dedicatedCapabilitiesGetAllCompletedEventHandler dedicatedCapabilitiesGetAllCompletedEventHandler1 = this.ju;
                dedicatedCapabilitiesGetAllCompletedEventHandler dedicatedCapabilitiesGetAllCompletedEventHandler2;
                do {
                    dedicatedCapabilitiesGetAllCompletedEventHandler2 = dedicatedCapabilitiesGetAllCompletedEventHandler1;
                    dedicatedCapabilitiesGetAllCompletedEventHandler dedicatedCapabilitiesGetAllCompletedEventHandler3 = ((dedicatedCapabilitiesGetAllCompletedEventHandler)(System.Delegate.Combine(dedicatedCapabilitiesGetAllCompletedEventHandler2, value)));
                    dedicatedCapabilitiesGetAllCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.ju, dedicatedCapabilitiesGetAllCompletedEventHandler3, dedicatedCapabilitiesGetAllCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedCapabilitiesGetAllCompletedEventHandler1, dedicatedCapabilitiesGetAllCompletedEventHandler2) == false));
            }
            remove {
                dedicatedCapabilitiesGetAllCompletedEventHandler dedicatedCapabilitiesGetAllCompletedEventHandler1 = this.ju;
                dedicatedCapabilitiesGetAllCompletedEventHandler dedicatedCapabilitiesGetAllCompletedEventHandler2;
                do {
                    dedicatedCapabilitiesGetAllCompletedEventHandler2 = dedicatedCapabilitiesGetAllCompletedEventHandler1;
                    dedicatedCapabilitiesGetAllCompletedEventHandler dedicatedCapabilitiesGetAllCompletedEventHandler3 = ((dedicatedCapabilitiesGetAllCompletedEventHandler)(System.Delegate.Remove(dedicatedCapabilitiesGetAllCompletedEventHandler2, value)));
                    dedicatedCapabilitiesGetAllCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.ju, dedicatedCapabilitiesGetAllCompletedEventHandler3, dedicatedCapabilitiesGetAllCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedCapabilitiesGetAllCompletedEventHandler1, dedicatedCapabilitiesGetAllCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonySparePurchaseCompletedEventHandler telephonySparePurchaseCompleted {
            add {
                telephonySparePurchaseCompletedEventHandler telephonySparePurchaseCompletedEventHandler1 = this.jv;
                telephonySparePurchaseCompletedEventHandler telephonySparePurchaseCompletedEventHandler2;
                do {
                    telephonySparePurchaseCompletedEventHandler2 = telephonySparePurchaseCompletedEventHandler1;
                    telephonySparePurchaseCompletedEventHandler telephonySparePurchaseCompletedEventHandler3 = ((telephonySparePurchaseCompletedEventHandler)(System.Delegate.Combine(telephonySparePurchaseCompletedEventHandler2, value)));
                    telephonySparePurchaseCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jv, telephonySparePurchaseCompletedEventHandler3, telephonySparePurchaseCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(telephonySparePurchaseCompletedEventHandler1, telephonySparePurchaseCompletedEventHandler2) == false));
            }
            remove {
                telephonySparePurchaseCompletedEventHandler telephonySparePurchaseCompletedEventHandler1 = this.jv;
                telephonySparePurchaseCompletedEventHandler telephonySparePurchaseCompletedEventHandler2;
                do {
                    telephonySparePurchaseCompletedEventHandler2 = telephonySparePurchaseCompletedEventHandler1;
                    telephonySparePurchaseCompletedEventHandler telephonySparePurchaseCompletedEventHandler3 = ((telephonySparePurchaseCompletedEventHandler)(System.Delegate.Remove(telephonySparePurchaseCompletedEventHandler2, value)));
                    telephonySparePurchaseCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jv, telephonySparePurchaseCompletedEventHandler3, telephonySparePurchaseCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(telephonySparePurchaseCompletedEventHandler1, telephonySparePurchaseCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event nicCompletedEventHandler nicCompleted {
            add {
                nicCompletedEventHandler nicCompletedEventHandler1 = this.jw;
                nicCompletedEventHandler nicCompletedEventHandler2;
                do {
                    nicCompletedEventHandler2 = nicCompletedEventHandler1;
                    nicCompletedEventHandler nicCompletedEventHandler3 = ((nicCompletedEventHandler)(System.Delegate.Combine(nicCompletedEventHandler2, value)));
                    nicCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jw, nicCompletedEventHandler3, nicCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(nicCompletedEventHandler1, nicCompletedEventHandler2) == false));
            }
            remove {
                nicCompletedEventHandler nicCompletedEventHandler1 = this.jw;
                nicCompletedEventHandler nicCompletedEventHandler2;
                do {
                    nicCompletedEventHandler2 = nicCompletedEventHandler1;
                    nicCompletedEventHandler nicCompletedEventHandler3 = ((nicCompletedEventHandler)(System.Delegate.Remove(nicCompletedEventHandler2, value)));
                    nicCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jw, nicCompletedEventHandler3, nicCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(nicCompletedEventHandler1, nicCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyFaxCampaignListCompletedEventHandler telephonyFaxCampaignListCompleted {
            add {
                telephonyFaxCampaignListCompletedEventHandler telephonyFaxCampaignListCompletedEventHandler1 = this.jx;
                telephonyFaxCampaignListCompletedEventHandler telephonyFaxCampaignListCompletedEventHandler2;
                do {
                    telephonyFaxCampaignListCompletedEventHandler2 = telephonyFaxCampaignListCompletedEventHandler1;
                    telephonyFaxCampaignListCompletedEventHandler telephonyFaxCampaignListCompletedEventHandler3 = ((telephonyFaxCampaignListCompletedEventHandler)(System.Delegate.Combine(telephonyFaxCampaignListCompletedEventHandler2, value)));
                    telephonyFaxCampaignListCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jx, telephonyFaxCampaignListCompletedEventHandler3, telephonyFaxCampaignListCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(telephonyFaxCampaignListCompletedEventHandler1, telephonyFaxCampaignListCompletedEventHandler2) == false));
            }
            remove {
                telephonyFaxCampaignListCompletedEventHandler telephonyFaxCampaignListCompletedEventHandler1 = this.jx;
                telephonyFaxCampaignListCompletedEventHandler telephonyFaxCampaignListCompletedEventHandler2;
                do {
                    telephonyFaxCampaignListCompletedEventHandler2 = telephonyFaxCampaignListCompletedEventHandler1;
                    telephonyFaxCampaignListCompletedEventHandler telephonyFaxCampaignListCompletedEventHandler3 = ((telephonyFaxCampaignListCompletedEventHandler)(System.Delegate.Remove(telephonyFaxCampaignListCompletedEventHandler2, value)));
                    telephonyFaxCampaignListCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jx, telephonyFaxCampaignListCompletedEventHandler3, telephonyFaxCampaignListCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(telephonyFaxCampaignListCompletedEventHandler1, telephonyFaxCampaignListCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedBackupIncludeAddCompletedEventHandler dedicatedBackupIncludeAddCompleted {
            add {
                dedicatedBackupIncludeAddCompletedEventHandler dedicatedBackupIncludeAddCompletedEventHandler1 = this.jy;
                dedicatedBackupIncludeAddCompletedEventHandler dedicatedBackupIncludeAddCompletedEventHandler2;
                do {
                    dedicatedBackupIncludeAddCompletedEventHandler2 = dedicatedBackupIncludeAddCompletedEventHandler1;
                    dedicatedBackupIncludeAddCompletedEventHandler dedicatedBackupIncludeAddCompletedEventHandler3 = ((dedicatedBackupIncludeAddCompletedEventHandler)(System.Delegate.Combine(dedicatedBackupIncludeAddCompletedEventHandler2, value)));
                    dedicatedBackupIncludeAddCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jy, dedicatedBackupIncludeAddCompletedEventHandler3, dedicatedBackupIncludeAddCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedBackupIncludeAddCompletedEventHandler1, dedicatedBackupIncludeAddCompletedEventHandler2) == false));
            }
            remove {
                dedicatedBackupIncludeAddCompletedEventHandler dedicatedBackupIncludeAddCompletedEventHandler1 = this.jy;
                dedicatedBackupIncludeAddCompletedEventHandler dedicatedBackupIncludeAddCompletedEventHandler2;
                do {
                    dedicatedBackupIncludeAddCompletedEventHandler2 = dedicatedBackupIncludeAddCompletedEventHandler1;
                    dedicatedBackupIncludeAddCompletedEventHandler dedicatedBackupIncludeAddCompletedEventHandler3 = ((dedicatedBackupIncludeAddCompletedEventHandler)(System.Delegate.Remove(dedicatedBackupIncludeAddCompletedEventHandler2, value)));
                    dedicatedBackupIncludeAddCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jy, dedicatedBackupIncludeAddCompletedEventHandler3, dedicatedBackupIncludeAddCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedBackupIncludeAddCompletedEventHandler1, dedicatedBackupIncludeAddCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event ticketGetCompletedEventHandler ticketGetCompleted {
            add {
                ticketGetCompletedEventHandler ticketGetCompletedEventHandler1 = this.jz;
                ticketGetCompletedEventHandler ticketGetCompletedEventHandler2;
                do {
                    ticketGetCompletedEventHandler2 = ticketGetCompletedEventHandler1;
                    ticketGetCompletedEventHandler ticketGetCompletedEventHandler3 = ((ticketGetCompletedEventHandler)(System.Delegate.Combine(ticketGetCompletedEventHandler2, value)));
                    ticketGetCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jz, ticketGetCompletedEventHandler3, ticketGetCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(ticketGetCompletedEventHandler1, ticketGetCompletedEventHandler2) == false));
            }
            remove {
                ticketGetCompletedEventHandler ticketGetCompletedEventHandler1 = this.jz;
                ticketGetCompletedEventHandler ticketGetCompletedEventHandler2;
                do {
                    ticketGetCompletedEventHandler2 = ticketGetCompletedEventHandler1;
                    ticketGetCompletedEventHandler ticketGetCompletedEventHandler3 = ((ticketGetCompletedEventHandler)(System.Delegate.Remove(ticketGetCompletedEventHandler2, value)));
                    ticketGetCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.jz, ticketGetCompletedEventHandler3, ticketGetCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(ticketGetCompletedEventHandler1, ticketGetCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event supportSendMessageCompletedEventHandler supportSendMessageCompleted {
            add {
                supportSendMessageCompletedEventHandler supportSendMessageCompletedEventHandler1 = this.ka;
                supportSendMessageCompletedEventHandler supportSendMessageCompletedEventHandler2;
                do {
                    supportSendMessageCompletedEventHandler2 = supportSendMessageCompletedEventHandler1;
                    supportSendMessageCompletedEventHandler supportSendMessageCompletedEventHandler3 = ((supportSendMessageCompletedEventHandler)(System.Delegate.Combine(supportSendMessageCompletedEventHandler2, value)));
                    supportSendMessageCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.ka, supportSendMessageCompletedEventHandler3, supportSendMessageCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(supportSendMessageCompletedEventHandler1, supportSendMessageCompletedEventHandler2) == false));
            }
            remove {
                supportSendMessageCompletedEventHandler supportSendMessageCompletedEventHandler1 = this.ka;
                supportSendMessageCompletedEventHandler supportSendMessageCompletedEventHandler2;
                do {
                    supportSendMessageCompletedEventHandler2 = supportSendMessageCompletedEventHandler1;
                    supportSendMessageCompletedEventHandler supportSendMessageCompletedEventHandler3 = ((supportSendMessageCompletedEventHandler)(System.Delegate.Remove(supportSendMessageCompletedEventHandler2, value)));
                    supportSendMessageCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.ka, supportSendMessageCompletedEventHandler3, supportSendMessageCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(supportSendMessageCompletedEventHandler1, supportSendMessageCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event notepadSetCompletedEventHandler notepadSetCompleted {
            add {
                notepadSetCompletedEventHandler notepadSetCompletedEventHandler1 = this.kb;
                notepadSetCompletedEventHandler notepadSetCompletedEventHandler2;
                do {
                    notepadSetCompletedEventHandler2 = notepadSetCompletedEventHandler1;
                    notepadSetCompletedEventHandler notepadSetCompletedEventHandler3 = ((notepadSetCompletedEventHandler)(System.Delegate.Combine(notepadSetCompletedEventHandler2, value)));
                    notepadSetCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kb, notepadSetCompletedEventHandler3, notepadSetCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(notepadSetCompletedEventHandler1, notepadSetCompletedEventHandler2) == false));
            }
            remove {
                notepadSetCompletedEventHandler notepadSetCompletedEventHandler1 = this.kb;
                notepadSetCompletedEventHandler notepadSetCompletedEventHandler2;
                do {
                    notepadSetCompletedEventHandler2 = notepadSetCompletedEventHandler1;
                    notepadSetCompletedEventHandler notepadSetCompletedEventHandler3 = ((notepadSetCompletedEventHandler)(System.Delegate.Remove(notepadSetCompletedEventHandler2, value)));
                    notepadSetCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kb, notepadSetCompletedEventHandler3, notepadSetCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(notepadSetCompletedEventHandler1, notepadSetCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedFailoverRipeListCompletedEventHandler dedicatedFailoverRipeListCompleted {
            add {
                dedicatedFailoverRipeListCompletedEventHandler dedicatedFailoverRipeListCompletedEventHandler1 = this.kc;
                dedicatedFailoverRipeListCompletedEventHandler dedicatedFailoverRipeListCompletedEventHandler2;
                do {
                    dedicatedFailoverRipeListCompletedEventHandler2 = dedicatedFailoverRipeListCompletedEventHandler1;
                    dedicatedFailoverRipeListCompletedEventHandler dedicatedFailoverRipeListCompletedEventHandler3 = ((dedicatedFailoverRipeListCompletedEventHandler)(System.Delegate.Combine(dedicatedFailoverRipeListCompletedEventHandler2, value)));
                    dedicatedFailoverRipeListCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kc, dedicatedFailoverRipeListCompletedEventHandler3, dedicatedFailoverRipeListCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedFailoverRipeListCompletedEventHandler1, dedicatedFailoverRipeListCompletedEventHandler2) == false));
            }
            remove {
                dedicatedFailoverRipeListCompletedEventHandler dedicatedFailoverRipeListCompletedEventHandler1 = this.kc;
                dedicatedFailoverRipeListCompletedEventHandler dedicatedFailoverRipeListCompletedEventHandler2;
                do {
                    dedicatedFailoverRipeListCompletedEventHandler2 = dedicatedFailoverRipeListCompletedEventHandler1;
                    dedicatedFailoverRipeListCompletedEventHandler dedicatedFailoverRipeListCompletedEventHandler3 = ((dedicatedFailoverRipeListCompletedEventHandler)(System.Delegate.Remove(dedicatedFailoverRipeListCompletedEventHandler2, value)));
                    dedicatedFailoverRipeListCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kc, dedicatedFailoverRipeListCompletedEventHandler3, dedicatedFailoverRipeListCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedFailoverRipeListCompletedEventHandler1, dedicatedFailoverRipeListCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyNicGetMgcpIpRestrictionCompletedEventHandler telephonyNicGetMgcpIpRestrictionCompleted {
            add {
                telephonyNicGetMgcpIpRestrictionCompletedEventHandler telephonyNicGetMgcpIpRestrictionCompletedEventHandler1 = this.kd;
                telephonyNicGetMgcpIpRestrictionCompletedEventHandler telephonyNicGetMgcpIpRestrictionCompletedEventHandler2;
                do {
                    telephonyNicGetMgcpIpRestrictionCompletedEventHandler2 = telephonyNicGetMgcpIpRestrictionCompletedEventHandler1;
                    telephonyNicGetMgcpIpRestrictionCompletedEventHandler telephonyNicGetMgcpIpRestrictionCompletedEventHandler3 = ((telephonyNicGetMgcpIpRestrictionCompletedEventHandler)(System.Delegate.Combine(telephonyNicGetMgcpIpRestrictionCompletedEventHandler2, value)));
                    telephonyNicGetMgcpIpRestrictionCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kd, telephonyNicGetMgcpIpRestrictionCompletedEventHandler3, telephonyNicGetMgcpIpRestrictionCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(telephonyNicGetMgcpIpRestrictionCompletedEventHandler1, telephonyNicGetMgcpIpRestrictionCompletedEventHandler2) == false));
            }
            remove {
                telephonyNicGetMgcpIpRestrictionCompletedEventHandler telephonyNicGetMgcpIpRestrictionCompletedEventHandler1 = this.kd;
                telephonyNicGetMgcpIpRestrictionCompletedEventHandler telephonyNicGetMgcpIpRestrictionCompletedEventHandler2;
                do {
                    telephonyNicGetMgcpIpRestrictionCompletedEventHandler2 = telephonyNicGetMgcpIpRestrictionCompletedEventHandler1;
                    telephonyNicGetMgcpIpRestrictionCompletedEventHandler telephonyNicGetMgcpIpRestrictionCompletedEventHandler3 = ((telephonyNicGetMgcpIpRestrictionCompletedEventHandler)(System.Delegate.Remove(telephonyNicGetMgcpIpRestrictionCompletedEventHandler2, value)));
                    telephonyNicGetMgcpIpRestrictionCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kd, telephonyNicGetMgcpIpRestrictionCompletedEventHandler3, telephonyNicGetMgcpIpRestrictionCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(telephonyNicGetMgcpIpRestrictionCompletedEventHandler1, telephonyNicGetMgcpIpRestrictionCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonySmsGetUserQuotaForUserCompletedEventHandler telephonySmsGetUserQuotaForUserCompleted {
            add {
                telephonySmsGetUserQuotaForUserCompletedEventHandler telephonySmsGetUserQuotaForUserCompletedEventHandler1 = this.ke;
                telephonySmsGetUserQuotaForUserCompletedEventHandler telephonySmsGetUserQuotaForUserCompletedEventHandler2;
                do {
                    telephonySmsGetUserQuotaForUserCompletedEventHandler2 = telephonySmsGetUserQuotaForUserCompletedEventHandler1;
                    telephonySmsGetUserQuotaForUserCompletedEventHandler telephonySmsGetUserQuotaForUserCompletedEventHandler3 = ((telephonySmsGetUserQuotaForUserCompletedEventHandler)(System.Delegate.Combine(telephonySmsGetUserQuotaForUserCompletedEventHandler2, value)));
                    telephonySmsGetUserQuotaForUserCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.ke, telephonySmsGetUserQuotaForUserCompletedEventHandler3, telephonySmsGetUserQuotaForUserCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(telephonySmsGetUserQuotaForUserCompletedEventHandler1, telephonySmsGetUserQuotaForUserCompletedEventHandler2) == false));
            }
            remove {
                telephonySmsGetUserQuotaForUserCompletedEventHandler telephonySmsGetUserQuotaForUserCompletedEventHandler1 = this.ke;
                telephonySmsGetUserQuotaForUserCompletedEventHandler telephonySmsGetUserQuotaForUserCompletedEventHandler2;
                do {
                    telephonySmsGetUserQuotaForUserCompletedEventHandler2 = telephonySmsGetUserQuotaForUserCompletedEventHandler1;
                    telephonySmsGetUserQuotaForUserCompletedEventHandler telephonySmsGetUserQuotaForUserCompletedEventHandler3 = ((telephonySmsGetUserQuotaForUserCompletedEventHandler)(System.Delegate.Remove(telephonySmsGetUserQuotaForUserCompletedEventHandler2, value)));
                    telephonySmsGetUserQuotaForUserCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.ke, telephonySmsGetUserQuotaForUserCompletedEventHandler3, telephonySmsGetUserQuotaForUserCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(telephonySmsGetUserQuotaForUserCompletedEventHandler1, telephonySmsGetUserQuotaForUserCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event telephonyDirectoryInfoGetSiretCompletedEventHandler telephonyDirectoryInfoGetSiretCompleted {
            add {
                telephonyDirectoryInfoGetSiretCompletedEventHandler telephonyDirectoryInfoGetSiretCompletedEventHandler1 = this.kf;
                telephonyDirectoryInfoGetSiretCompletedEventHandler telephonyDirectoryInfoGetSiretCompletedEventHandler2;
                do {
                    telephonyDirectoryInfoGetSiretCompletedEventHandler2 = telephonyDirectoryInfoGetSiretCompletedEventHandler1;
                    telephonyDirectoryInfoGetSiretCompletedEventHandler telephonyDirectoryInfoGetSiretCompletedEventHandler3 = ((telephonyDirectoryInfoGetSiretCompletedEventHandler)(System.Delegate.Combine(telephonyDirectoryInfoGetSiretCompletedEventHandler2, value)));
                    telephonyDirectoryInfoGetSiretCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kf, telephonyDirectoryInfoGetSiretCompletedEventHandler3, telephonyDirectoryInfoGetSiretCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(telephonyDirectoryInfoGetSiretCompletedEventHandler1, telephonyDirectoryInfoGetSiretCompletedEventHandler2) == false));
            }
            remove {
                telephonyDirectoryInfoGetSiretCompletedEventHandler telephonyDirectoryInfoGetSiretCompletedEventHandler1 = this.kf;
                telephonyDirectoryInfoGetSiretCompletedEventHandler telephonyDirectoryInfoGetSiretCompletedEventHandler2;
                do {
                    telephonyDirectoryInfoGetSiretCompletedEventHandler2 = telephonyDirectoryInfoGetSiretCompletedEventHandler1;
                    telephonyDirectoryInfoGetSiretCompletedEventHandler telephonyDirectoryInfoGetSiretCompletedEventHandler3 = ((telephonyDirectoryInfoGetSiretCompletedEventHandler)(System.Delegate.Remove(telephonyDirectoryInfoGetSiretCompletedEventHandler2, value)));
                    telephonyDirectoryInfoGetSiretCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kf, telephonyDirectoryInfoGetSiretCompletedEventHandler3, telephonyDirectoryInfoGetSiretCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(telephonyDirectoryInfoGetSiretCompletedEventHandler1, telephonyDirectoryInfoGetSiretCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedMonitoringServiceAddCompletedEventHandler dedicatedMonitoringServiceAddCompleted {
            add {
                dedicatedMonitoringServiceAddCompletedEventHandler dedicatedMonitoringServiceAddCompletedEventHandler1 = this.kg;
                dedicatedMonitoringServiceAddCompletedEventHandler dedicatedMonitoringServiceAddCompletedEventHandler2;
                do {
                    dedicatedMonitoringServiceAddCompletedEventHandler2 = dedicatedMonitoringServiceAddCompletedEventHandler1;
                    dedicatedMonitoringServiceAddCompletedEventHandler dedicatedMonitoringServiceAddCompletedEventHandler3 = ((dedicatedMonitoringServiceAddCompletedEventHandler)(System.Delegate.Combine(dedicatedMonitoringServiceAddCompletedEventHandler2, value)));
                    dedicatedMonitoringServiceAddCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kg, dedicatedMonitoringServiceAddCompletedEventHandler3, dedicatedMonitoringServiceAddCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedMonitoringServiceAddCompletedEventHandler1, dedicatedMonitoringServiceAddCompletedEventHandler2) == false));
            }
            remove {
                dedicatedMonitoringServiceAddCompletedEventHandler dedicatedMonitoringServiceAddCompletedEventHandler1 = this.kg;
                dedicatedMonitoringServiceAddCompletedEventHandler dedicatedMonitoringServiceAddCompletedEventHandler2;
                do {
                    dedicatedMonitoringServiceAddCompletedEventHandler2 = dedicatedMonitoringServiceAddCompletedEventHandler1;
                    dedicatedMonitoringServiceAddCompletedEventHandler dedicatedMonitoringServiceAddCompletedEventHandler3 = ((dedicatedMonitoringServiceAddCompletedEventHandler)(System.Delegate.Remove(dedicatedMonitoringServiceAddCompletedEventHandler2, value)));
                    dedicatedMonitoringServiceAddCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kg, dedicatedMonitoringServiceAddCompletedEventHandler3, dedicatedMonitoringServiceAddCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedMonitoringServiceAddCompletedEventHandler1, dedicatedMonitoringServiceAddCompletedEventHandler2) == false));
            }
        }
        
        /// <remarks/>
        public event dedicatedHardRebootDoCompletedEventHandler dedicatedHardRebootDoCompleted {
            add {
                dedicatedHardRebootDoCompletedEventHandler dedicatedHardRebootDoCompletedEventHandler1 = this.kh;
                dedicatedHardRebootDoCompletedEventHandler dedicatedHardRebootDoCompletedEventHandler2;
                do {
                    dedicatedHardRebootDoCompletedEventHandler2 = dedicatedHardRebootDoCompletedEventHandler1;
                    dedicatedHardRebootDoCompletedEventHandler dedicatedHardRebootDoCompletedEventHandler3 = ((dedicatedHardRebootDoCompletedEventHandler)(System.Delegate.Combine(dedicatedHardRebootDoCompletedEventHandler2, value)));
                    dedicatedHardRebootDoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kh, dedicatedHardRebootDoCompletedEventHandler3, dedicatedHardRebootDoCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedHardRebootDoCompletedEventHandler1, dedicatedHardRebootDoCompletedEventHandler2) == false));
            }
            remove {
                dedicatedHardRebootDoCompletedEventHandler dedicatedHardRebootDoCompletedEventHandler1 = this.kh;
                dedicatedHardRebootDoCompletedEventHandler dedicatedHardRebootDoCompletedEventHandler2;
                do {
                    dedicatedHardRebootDoCompletedEventHandler2 = dedicatedHardRebootDoCompletedEventHandler1;
                    dedicatedHardRebootDoCompletedEventHandler dedicatedHardRebootDoCompletedEventHandler3 = ((dedicatedHardRebootDoCompletedEventHandler)(System.Delegate.Remove(dedicatedHardRebootDoCompletedEventHandler2, value)));
                    dedicatedHardRebootDoCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.kh, dedicatedHardRebootDoCompletedEventHandler3, dedicatedHardRebootDoCompletedEventHandler2);
                }
                    while ((object.ReferenceEquals(dedicatedHardRebootDoCompletedEventHandler1, dedicatedHardRebootDoCompletedEventHandler2) == false));
            }
        }
    }
}
