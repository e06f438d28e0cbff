namespace norroZo.com.ovh.www {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedMonitoringServiceStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sqlpriveCronStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyBillingAccountStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyReversmentsDetailsStruct))]
    [System.Web.Services.WebServiceBindingAttribute(Name="managerBinding", Namespace="http://soapi.ovh.com/manager")]
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event multiDomainInfoCompletedEventHandler multiDomainInfoCompleted;
        
        /// <remarks/>
        public event domainWhoisObfuscatorListCompletedEventHandler domainWhoisObfuscatorListCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlProcessKillCompletedEventHandler sqlpriveMysqlProcessKillCompleted;
        
        /// <remarks/>
        public event telephonyBillingAccountInfoCompletedEventHandler telephonyBillingAccountInfoCompleted;
        
        /// <remarks/>
        public event mailingListListCompletedEventHandler mailingListListCompleted;
        
        /// <remarks/>
        public event telephonySmsSenderAddCompletedEventHandler telephonySmsSenderAddCompleted;
        
        /// <remarks/>
        public event telephonyLineConsumptionCSVByMailCompletedEventHandler telephonyLineConsumptionCSVByMailCompleted;
        
        /// <remarks/>
        public event telephonySmsUserDeleteCsvAttachmentCompletedEventHandler telephonySmsUserDeleteCsvAttachmentCompleted;
        
        /// <remarks/>
        public event mailingListSubscriberListByEmailCompletedEventHandler mailingListSubscriberListByEmailCompleted;
        
        /// <remarks/>
        public event supportCloseThreadsCompletedEventHandler supportCloseThreadsCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlDatabaseSaveCompletedEventHandler sqlpriveMysqlDatabaseSaveCompleted;
        
        /// <remarks/>
        public event telephonyListReversableCallsFromNumberCompletedEventHandler telephonyListReversableCallsFromNumberCompleted;
        
        /// <remarks/>
        public event telephonyBillingAccountListCompletedEventHandler telephonyBillingAccountListCompleted;
        
        /// <remarks/>
        public event telephonySmsGetQuotaNotificationForUserCompletedEventHandler telephonySmsGetQuotaNotificationForUserCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringDelCompletedEventHandler dedicatedMonitoringDelCompleted;
    }
}
