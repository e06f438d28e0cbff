namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(rtmRaidPartitionVolumeMemberStruct))]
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dedicatedMonitoringServiceStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sqlpriveCronStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyBillingAccountStruct))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(telephonyReversmentsDetailsStruct))]
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback mailingListModeratorDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNumberInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlRestartOperationCompleted;
        
        private System.Threading.SendOrPostCallback logoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback multiFtpChangeDirectoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedReverseDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedDelServiceMonitoringAlertOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyVoicemailOptionsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookSharePeerListOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceGroupGetAllInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback redirectedEmailAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicModifyInfosOperationCompleted;
        
        private System.Threading.SendOrPostCallback ripeGetRipeIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyRedirectModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlDatabaseImportFromFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNumberModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedAddServiceMonitoringAlertSMSOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyGetCitiesFromZipOperationCompleted;
        
        private System.Threading.SendOrPostCallback automatedMailGetVolumeHistoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback automatedMailGetTodoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsplusSendSmsMtOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIpLoadBalancingListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupReinstallConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserGetCsvAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupGetHistoOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainHostUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnSmsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceGroupListOperationCompleted;
        
        private System.Threading.SendOrPostCallback databaseChangePasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback billingInvoiceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySetClosureEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNicSetSipDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback globalAccessByNicOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedNetbootGetRescueEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback ticketListIncidentsByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsMultiSendOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceListPaginatedOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedRtmListBackdoorOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserAddCsvAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback zoneEntryListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpareDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback dnsDefaultInstallCustomOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxHistoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback multiFtpChangePasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFreefaxToVoicefaxOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlUserListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxSendOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainUnlockOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyRestrictionListOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainWhoisObfuscatorSetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback popDetachMasterNicOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNumberCustomListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringNotificationCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPlugAndPhoneSkinModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxOptionsModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillingAccountSummaryOperationCompleted;
        
        private System.Threading.SendOrPostCallback overquotaInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyConferenceSetAnnounceFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback automatedMailGetErrorsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnSmsAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyClick2CallUserDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailGetCapabilitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsAccountListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillingAccountConsumptionCSVByMailOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFMHuntingModificationVoicemailOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyOrdersFollowingUpOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnGroupContactAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback ortDomainDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListModeratorListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillDetailsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback popListOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlRamUsedOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsCreditLeftOperationCompleted;
        
        private System.Threading.SendOrPostCallback prepaidDomainCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDirectoryPJCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyListSummationCallsFromBillingAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback rpsMigrationGetProgressStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillingAccountDescriptionModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedNetbootGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailDomainListByMasterNicOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAbbreviatedNumberDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback resellerDomainTransferITOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedVirtualMacIpAvailableGetListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxOptionsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback ticketListIncidentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback infrastructureReverseModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringSMSCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyTrunkExternalDisplayedNumberAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedRipeQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback responderEmailListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillingAccountSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDepositMovementModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyClick2CallDoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpecialNumberOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyVoicemailOptionsModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineSwitchOldOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback zoneEntryAddCustomOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainWhoisObfuscatorInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnGroupContactDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback ticketReopenOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpareAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsAddCsvAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupFtpPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDefaultPrivateHolidaysEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback hostingAccessByNicOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveAlertInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListFullInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedRtmBackdoorUpdateAlertOperationCompleted;
        
        private System.Threading.SendOrPostCallback responderEmailInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyToneRemoteUploadOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNumberGetFrWayNamesFromInseeOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedSecondaryDNSAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback popUpgradeQuotaOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFMHuntingModificationModeOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dnsInstallOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAliasToSipOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback hostingSummaryOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailDomainSummaryOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedRtmGetStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback managedServicesPartitionQuotaUsedOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedNetbootGetAvailableOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserMultiSendOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsGetCsvAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsHistoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback zoneEntryModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback ticketListContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMailinglistGetAllowedOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAbbreviatedNumberOnGroupModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback accountSummaryOperationCompleted;
        
        private System.Threading.SendOrPostCallback subDomainDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingGenericScreenListOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailFilterAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingGenericScreenStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingModificationMembersOperationCompleted;
        
        private System.Threading.SendOrPostCallback rpsMigrationStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback dnsResetOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyVoicemailMessagesDownloadOperationCompleted;
        
        private System.Threading.SendOrPostCallback supportGetNicDomainsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxCampaignCreationOperationCompleted;
        
        private System.Threading.SendOrPostCallback supportGetThreadsOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFailoverRipeAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListSubscriberAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFilterIrcClientRuleAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineLogsNotificationOptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineGetIpRestrictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedInstallationTemplateListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyGetTimeZoneNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupGetCalendarOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFMHuntingModificationMembersOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyRestrictionModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyRatesListOperationCompleted;
        
        private System.Threading.SendOrPostCallback crontabDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingGenericScreenOptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillingAccountAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback managedServicesIpAccessChangeOperationCompleted;
        
        private System.Threading.SendOrPostCallback accountHistoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIpLoadBalancingServerDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback prepaidDomainTransferOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedEditServiceMonitoringItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsplusIsFreeKeywordOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineGetCodecsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsSenderValidateOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIPForUDPServerListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingModificationSimultaneousCallsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDirectoryInfoGetSameSiretOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceGroupCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyConferenceSetParamsOperationCompleted;
        
        private System.Threading.SendOrPostCallback orderTelephonySmsCreditOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedVirtualMacIpDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFailoverRipeSplitOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedReverseInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedCapabilitiesGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySparePurchaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxCampaignListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupIncludeAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback ticketGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback supportSendMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback notepadSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFailoverRipeListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNicGetMgcpIpRestrictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsGetUserQuotaForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDirectoryInfoGetSiretOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringServiceAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedHardRebootDoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedReverseListOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainWhoisObfuscatorSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback rpsMigrationTodoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFunctionKeyModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicTldEligibilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback automatedMailGetStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAbbreviatedNumberListOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlLogsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxModifyPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupFtpAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback databaseDumpOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDirectoryModifyPublicationOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainResellerSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback crontabListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnGroupAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedVirtualMacIpUsedGetListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineSwitchOfferPossibilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsSenderListOperationCompleted;
        
        private System.Threading.SendOrPostCallback resellerDomainRestoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback ticketAnswerOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveCronSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySipToAliasOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFunctionKeyListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedNetbootInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsGetCallBackOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySviModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsplusServiceDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainOperationRelaunchOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineSwitchOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyTrunkExternalDisplayedNumberCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDelClosureEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFreefaxToVoicefaxCheckListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyVoicemailModifyPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpareCapabilitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback dnsSoaModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnSmsDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookShareOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsSetUserQuotaOperationCompleted;
        
        private System.Threading.SendOrPostCallback cmsInstallOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIpLoadBalancingAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback supportGetAllVisibleCategoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsHistoryCsvOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAbbreviatedNumberOnGroupListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedAvailableNotificationNicsGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineLogsOperationCompleted;
        
        private System.Threading.SendOrPostCallback multiFtpListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpareReplaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback multiFtpAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlDatabasePrivilegeListOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailAccessByNicOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyClick2CallUserListOperationCompleted;
        
        private System.Threading.SendOrPostCallback zoneEntryDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback prepaidSetThresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyVoicemailMailboxListOperationCompleted;
        
        private System.Threading.SendOrPostCallback resellerDomainRenewOperationCompleted;
        
        private System.Threading.SendOrPostCallback popDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxCampaignDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailFilterRuleDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnGroupDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnGroupListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpecialNumberCustomListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringServiceDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFMHuntingModificationSimultaneousCallsOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailFilterPriorityOperationCompleted;
        
        private System.Threading.SendOrPostCallback accountAlertThresholdSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailFilterDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback resellerDomainCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback managedServicesSnapshotUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback supportGetThreadTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailSetDomainCatchAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainCapabilitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIpLoadBalancingServerStateModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyVoicemailMailboxDownloadOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedReverseModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNicGetIpRestrictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyGetClosureEventsAsArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnSmsContactDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyReversmentsRefundIsPendingOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceModifyContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyScreenListInfoModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainDnsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFailoverListOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailDomainMxListOperationCompleted;
        
        private System.Threading.SendOrPostCallback managedServicesHostMasterIpGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedSecondaryDNSInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsplusServiceReversableTicketsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedRipeUpdateInetnumOperationCompleted;
        
        private System.Threading.SendOrPostCallback ortDomainListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingGenericScreenStatusModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsBlacklistedSendersListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookContactAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainOperationInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedGetAvailableNetworkFromCountryOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPortabilityOrderSpecialNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback billingGetReferencesToExpiredOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFailoverAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserSetCallBackOperationCompleted;
        
        private System.Threading.SendOrPostCallback prepaidGetSummaryOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainDnsUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailFilterRuleAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback ripeUpdateInetnumOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainResellerDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnGroupModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineSwitchOldOfferPossibilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback resellerDomainCreateITOperationCompleted;
        
        private System.Threading.SendOrPostCallback notepadGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsplusServiceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingModificationAnonymousCallRejectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFilterIrcServerRuleListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNumberGetBillingAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback managedServicesPartitionDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyTonesOptionsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpareListOperationCompleted;
        
        private System.Threading.SendOrPostCallback supportReportAnswerProblemOperationCompleted;
        
        private System.Threading.SendOrPostCallback multiDomainListOperationCompleted;
        
        private System.Threading.SendOrPostCallback ticketCloseOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedRipeCreateOrganisationOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyListSummationCallsFromNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyConferenceGetParamsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookContactModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainDnsGetOvhDefaultOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineListOperationCompleted;
        
        private System.Threading.SendOrPostCallback databaseCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback billingGetAccessByNicOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupExcludeAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceModifyOwnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineOptionsModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingGenericScreenSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveCronDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxCampaignStartStopOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFilterIrcServerRuleDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback hostingGetCapabilitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainWhoisObfuscatorUnsetOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainHostDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFailoverRipeModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback responderEmailDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDirectoryModifyAddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback managedServicesPartitionStatusCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback cmsAvailableListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNicSetMgcpIpRestrictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySecurityDepositCreditOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicModifyLanguageOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyConferenceActionOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupExcludeDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback automatedMailUnlockOperationCompleted;
        
        private System.Threading.SendOrPostCallback ripeQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback loginOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFunctionKeyDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback popListByMasterNicOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceModifyOwnerInfosOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedHardRebootStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedGetServiceMonitoringItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNicGetSipDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyGetClosureEventsAsICSOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserCreditLeftOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPortabilityOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback passwordSoapiOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback cmsRemoveOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyVoicemailMailboxDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlDatabaseImportFromHostOperationCompleted;
        
        private System.Threading.SendOrPostCallback billingInvoiceInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillingAccountDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback versionOperationCompleted;
        
        private System.Threading.SendOrPostCallback orderAccountCreditOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNumberCleanOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedReverseAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupGetFreePlanningOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedInstallAllowedDistributionGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback subDomainModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPlugAndPhoneOperationOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback anonymousFtpInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedCapabilitiesGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnSmsContactModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnSmsModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback cmsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsSetQuotaNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringSMSDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserListOperationCompleted;
        
        private System.Threading.SendOrPostCallback ripeDeleteOrganisationOperationCompleted;
        
        private System.Threading.SendOrPostCallback logsAccessListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookContactListOperationCompleted;
        
        private System.Threading.SendOrPostCallback resellerDomainTransferASIAOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainHostListOperationCompleted;
        
        private System.Threading.SendOrPostCallback hostingChangeMainDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineGetOfferPricesOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsGetQuotaNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingModificationModeOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyScreenListBlackWhiteChoiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsDeleteCsvAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNumberZoneAndPrefixListOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceGroupDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedOperationListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineSetSipDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyTrunkExternalDisplayedNumberDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListModeratorAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnGroupContactListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsplusServiceReversableTicketsSummaryOperationCompleted;
        
        private System.Threading.SendOrPostCallback anonymousFtpActivateOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDeleteLineOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicModifyInfosITOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySetTimeZoneNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback ortDomainAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicPublicInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveAlertSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNicSetIpRestrictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupIncludeDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBandwidthSwitchingOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIpLoadBalancingDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlOvhMyAdminOperationCompleted;
        
        private System.Threading.SendOrPostCallback ftpInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPortabilityStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback hostingListOperationCompleted;
        
        private System.Threading.SendOrPostCallback orderEmailMxPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedInstallationTemplateUseOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListSubscriberListOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListSubscriberDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainLockStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback prepaidDomainRenewOperationCompleted;
        
        private System.Threading.SendOrPostCallback orderEmailMxLargeOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailFilterActiveOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySecurityDepositInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback databaseListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIpLoadBalancingServerAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback resellerDomainCreateCATOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsListCsvAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ftpChangePasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback orderDedicatedFailoverOperationCompleted;
        
        private System.Threading.SendOrPostCallback rpsGetIoStatsOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedRipeUpdateOrganisationOperationCompleted;
        
        private System.Threading.SendOrPostCallback cmsRenewAdminPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedNetbootModifyByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsCancelSendingOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyScreenListInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineLogsOnGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineGetMgcpIpRestrictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback databaseDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback resellerDomainCreateASIAOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookContactDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback ticketCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback notepadAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback subDomainAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupGetDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedSecondaryDNSDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainLockOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyRatesListCsvOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailFilterListOperationCompleted;
        
        private System.Threading.SendOrPostCallback zoneEntryAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyConferenceGetInfosOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedSecondaryDNSGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback infrastructureIpListGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceGroupSetCommentOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnSmsContactListOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicCreateITOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnSmsContactAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringNotificationDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainOperationCancelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFMHuntingModificationAnonymousCallRejectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBandwidthManagementGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDdiModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringStatusUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIPForUDPMoveGetStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyRedirectInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback anonymousFtpChangePasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsSendOperationCompleted;
        
        private System.Threading.SendOrPostCallback automatedMailLockOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedRipeDeleteOrganisationOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFailoverRipeGetIpOperationCompleted;
        
        private System.Threading.SendOrPostCallback responderEmailModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedInstallBasicOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailGetDomainMxFilteringOperationCompleted;
        
        private System.Threading.SendOrPostCallback managedServicesPartitionCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineGetSipDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicModifyEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyToneDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineSetMgcpIpRestrictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedInstallResetOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringServiceAddNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback orderDedicatedFailoverRipeOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnGroupContactModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceGroupRemoveServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyScreenListBlackWhiteChoiceModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsplusServiceDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFilterIrcClientRuleDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainHostAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback popModifyDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAbbreviatedNumberOnGroupDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback crontabAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsSenderDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback managedServicesPartitionGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAbbreviatedNumberListPaginatedOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySetDefaultPrivateHolidaysEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailDelMasterNicOperationCompleted;
        
        private System.Threading.SendOrPostCallback redirectedEmailModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpareServiceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback popInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback zoneExportOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMrtgInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupReinstallDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceFreedomListOperationCompleted;
        
        private System.Threading.SendOrPostCallback supportGetFullMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserListCsvAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailGetDomainCatchAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxCallListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserSendOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupFtpInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookOnGroupGroupListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyClick2CallUserPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailSetMasterNicOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlDatabaseListOperationCompleted;
        
        private System.Threading.SendOrPostCallback automatedMailReturnSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback databaseRecreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback popModifyPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback responderEmailAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlProcessListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsGetUserQuotaOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedGetRandomAvailableIpFromCountryOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsSenderDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyToneStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDdiInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedInstallBasicProgressOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedAddServiceMonitoringAlertEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingGroupListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFailoverUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyTrunkExternalDisplayedNumberListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDirectoryListWayTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserHistoryCsvOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyCallListOperationCompleted;
        
        private System.Threading.SendOrPostCallback managedServicesPartitionUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyGetDefaultPrivateHolidaysEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsplusShortCodesListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFilterIrcServerRuleAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedVirtualMacIpAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAliasToSipPossibilitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAbbreviatedNumberOnGroupAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingModificationQueueOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyDirectoryInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedRipeGetRipeIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineLogsNotificationOptionsModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback dnsInstallCustomOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlActivateOvhManagementOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyClick2CallDoBySessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAbbreviatedNumberAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback prepaidGetThresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainWhoisObfuscatorUnsetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback multiFtpDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlGetPossibleDumpOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNumberOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineSetIpRestrictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback prepaidGetHistoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineSetCodecsOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyNumberCityForZoneListOperationCompleted;
        
        private System.Threading.SendOrPostCallback redirectedEmailDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedBackupUpdateDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainOperationListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyTonesOptionsModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback popAttachMasterNicOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyVoicemailMessagesRemoteUploadOperationCompleted;
        
        private System.Threading.SendOrPostCallback crontabInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceGroupSetNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyOfferInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback multiDomainAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback redirectedEmailListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicUpdateITOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserHistoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringStatusGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ripeUpdateOrganisationOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserGetCallBackOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedNetbootModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback subDomainListOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveFtpPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyOfferModifyPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback dnsUninstallOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedFilterIrcClientRuleListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFunctionKeyAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPlugAndPhoneResetOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlRootPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpareInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailSetDomainMxFilteringOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyVoicemailMessagesStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIPForUDPMoveOperationCompleted;
        
        private System.Threading.SendOrPostCallback nicUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback passwordManagerOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyOfferModifyNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback notepadFlushOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsSetCallBackOperationCompleted;
        
        private System.Threading.SendOrPostCallback multiDomainModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback languageOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringSMSModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPhonebookGroupListOperationCompleted;
        
        private System.Threading.SendOrPostCallback logsAccessDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback logsAccessAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback multiDomainInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainWhoisObfuscatorListOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlProcessKillOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillingAccountInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsSenderAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineConsumptionCSVByMailOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsUserDeleteCsvAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback mailingListSubscriberListByEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback supportCloseThreadsOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveMysqlDatabaseSaveOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyListReversableCallsFromNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyBillingAccountListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsGetQuotaNotificationForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyChangeNicModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringServiceAddSMSOperationCompleted;
        
        private System.Threading.SendOrPostCallback prepaidGetBalanceOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySviInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dnsGeolocalizeHostingOperationCompleted;
        
        private System.Threading.SendOrPostCallback popAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyClick2CallUserAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback domainHostInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedListOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIPForUDPGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedGetAvailableIpFromNetworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback crontabModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback sqlpriveCronGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback supportReactivateThreadOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsBlacklistedSendersDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback zoneImportOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsplusServiceAddOperationCompleted;
        
        private System.Threading.SendOrPostCallback multiDomainDelOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpareCreateRMAOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySmsplusServiceEditOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMailinglistSubscribeOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceGroupInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback automatedMailFlushOperationCompleted;
        
        private System.Threading.SendOrPostCallback managedServicesNameUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback popGetQuotaOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyHuntingGenericScreenOptionsModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback ripeCreateOrganisationOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyPlugAndPhoneInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyFaxCampaignDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyReversmentsRefundFromBillingAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyVoicemailMessageDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedIpLoadBalancingNameModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyLineOptionsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonySpareServiceInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyAbbreviatedNumberModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback telephonyOfferSimultaneousLinesModifyOperationCompleted;
        
        private System.Threading.SendOrPostCallback dedicatedMonitoringServiceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback resellerDomainTransferOperationCompleted;
        
        private System.Threading.SendOrPostCallback serviceGroupAddServiceOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public event mailingListModeratorDelCompletedEventHandler mailingListModeratorDelCompleted;
        
        /// <remarks/>
        public event telephonyNumberInfoCompletedEventHandler telephonyNumberInfoCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlRestartCompletedEventHandler sqlpriveMysqlRestartCompleted;
        
        /// <remarks/>
        public event logoutCompletedEventHandler logoutCompleted;
        
        /// <remarks/>
        public event multiFtpChangeDirectoryCompletedEventHandler multiFtpChangeDirectoryCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlVersionCompletedEventHandler sqlpriveMysqlVersionCompleted;
        
        /// <remarks/>
        public event dedicatedReverseDelCompletedEventHandler dedicatedReverseDelCompleted;
        
        /// <remarks/>
        public event dedicatedDelServiceMonitoringAlertCompletedEventHandler dedicatedDelServiceMonitoringAlertCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailOptionsListCompletedEventHandler telephonyVoicemailOptionsListCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookSharePeerListCompletedEventHandler telephonyPhonebookSharePeerListCompleted;
        
        /// <remarks/>
        public event serviceGroupGetAllInfoCompletedEventHandler serviceGroupGetAllInfoCompleted;
        
        /// <remarks/>
        public event redirectedEmailAddCompletedEventHandler redirectedEmailAddCompleted;
        
        /// <remarks/>
        public event nicModifyInfosCompletedEventHandler nicModifyInfosCompleted;
        
        /// <remarks/>
        public event ripeGetRipeIdsCompletedEventHandler ripeGetRipeIdsCompleted;
        
        /// <remarks/>
        public event telephonyRedirectModifyCompletedEventHandler telephonyRedirectModifyCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlDatabaseImportFromFileCompletedEventHandler sqlpriveMysqlDatabaseImportFromFileCompleted;
        
        /// <remarks/>
        public event telephonyNumberModifyCompletedEventHandler telephonyNumberModifyCompleted;
        
        /// <remarks/>
        public event dedicatedAddServiceMonitoringAlertSMSCompletedEventHandler dedicatedAddServiceMonitoringAlertSMSCompleted;
        
        /// <remarks/>
        public event telephonyGetCitiesFromZipCompletedEventHandler telephonyGetCitiesFromZipCompleted;
        
        /// <remarks/>
        public event automatedMailGetVolumeHistoryCompletedEventHandler automatedMailGetVolumeHistoryCompleted;
        
        /// <remarks/>
        public event automatedMailGetTodoCompletedEventHandler automatedMailGetTodoCompleted;
        
        /// <remarks/>
        public event telephonySmsplusSendSmsMtCompletedEventHandler telephonySmsplusSendSmsMtCompleted;
        
        /// <remarks/>
        public event dedicatedIpLoadBalancingListCompletedEventHandler dedicatedIpLoadBalancingListCompleted;
        
        /// <remarks/>
        public event dedicatedBackupReinstallConfigurationCompletedEventHandler dedicatedBackupReinstallConfigurationCompleted;
        
        /// <remarks/>
        public event telephonySmsUserGetCsvAttachmentCompletedEventHandler telephonySmsUserGetCsvAttachmentCompleted;
        
        /// <remarks/>
        public event dedicatedBackupGetHistoCompletedEventHandler dedicatedBackupGetHistoCompleted;
        
        /// <remarks/>
        public event domainHostUpdateCompletedEventHandler domainHostUpdateCompleted;
        
        /// <remarks/>
        public event dedicatedBackupUpdateCompletedEventHandler dedicatedBackupUpdateCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnSmsListCompletedEventHandler telephonyPhonebookOnSmsListCompleted;
        
        /// <remarks/>
        public event serviceGroupListCompletedEventHandler serviceGroupListCompleted;
        
        /// <remarks/>
        public event databaseChangePasswordCompletedEventHandler databaseChangePasswordCompleted;
        
        /// <remarks/>
        public event billingInvoiceListCompletedEventHandler billingInvoiceListCompleted;
        
        /// <remarks/>
        public event telephonySetClosureEventsCompletedEventHandler telephonySetClosureEventsCompleted;
        
        /// <remarks/>
        public event telephonyNicSetSipDomainCompletedEventHandler telephonyNicSetSipDomainCompleted;
        
        /// <remarks/>
        public event globalAccessByNicCompletedEventHandler globalAccessByNicCompleted;
        
        /// <remarks/>
        public event dedicatedNetbootGetRescueEmailCompletedEventHandler dedicatedNetbootGetRescueEmailCompleted;
        
        /// <remarks/>
        public event ticketListIncidentsByDomainCompletedEventHandler ticketListIncidentsByDomainCompleted;
        
        /// <remarks/>
        public event telephonySmsMultiSendCompletedEventHandler telephonySmsMultiSendCompleted;
        
        /// <remarks/>
        public event serviceListPaginatedCompletedEventHandler serviceListPaginatedCompleted;
        
        /// <remarks/>
        public event dedicatedRtmListBackdoorCompletedEventHandler dedicatedRtmListBackdoorCompleted;
        
        /// <remarks/>
        public event telephonySmsUserAddCsvAttachmentCompletedEventHandler telephonySmsUserAddCsvAttachmentCompleted;
        
        /// <remarks/>
        public event zoneEntryListCompletedEventHandler zoneEntryListCompleted;
        
        /// <remarks/>
        public event telephonySpareDelCompletedEventHandler telephonySpareDelCompleted;
        
        /// <remarks/>
        public event dnsDefaultInstallCustomCompletedEventHandler dnsDefaultInstallCustomCompleted;
        
        /// <remarks/>
        public event telephonyFaxHistoryCompletedEventHandler telephonyFaxHistoryCompleted;
        
        /// <remarks/>
        public event multiFtpChangePasswordCompletedEventHandler multiFtpChangePasswordCompleted;
        
        /// <remarks/>
        public event telephonyFreefaxToVoicefaxCompletedEventHandler telephonyFreefaxToVoicefaxCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlUserListCompletedEventHandler sqlpriveMysqlUserListCompleted;
        
        /// <remarks/>
        public event telephonyFaxSendCompletedEventHandler telephonyFaxSendCompleted;
        
        /// <remarks/>
        public event domainUnlockCompletedEventHandler domainUnlockCompleted;
        
        /// <remarks/>
        public event telephonyRestrictionListCompletedEventHandler telephonyRestrictionListCompleted;
        
        /// <remarks/>
        public event domainWhoisObfuscatorSetAllCompletedEventHandler domainWhoisObfuscatorSetAllCompleted;
        
        /// <remarks/>
        public event popDetachMasterNicCompletedEventHandler popDetachMasterNicCompleted;
        
        /// <remarks/>
        public event telephonyBillListCompletedEventHandler telephonyBillListCompleted;
        
        /// <remarks/>
        public event telephonyNumberCustomListCompletedEventHandler telephonyNumberCustomListCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringNotificationCreateCompletedEventHandler dedicatedMonitoringNotificationCreateCompleted;
        
        /// <remarks/>
        public event telephonyPlugAndPhoneSkinModifyCompletedEventHandler telephonyPlugAndPhoneSkinModifyCompleted;
        
        /// <remarks/>
        public event domainListCompletedEventHandler domainListCompleted;
        
        /// <remarks/>
        public event telephonyFaxOptionsModifyCompletedEventHandler telephonyFaxOptionsModifyCompleted;
        
        /// <remarks/>
        public event telephonyBillingAccountSummaryCompletedEventHandler telephonyBillingAccountSummaryCompleted;
        
        /// <remarks/>
        public event overquotaInfoCompletedEventHandler overquotaInfoCompleted;
        
        /// <remarks/>
        public event telephonyConferenceSetAnnounceFileCompletedEventHandler telephonyConferenceSetAnnounceFileCompleted;
        
        /// <remarks/>
        public event automatedMailGetErrorsCompletedEventHandler automatedMailGetErrorsCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnSmsAddCompletedEventHandler telephonyPhonebookOnSmsAddCompleted;
        
        /// <remarks/>
        public event telephonyClick2CallUserDelCompletedEventHandler telephonyClick2CallUserDelCompleted;
        
        /// <remarks/>
        public event emailGetCapabilitiesCompletedEventHandler emailGetCapabilitiesCompleted;
        
        /// <remarks/>
        public event telephonySmsAccountListCompletedEventHandler telephonySmsAccountListCompleted;
        
        /// <remarks/>
        public event telephonyBillingAccountConsumptionCSVByMailCompletedEventHandler telephonyBillingAccountConsumptionCSVByMailCompleted;
        
        /// <remarks/>
        public event telephonyFMHuntingModificationVoicemailCompletedEventHandler telephonyFMHuntingModificationVoicemailCompleted;
        
        /// <remarks/>
        public event dedicatedBackupListCompletedEventHandler dedicatedBackupListCompleted;
        
        /// <remarks/>
        public event telephonyOrdersFollowingUpCompletedEventHandler telephonyOrdersFollowingUpCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupContactAddCompletedEventHandler telephonyPhonebookOnGroupContactAddCompleted;
        
        /// <remarks/>
        public event ortDomainDelCompletedEventHandler ortDomainDelCompleted;
        
        /// <remarks/>
        public event mailingListModeratorListCompletedEventHandler mailingListModeratorListCompleted;
        
        /// <remarks/>
        public event telephonyBillDetailsCSVCompletedEventHandler telephonyBillDetailsCSVCompleted;
        
        /// <remarks/>
        public event popListCompletedEventHandler popListCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlRamUsedCompletedEventHandler sqlpriveMysqlRamUsedCompleted;
        
        /// <remarks/>
        public event telephonySmsCreditLeftCompletedEventHandler telephonySmsCreditLeftCompleted;
        
        /// <remarks/>
        public event prepaidDomainCreateCompletedEventHandler prepaidDomainCreateCompleted;
        
        /// <remarks/>
        public event telephonyDirectoryPJCodeCompletedEventHandler telephonyDirectoryPJCodeCompleted;
        
        /// <remarks/>
        public event telephonyListSummationCallsFromBillingAccountCompletedEventHandler telephonyListSummationCallsFromBillingAccountCompleted;
        
        /// <remarks/>
        public event rpsMigrationGetProgressStatusCompletedEventHandler rpsMigrationGetProgressStatusCompleted;
        
        /// <remarks/>
        public event telephonyBillingAccountDescriptionModifyCompletedEventHandler telephonyBillingAccountDescriptionModifyCompleted;
        
        /// <remarks/>
        public event dedicatedNetbootGetAllCompletedEventHandler dedicatedNetbootGetAllCompleted;
        
        /// <remarks/>
        public event emailDomainListByMasterNicCompletedEventHandler emailDomainListByMasterNicCompleted;
        
        /// <remarks/>
        public event telephonyAbbreviatedNumberDelCompletedEventHandler telephonyAbbreviatedNumberDelCompleted;
        
        /// <remarks/>
        public event resellerDomainTransferITCompletedEventHandler resellerDomainTransferITCompleted;
        
        /// <remarks/>
        public event dedicatedVirtualMacIpAvailableGetListCompletedEventHandler dedicatedVirtualMacIpAvailableGetListCompleted;
        
        /// <remarks/>
        public event telephonyFaxOptionsListCompletedEventHandler telephonyFaxOptionsListCompleted;
        
        /// <remarks/>
        public event ticketListIncidentsCompletedEventHandler ticketListIncidentsCompleted;
        
        /// <remarks/>
        public event infrastructureReverseModifyCompletedEventHandler infrastructureReverseModifyCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringSMSCreateCompletedEventHandler dedicatedMonitoringSMSCreateCompleted;
        
        /// <remarks/>
        public event telephonyTrunkExternalDisplayedNumberAddCompletedEventHandler telephonyTrunkExternalDisplayedNumberAddCompleted;
        
        /// <remarks/>
        public event dedicatedRipeQueryCompletedEventHandler dedicatedRipeQueryCompleted;
        
        /// <remarks/>
        public event responderEmailListCompletedEventHandler responderEmailListCompleted;
        
        /// <remarks/>
        public event telephonyBillingAccountSetCompletedEventHandler telephonyBillingAccountSetCompleted;
        
        /// <remarks/>
        public event telephonyDepositMovementModifyCompletedEventHandler telephonyDepositMovementModifyCompleted;
        
        /// <remarks/>
        public event telephonyClick2CallDoCompletedEventHandler telephonyClick2CallDoCompleted;
        
        /// <remarks/>
        public event telephonySpecialNumberOrderCompletedEventHandler telephonySpecialNumberOrderCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailOptionsModifyCompletedEventHandler telephonyVoicemailOptionsModifyCompleted;
        
        /// <remarks/>
        public event telephonyLineSwitchOldOfferCompletedEventHandler telephonyLineSwitchOldOfferCompleted;
        
        /// <remarks/>
        public event zoneEntryAddCustomCompletedEventHandler zoneEntryAddCustomCompleted;
        
        /// <remarks/>
        public event domainWhoisObfuscatorInfoCompletedEventHandler domainWhoisObfuscatorInfoCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupContactDelCompletedEventHandler telephonyPhonebookOnGroupContactDelCompleted;
        
        /// <remarks/>
        public event ticketReopenCompletedEventHandler ticketReopenCompleted;
        
        /// <remarks/>
        public event telephonySpareAddCompletedEventHandler telephonySpareAddCompleted;
        
        /// <remarks/>
        public event telephonySmsAddCsvAttachmentCompletedEventHandler telephonySmsAddCsvAttachmentCompleted;
        
        /// <remarks/>
        public event dedicatedBackupFtpPasswordCompletedEventHandler dedicatedBackupFtpPasswordCompleted;
        
        /// <remarks/>
        public event telephonyDefaultPrivateHolidaysEventsCompletedEventHandler telephonyDefaultPrivateHolidaysEventsCompleted;
        
        /// <remarks/>
        public event hostingAccessByNicCompletedEventHandler hostingAccessByNicCompleted;
        
        /// <remarks/>
        public event sqlpriveAlertInfoCompletedEventHandler sqlpriveAlertInfoCompleted;
        
        /// <remarks/>
        public event mailingListFullInfoCompletedEventHandler mailingListFullInfoCompleted;
        
        /// <remarks/>
        public event dedicatedRtmBackdoorUpdateAlertCompletedEventHandler dedicatedRtmBackdoorUpdateAlertCompleted;
        
        /// <remarks/>
        public event responderEmailInfoCompletedEventHandler responderEmailInfoCompleted;
        
        /// <remarks/>
        public event telephonyToneRemoteUploadCompletedEventHandler telephonyToneRemoteUploadCompleted;
        
        /// <remarks/>
        public event telephonyNumberGetFrWayNamesFromInseeCompletedEventHandler telephonyNumberGetFrWayNamesFromInseeCompleted;
        
        /// <remarks/>
        public event dedicatedSecondaryDNSAddCompletedEventHandler dedicatedSecondaryDNSAddCompleted;
        
        /// <remarks/>
        public event popUpgradeQuotaCompletedEventHandler popUpgradeQuotaCompleted;
        
        /// <remarks/>
        public event telephonyFMHuntingModificationModeCompletedEventHandler telephonyFMHuntingModificationModeCompleted;
        
        /// <remarks/>
        public event sqlpriveListCompletedEventHandler sqlpriveListCompleted;
        
        /// <remarks/>
        public event dnsInstallCompletedEventHandler dnsInstallCompleted;
        
        /// <remarks/>
        public event telephonyAliasToSipOfferCompletedEventHandler telephonyAliasToSipOfferCompleted;
        
        /// <remarks/>
        public event hostingSummaryCompletedEventHandler hostingSummaryCompleted;
        
        /// <remarks/>
        public event emailDomainSummaryCompletedEventHandler emailDomainSummaryCompleted;
        
        /// <remarks/>
        public event dedicatedRtmGetStatusCompletedEventHandler dedicatedRtmGetStatusCompleted;
        
        /// <remarks/>
        public event managedServicesPartitionQuotaUsedCompletedEventHandler managedServicesPartitionQuotaUsedCompleted;
        
        /// <remarks/>
        public event dedicatedNetbootGetAvailableCompletedEventHandler dedicatedNetbootGetAvailableCompleted;
        
        /// <remarks/>
        public event telephonySmsUserMultiSendCompletedEventHandler telephonySmsUserMultiSendCompleted;
        
        /// <remarks/>
        public event telephonySmsGetCsvAttachmentCompletedEventHandler telephonySmsGetCsvAttachmentCompleted;
        
        /// <remarks/>
        public event telephonySmsHistoryCompletedEventHandler telephonySmsHistoryCompleted;
        
        /// <remarks/>
        public event zoneEntryModifyCompletedEventHandler zoneEntryModifyCompleted;
        
        /// <remarks/>
        public event ticketListContactCompletedEventHandler ticketListContactCompleted;
        
        /// <remarks/>
        public event dedicatedMailinglistGetAllowedCompletedEventHandler dedicatedMailinglistGetAllowedCompleted;
        
        /// <remarks/>
        public event dedicatedBackupInfoCompletedEventHandler dedicatedBackupInfoCompleted;
        
        /// <remarks/>
        public event telephonyAbbreviatedNumberOnGroupModifyCompletedEventHandler telephonyAbbreviatedNumberOnGroupModifyCompleted;
        
        /// <remarks/>
        public event accountSummaryCompletedEventHandler accountSummaryCompleted;
        
        /// <remarks/>
        public event subDomainDelCompletedEventHandler subDomainDelCompleted;
        
        /// <remarks/>
        public event telephonyHuntingGenericScreenListCompletedEventHandler telephonyHuntingGenericScreenListCompleted;
        
        /// <remarks/>
        public event emailFilterAddCompletedEventHandler emailFilterAddCompleted;
        
        /// <remarks/>
        public event telephonyHuntingGenericScreenStatusCompletedEventHandler telephonyHuntingGenericScreenStatusCompleted;
        
        /// <remarks/>
        public event telephonyHuntingModificationMembersCompletedEventHandler telephonyHuntingModificationMembersCompleted;
        
        /// <remarks/>
        public event rpsMigrationStatusCompletedEventHandler rpsMigrationStatusCompleted;
        
        /// <remarks/>
        public event dnsResetCompletedEventHandler dnsResetCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailMessagesDownloadCompletedEventHandler telephonyVoicemailMessagesDownloadCompleted;
        
        /// <remarks/>
        public event supportGetNicDomainsCompletedEventHandler supportGetNicDomainsCompleted;
        
        /// <remarks/>
        public event telephonyFaxCampaignCreationCompletedEventHandler telephonyFaxCampaignCreationCompleted;
        
        /// <remarks/>
        public event supportGetThreadsCompletedEventHandler supportGetThreadsCompleted;
        
        /// <remarks/>
        public event mailingListDelCompletedEventHandler mailingListDelCompleted;
        
        /// <remarks/>
        public event dedicatedFailoverRipeAddCompletedEventHandler dedicatedFailoverRipeAddCompleted;
        
        /// <remarks/>
        public event mailingListSubscriberAddCompletedEventHandler mailingListSubscriberAddCompleted;
        
        /// <remarks/>
        public event dedicatedFilterIrcClientRuleAddCompletedEventHandler dedicatedFilterIrcClientRuleAddCompleted;
        
        /// <remarks/>
        public event telephonyLineLogsNotificationOptionsCompletedEventHandler telephonyLineLogsNotificationOptionsCompleted;
        
        /// <remarks/>
        public event telephonyLineGetIpRestrictionCompletedEventHandler telephonyLineGetIpRestrictionCompleted;
        
        /// <remarks/>
        public event dedicatedInstallationTemplateListCompletedEventHandler dedicatedInstallationTemplateListCompleted;
        
        /// <remarks/>
        public event telephonyGetTimeZoneNumberCompletedEventHandler telephonyGetTimeZoneNumberCompleted;
        
        /// <remarks/>
        public event dedicatedBackupGetCalendarCompletedEventHandler dedicatedBackupGetCalendarCompleted;
        
        /// <remarks/>
        public event telephonyFMHuntingModificationMembersCompletedEventHandler telephonyFMHuntingModificationMembersCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookAddCompletedEventHandler telephonyPhonebookAddCompleted;
        
        /// <remarks/>
        public event telephonyRestrictionModifyCompletedEventHandler telephonyRestrictionModifyCompleted;
        
        /// <remarks/>
        public event telephonyRatesListCompletedEventHandler telephonyRatesListCompleted;
        
        /// <remarks/>
        public event crontabDelCompletedEventHandler crontabDelCompleted;
        
        /// <remarks/>
        public event telephonyHuntingGenericScreenOptionsCompletedEventHandler telephonyHuntingGenericScreenOptionsCompleted;
        
        /// <remarks/>
        public event telephonyBillingAccountAddCompletedEventHandler telephonyBillingAccountAddCompleted;
        
        /// <remarks/>
        public event managedServicesIpAccessChangeCompletedEventHandler managedServicesIpAccessChangeCompleted;
        
        /// <remarks/>
        public event accountHistoryCompletedEventHandler accountHistoryCompleted;
        
        /// <remarks/>
        public event dedicatedIpLoadBalancingServerDelCompletedEventHandler dedicatedIpLoadBalancingServerDelCompleted;
        
        /// <remarks/>
        public event domainCheckCompletedEventHandler domainCheckCompleted;
        
        /// <remarks/>
        public event prepaidDomainTransferCompletedEventHandler prepaidDomainTransferCompleted;
        
        /// <remarks/>
        public event dedicatedEditServiceMonitoringItemCompletedEventHandler dedicatedEditServiceMonitoringItemCompleted;
        
        /// <remarks/>
        public event telephonySmsplusIsFreeKeywordCompletedEventHandler telephonySmsplusIsFreeKeywordCompleted;
        
        /// <remarks/>
        public event telephonyLineGetCodecsCompletedEventHandler telephonyLineGetCodecsCompleted;
        
        /// <remarks/>
        public event telephonySmsSenderValidateCompletedEventHandler telephonySmsSenderValidateCompleted;
        
        /// <remarks/>
        public event dedicatedIPForUDPServerListCompletedEventHandler dedicatedIPForUDPServerListCompleted;
        
        /// <remarks/>
        public event telephonyHuntingModificationSimultaneousCallsCompletedEventHandler telephonyHuntingModificationSimultaneousCallsCompleted;
        
        /// <remarks/>
        public event telephonyDirectoryInfoGetSameSiretCompletedEventHandler telephonyDirectoryInfoGetSameSiretCompleted;
        
        /// <remarks/>
        public event serviceGroupCreateCompletedEventHandler serviceGroupCreateCompleted;
        
        /// <remarks/>
        public event telephonyConferenceSetParamsCompletedEventHandler telephonyConferenceSetParamsCompleted;
        
        /// <remarks/>
        public event orderTelephonySmsCreditCompletedEventHandler orderTelephonySmsCreditCompleted;
        
        /// <remarks/>
        public event dedicatedBackupSetCompletedEventHandler dedicatedBackupSetCompleted;
        
        /// <remarks/>
        public event dedicatedVirtualMacIpDeleteCompletedEventHandler dedicatedVirtualMacIpDeleteCompleted;
        
        /// <remarks/>
        public event dedicatedFailoverRipeSplitCompletedEventHandler dedicatedFailoverRipeSplitCompleted;
        
        /// <remarks/>
        public event dedicatedReverseInfoCompletedEventHandler dedicatedReverseInfoCompleted;
        
        /// <remarks/>
        public event dedicatedCapabilitiesGetAllCompletedEventHandler dedicatedCapabilitiesGetAllCompleted;
        
        /// <remarks/>
        public event telephonySparePurchaseCompletedEventHandler telephonySparePurchaseCompleted;
        
        /// <remarks/>
        public event nicCompletedEventHandler nicCompleted;
        
        /// <remarks/>
        public event telephonyFaxCampaignListCompletedEventHandler telephonyFaxCampaignListCompleted;
        
        /// <remarks/>
        public event dedicatedBackupIncludeAddCompletedEventHandler dedicatedBackupIncludeAddCompleted;
        
        /// <remarks/>
        public event ticketGetCompletedEventHandler ticketGetCompleted;
        
        /// <remarks/>
        public event supportSendMessageCompletedEventHandler supportSendMessageCompleted;
        
        /// <remarks/>
        public event notepadSetCompletedEventHandler notepadSetCompleted;
        
        /// <remarks/>
        public event dedicatedFailoverRipeListCompletedEventHandler dedicatedFailoverRipeListCompleted;
        
        /// <remarks/>
        public event telephonyNicGetMgcpIpRestrictionCompletedEventHandler telephonyNicGetMgcpIpRestrictionCompleted;
        
        /// <remarks/>
        public event telephonySmsGetUserQuotaForUserCompletedEventHandler telephonySmsGetUserQuotaForUserCompleted;
        
        /// <remarks/>
        public event telephonyDirectoryInfoGetSiretCompletedEventHandler telephonyDirectoryInfoGetSiretCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringServiceAddCompletedEventHandler dedicatedMonitoringServiceAddCompleted;
        
        /// <remarks/>
        public event dedicatedHardRebootDoCompletedEventHandler dedicatedHardRebootDoCompleted;
        
        /// <remarks/>
        public event dedicatedReverseListCompletedEventHandler dedicatedReverseListCompleted;
        
        /// <remarks/>
        public event domainWhoisObfuscatorSetCompletedEventHandler domainWhoisObfuscatorSetCompleted;
        
        /// <remarks/>
        public event rpsMigrationTodoCompletedEventHandler rpsMigrationTodoCompleted;
        
        /// <remarks/>
        public event telephonyFunctionKeyModifyCompletedEventHandler telephonyFunctionKeyModifyCompleted;
        
        /// <remarks/>
        public event nicTldEligibilityCompletedEventHandler nicTldEligibilityCompleted;
        
        /// <remarks/>
        public event automatedMailGetStateCompletedEventHandler automatedMailGetStateCompleted;
        
        /// <remarks/>
        public event telephonyAbbreviatedNumberListCompletedEventHandler telephonyAbbreviatedNumberListCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlLogsCompletedEventHandler sqlpriveMysqlLogsCompleted;
        
        /// <remarks/>
        public event telephonyFaxModifyPasswordCompletedEventHandler telephonyFaxModifyPasswordCompleted;
        
        /// <remarks/>
        public event dedicatedBackupFtpAddCompletedEventHandler dedicatedBackupFtpAddCompleted;
        
        /// <remarks/>
        public event databaseDumpCompletedEventHandler databaseDumpCompleted;
        
        /// <remarks/>
        public event telephonySmsDeleteCompletedEventHandler telephonySmsDeleteCompleted;
        
        /// <remarks/>
        public event telephonyDirectoryModifyPublicationCompletedEventHandler telephonyDirectoryModifyPublicationCompleted;
        
        /// <remarks/>
        public event domainResellerSetCompletedEventHandler domainResellerSetCompleted;
        
        /// <remarks/>
        public event crontabListCompletedEventHandler crontabListCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupAddCompletedEventHandler telephonyPhonebookOnGroupAddCompleted;
        
        /// <remarks/>
        public event dedicatedVirtualMacIpUsedGetListCompletedEventHandler dedicatedVirtualMacIpUsedGetListCompleted;
        
        /// <remarks/>
        public event telephonyLineSwitchOfferPossibilityCompletedEventHandler telephonyLineSwitchOfferPossibilityCompleted;
        
        /// <remarks/>
        public event telephonySmsSenderListCompletedEventHandler telephonySmsSenderListCompleted;
        
        /// <remarks/>
        public event resellerDomainRestoreCompletedEventHandler resellerDomainRestoreCompleted;
        
        /// <remarks/>
        public event ticketAnswerCompletedEventHandler ticketAnswerCompleted;
        
        /// <remarks/>
        public event sqlpriveCronSetCompletedEventHandler sqlpriveCronSetCompleted;
        
        /// <remarks/>
        public event telephonySipToAliasOfferCompletedEventHandler telephonySipToAliasOfferCompleted;
        
        /// <remarks/>
        public event telephonyFunctionKeyListCompletedEventHandler telephonyFunctionKeyListCompleted;
        
        /// <remarks/>
        public event dedicatedNetbootInfoCompletedEventHandler dedicatedNetbootInfoCompleted;
        
        /// <remarks/>
        public event telephonySmsGetCallBackCompletedEventHandler telephonySmsGetCallBackCompleted;
        
        /// <remarks/>
        public event telephonySviModifyCompletedEventHandler telephonySviModifyCompleted;
        
        /// <remarks/>
        public event telephonySmsplusServiceDeleteCompletedEventHandler telephonySmsplusServiceDeleteCompleted;
        
        /// <remarks/>
        public event domainOperationRelaunchCompletedEventHandler domainOperationRelaunchCompleted;
        
        /// <remarks/>
        public event telephonyLineSwitchOfferCompletedEventHandler telephonyLineSwitchOfferCompleted;
        
        /// <remarks/>
        public event telephonyTrunkExternalDisplayedNumberCheckCompletedEventHandler telephonyTrunkExternalDisplayedNumberCheckCompleted;
        
        /// <remarks/>
        public event telephonyDelClosureEventsCompletedEventHandler telephonyDelClosureEventsCompleted;
        
        /// <remarks/>
        public event telephonyFreefaxToVoicefaxCheckListCompletedEventHandler telephonyFreefaxToVoicefaxCheckListCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailModifyPasswordCompletedEventHandler telephonyVoicemailModifyPasswordCompleted;
        
        /// <remarks/>
        public event telephonySpareCapabilitiesCompletedEventHandler telephonySpareCapabilitiesCompleted;
        
        /// <remarks/>
        public event dnsSoaModifyCompletedEventHandler dnsSoaModifyCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnSmsDelCompletedEventHandler telephonyPhonebookOnSmsDelCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookShareCompletedEventHandler telephonyPhonebookShareCompleted;
        
        /// <remarks/>
        public event telephonySmsSetUserQuotaCompletedEventHandler telephonySmsSetUserQuotaCompleted;
        
        /// <remarks/>
        public event cmsInstallCompletedEventHandler cmsInstallCompleted;
        
        /// <remarks/>
        public event dedicatedIpLoadBalancingAddCompletedEventHandler dedicatedIpLoadBalancingAddCompleted;
        
        /// <remarks/>
        public event supportGetAllVisibleCategoriesCompletedEventHandler supportGetAllVisibleCategoriesCompleted;
        
        /// <remarks/>
        public event telephonySmsHistoryCsvCompletedEventHandler telephonySmsHistoryCsvCompleted;
        
        /// <remarks/>
        public event telephonyAbbreviatedNumberOnGroupListCompletedEventHandler telephonyAbbreviatedNumberOnGroupListCompleted;
        
        /// <remarks/>
        public event dedicatedAvailableNotificationNicsGetCompletedEventHandler dedicatedAvailableNotificationNicsGetCompleted;
        
        /// <remarks/>
        public event telephonyLineLogsCompletedEventHandler telephonyLineLogsCompleted;
        
        /// <remarks/>
        public event multiFtpListCompletedEventHandler multiFtpListCompleted;
        
        /// <remarks/>
        public event telephonySpareReplaceCompletedEventHandler telephonySpareReplaceCompleted;
        
        /// <remarks/>
        public event multiFtpAddCompletedEventHandler multiFtpAddCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlDatabasePrivilegeListCompletedEventHandler sqlpriveMysqlDatabasePrivilegeListCompleted;
        
        /// <remarks/>
        public event emailAccessByNicCompletedEventHandler emailAccessByNicCompleted;
        
        /// <remarks/>
        public event telephonyClick2CallUserListCompletedEventHandler telephonyClick2CallUserListCompleted;
        
        /// <remarks/>
        public event zoneEntryDelCompletedEventHandler zoneEntryDelCompleted;
        
        /// <remarks/>
        public event prepaidSetThresholdCompletedEventHandler prepaidSetThresholdCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailMailboxListCompletedEventHandler telephonyVoicemailMailboxListCompleted;
        
        /// <remarks/>
        public event resellerDomainRenewCompletedEventHandler resellerDomainRenewCompleted;
        
        /// <remarks/>
        public event popDelCompletedEventHandler popDelCompleted;
        
        /// <remarks/>
        public event telephonyFaxCampaignDetailsCompletedEventHandler telephonyFaxCampaignDetailsCompleted;
        
        /// <remarks/>
        public event emailFilterRuleDelCompletedEventHandler emailFilterRuleDelCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupDelCompletedEventHandler telephonyPhonebookOnGroupDelCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupListCompletedEventHandler telephonyPhonebookOnGroupListCompleted;
        
        /// <remarks/>
        public event telephonySpecialNumberCustomListCompletedEventHandler telephonySpecialNumberCustomListCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringServiceDelCompletedEventHandler dedicatedMonitoringServiceDelCompleted;
        
        /// <remarks/>
        public event telephonyFMHuntingModificationSimultaneousCallsCompletedEventHandler telephonyFMHuntingModificationSimultaneousCallsCompleted;
        
        /// <remarks/>
        public event emailFilterPriorityCompletedEventHandler emailFilterPriorityCompleted;
        
        /// <remarks/>
        public event accountAlertThresholdSetCompletedEventHandler accountAlertThresholdSetCompleted;
        
        /// <remarks/>
        public event emailFilterDelCompletedEventHandler emailFilterDelCompleted;
        
        /// <remarks/>
        public event resellerDomainCreateCompletedEventHandler resellerDomainCreateCompleted;
        
        /// <remarks/>
        public event managedServicesSnapshotUpdateCompletedEventHandler managedServicesSnapshotUpdateCompleted;
        
        /// <remarks/>
        public event supportGetThreadTreeCompletedEventHandler supportGetThreadTreeCompleted;
        
        /// <remarks/>
        public event emailSetDomainCatchAllCompletedEventHandler emailSetDomainCatchAllCompleted;
        
        /// <remarks/>
        public event domainCapabilitiesCompletedEventHandler domainCapabilitiesCompleted;
        
        /// <remarks/>
        public event dedicatedIpLoadBalancingServerStateModifyCompletedEventHandler dedicatedIpLoadBalancingServerStateModifyCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailMailboxDownloadCompletedEventHandler telephonyVoicemailMailboxDownloadCompleted;
        
        /// <remarks/>
        public event dedicatedReverseModifyCompletedEventHandler dedicatedReverseModifyCompleted;
        
        /// <remarks/>
        public event telephonyNicGetIpRestrictionCompletedEventHandler telephonyNicGetIpRestrictionCompleted;
        
        /// <remarks/>
        public event telephonyGetClosureEventsAsArrayCompletedEventHandler telephonyGetClosureEventsAsArrayCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnSmsContactDelCompletedEventHandler telephonyPhonebookOnSmsContactDelCompleted;
        
        /// <remarks/>
        public event telephonyReversmentsRefundIsPendingCompletedEventHandler telephonyReversmentsRefundIsPendingCompleted;
        
        /// <remarks/>
        public event serviceModifyContactCompletedEventHandler serviceModifyContactCompleted;
        
        /// <remarks/>
        public event telephonyScreenListInfoModifyCompletedEventHandler telephonyScreenListInfoModifyCompleted;
        
        /// <remarks/>
        public event domainDnsListCompletedEventHandler domainDnsListCompleted;
        
        /// <remarks/>
        public event dedicatedFailoverListCompletedEventHandler dedicatedFailoverListCompleted;
        
        /// <remarks/>
        public event emailDomainMxListCompletedEventHandler emailDomainMxListCompleted;
        
        /// <remarks/>
        public event managedServicesHostMasterIpGetCompletedEventHandler managedServicesHostMasterIpGetCompleted;
        
        /// <remarks/>
        public event dedicatedSecondaryDNSInfoCompletedEventHandler dedicatedSecondaryDNSInfoCompleted;
        
        /// <remarks/>
        public event telephonySmsplusServiceReversableTicketsListCompletedEventHandler telephonySmsplusServiceReversableTicketsListCompleted;
        
        /// <remarks/>
        public event dedicatedRipeUpdateInetnumCompletedEventHandler dedicatedRipeUpdateInetnumCompleted;
        
        /// <remarks/>
        public event ortDomainListCompletedEventHandler ortDomainListCompleted;
        
        /// <remarks/>
        public event telephonyHuntingGenericScreenStatusModifyCompletedEventHandler telephonyHuntingGenericScreenStatusModifyCompleted;
        
        /// <remarks/>
        public event telephonySmsBlacklistedSendersListCompletedEventHandler telephonySmsBlacklistedSendersListCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookContactAddCompletedEventHandler telephonyPhonebookContactAddCompleted;
        
        /// <remarks/>
        public event domainOperationInfoCompletedEventHandler domainOperationInfoCompleted;
        
        /// <remarks/>
        public event dedicatedGetAvailableNetworkFromCountryCompletedEventHandler dedicatedGetAvailableNetworkFromCountryCompleted;
        
        /// <remarks/>
        public event telephonyPortabilityOrderSpecialNumberCompletedEventHandler telephonyPortabilityOrderSpecialNumberCompleted;
        
        /// <remarks/>
        public event billingGetReferencesToExpiredCompletedEventHandler billingGetReferencesToExpiredCompleted;
        
        /// <remarks/>
        public event dedicatedFailoverAddCompletedEventHandler dedicatedFailoverAddCompleted;
        
        /// <remarks/>
        public event telephonySmsUserSetCallBackCompletedEventHandler telephonySmsUserSetCallBackCompleted;
        
        /// <remarks/>
        public event prepaidGetSummaryCompletedEventHandler prepaidGetSummaryCompleted;
        
        /// <remarks/>
        public event domainDnsUpdateCompletedEventHandler domainDnsUpdateCompleted;
        
        /// <remarks/>
        public event emailFilterRuleAddCompletedEventHandler emailFilterRuleAddCompleted;
        
        /// <remarks/>
        public event ripeUpdateInetnumCompletedEventHandler ripeUpdateInetnumCompleted;
        
        /// <remarks/>
        public event domainResellerDelCompletedEventHandler domainResellerDelCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupModifyCompletedEventHandler telephonyPhonebookOnGroupModifyCompleted;
        
        /// <remarks/>
        public event telephonyLineSwitchOldOfferPossibilityCompletedEventHandler telephonyLineSwitchOldOfferPossibilityCompleted;
        
        /// <remarks/>
        public event resellerDomainCreateITCompletedEventHandler resellerDomainCreateITCompleted;
        
        /// <remarks/>
        public event notepadGetCompletedEventHandler notepadGetCompleted;
        
        /// <remarks/>
        public event telephonySmsplusServiceListCompletedEventHandler telephonySmsplusServiceListCompleted;
        
        /// <remarks/>
        public event telephonyHuntingModificationAnonymousCallRejectionCompletedEventHandler telephonyHuntingModificationAnonymousCallRejectionCompleted;
        
        /// <remarks/>
        public event dedicatedFilterIrcServerRuleListCompletedEventHandler dedicatedFilterIrcServerRuleListCompleted;
        
        /// <remarks/>
        public event telephonyNumberGetBillingAccountCompletedEventHandler telephonyNumberGetBillingAccountCompleted;
        
        /// <remarks/>
        public event managedServicesPartitionDeleteCompletedEventHandler managedServicesPartitionDeleteCompleted;
        
        /// <remarks/>
        public event telephonyTonesOptionsListCompletedEventHandler telephonyTonesOptionsListCompleted;
        
        /// <remarks/>
        public event telephonySpareListCompletedEventHandler telephonySpareListCompleted;
        
        /// <remarks/>
        public event supportReportAnswerProblemCompletedEventHandler supportReportAnswerProblemCompleted;
        
        /// <remarks/>
        public event multiDomainListCompletedEventHandler multiDomainListCompleted;
        
        /// <remarks/>
        public event ticketCloseCompletedEventHandler ticketCloseCompleted;
        
        /// <remarks/>
        public event dedicatedRipeCreateOrganisationCompletedEventHandler dedicatedRipeCreateOrganisationCompleted;
        
        /// <remarks/>
        public event telephonyListSummationCallsFromNumberCompletedEventHandler telephonyListSummationCallsFromNumberCompleted;
        
        /// <remarks/>
        public event telephonyConferenceGetParamsCompletedEventHandler telephonyConferenceGetParamsCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookContactModifyCompletedEventHandler telephonyPhonebookContactModifyCompleted;
        
        /// <remarks/>
        public event domainDnsGetOvhDefaultCompletedEventHandler domainDnsGetOvhDefaultCompleted;
        
        /// <remarks/>
        public event telephonyLineListCompletedEventHandler telephonyLineListCompleted;
        
        /// <remarks/>
        public event databaseCreateCompletedEventHandler databaseCreateCompleted;
        
        /// <remarks/>
        public event billingGetAccessByNicCompletedEventHandler billingGetAccessByNicCompleted;
        
        /// <remarks/>
        public event dedicatedBackupExcludeAddCompletedEventHandler dedicatedBackupExcludeAddCompleted;
        
        /// <remarks/>
        public event serviceModifyOwnerCompletedEventHandler serviceModifyOwnerCompleted;
        
        /// <remarks/>
        public event telephonyLineOptionsModifyCompletedEventHandler telephonyLineOptionsModifyCompleted;
        
        /// <remarks/>
        public event telephonyHuntingGenericScreenSetCompletedEventHandler telephonyHuntingGenericScreenSetCompleted;
        
        /// <remarks/>
        public event sqlpriveCronDelCompletedEventHandler sqlpriveCronDelCompleted;
        
        /// <remarks/>
        public event telephonyFaxCampaignStartStopCompletedEventHandler telephonyFaxCampaignStartStopCompleted;
        
        /// <remarks/>
        public event dedicatedFilterIrcServerRuleDelCompletedEventHandler dedicatedFilterIrcServerRuleDelCompleted;
        
        /// <remarks/>
        public event hostingGetCapabilitiesCompletedEventHandler hostingGetCapabilitiesCompleted;
        
        /// <remarks/>
        public event domainWhoisObfuscatorUnsetCompletedEventHandler domainWhoisObfuscatorUnsetCompleted;
        
        /// <remarks/>
        public event domainHostDelCompletedEventHandler domainHostDelCompleted;
        
        /// <remarks/>
        public event dedicatedFailoverRipeModifyCompletedEventHandler dedicatedFailoverRipeModifyCompleted;
        
        /// <remarks/>
        public event responderEmailDelCompletedEventHandler responderEmailDelCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringListCompletedEventHandler dedicatedMonitoringListCompleted;
        
        /// <remarks/>
        public event telephonyDirectoryModifyAddressCompletedEventHandler telephonyDirectoryModifyAddressCompleted;
        
        /// <remarks/>
        public event managedServicesPartitionStatusCheckCompletedEventHandler managedServicesPartitionStatusCheckCompleted;
        
        /// <remarks/>
        public event cmsAvailableListCompletedEventHandler cmsAvailableListCompleted;
        
        /// <remarks/>
        public event telephonyNicSetMgcpIpRestrictionCompletedEventHandler telephonyNicSetMgcpIpRestrictionCompleted;
        
        /// <remarks/>
        public event telephonySecurityDepositCreditCompletedEventHandler telephonySecurityDepositCreditCompleted;
        
        /// <remarks/>
        public event nicModifyLanguageCompletedEventHandler nicModifyLanguageCompleted;
        
        /// <remarks/>
        public event telephonyLineOrderCompletedEventHandler telephonyLineOrderCompleted;
        
        /// <remarks/>
        public event telephonyConferenceActionCompletedEventHandler telephonyConferenceActionCompleted;
        
        /// <remarks/>
        public event dedicatedBackupExcludeDelCompletedEventHandler dedicatedBackupExcludeDelCompleted;
        
        /// <remarks/>
        public event automatedMailUnlockCompletedEventHandler automatedMailUnlockCompleted;
        
        /// <remarks/>
        public event ripeQueryCompletedEventHandler ripeQueryCompleted;
        
        /// <remarks/>
        public event loginCompletedEventHandler loginCompleted;
        
        /// <remarks/>
        public event telephonyFunctionKeyDelCompletedEventHandler telephonyFunctionKeyDelCompleted;
        
        /// <remarks/>
        public event popListByMasterNicCompletedEventHandler popListByMasterNicCompleted;
        
        /// <remarks/>
        public event serviceModifyOwnerInfosCompletedEventHandler serviceModifyOwnerInfosCompleted;
        
        /// <remarks/>
        public event dedicatedHardRebootStatusCompletedEventHandler dedicatedHardRebootStatusCompleted;
        
        /// <remarks/>
        public event domainInfoCompletedEventHandler domainInfoCompleted;
        
        /// <remarks/>
        public event dedicatedGetServiceMonitoringItemCompletedEventHandler dedicatedGetServiceMonitoringItemCompleted;
        
        /// <remarks/>
        public event telephonyNicGetSipDomainCompletedEventHandler telephonyNicGetSipDomainCompleted;
        
        /// <remarks/>
        public event telephonyGetClosureEventsAsICSCompletedEventHandler telephonyGetClosureEventsAsICSCompleted;
        
        /// <remarks/>
        public event telephonySmsUserCreditLeftCompletedEventHandler telephonySmsUserCreditLeftCompleted;
        
        /// <remarks/>
        public event telephonyPortabilityOrderCompletedEventHandler telephonyPortabilityOrderCompleted;
        
        /// <remarks/>
        public event passwordSoapiCompletedEventHandler passwordSoapiCompleted;
        
        /// <remarks/>
        public event nicCreateCompletedEventHandler nicCreateCompleted;
        
        /// <remarks/>
        public event cmsRemoveCompletedEventHandler cmsRemoveCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailMailboxDeleteCompletedEventHandler telephonyVoicemailMailboxDeleteCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlDatabaseImportFromHostCompletedEventHandler sqlpriveMysqlDatabaseImportFromHostCompleted;
        
        /// <remarks/>
        public event billingInvoiceInfoCompletedEventHandler billingInvoiceInfoCompleted;
        
        /// <remarks/>
        public event telephonyBillingAccountDelCompletedEventHandler telephonyBillingAccountDelCompleted;
        
        /// <remarks/>
        public event versionCompletedEventHandler versionCompleted;
        
        /// <remarks/>
        public event orderAccountCreditCompletedEventHandler orderAccountCreditCompleted;
        
        /// <remarks/>
        public event telephonyNumberCleanCompletedEventHandler telephonyNumberCleanCompleted;
        
        /// <remarks/>
        public event dedicatedReverseAddCompletedEventHandler dedicatedReverseAddCompleted;
        
        /// <remarks/>
        public event dedicatedBackupGetFreePlanningCompletedEventHandler dedicatedBackupGetFreePlanningCompleted;
        
        /// <remarks/>
        public event dedicatedInstallAllowedDistributionGetCompletedEventHandler dedicatedInstallAllowedDistributionGetCompleted;
        
        /// <remarks/>
        public event subDomainModifyCompletedEventHandler subDomainModifyCompleted;
        
        /// <remarks/>
        public event telephonyPlugAndPhoneOperationCompletedEventHandler telephonyPlugAndPhoneOperationCompleted;
        
        /// <remarks/>
        public event nicInfoCompletedEventHandler nicInfoCompleted;
        
        /// <remarks/>
        public event anonymousFtpInfoCompletedEventHandler anonymousFtpInfoCompleted;
        
        /// <remarks/>
        public event dedicatedCapabilitiesGetCompletedEventHandler dedicatedCapabilitiesGetCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnSmsContactModifyCompletedEventHandler telephonyPhonebookOnSmsContactModifyCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnSmsModifyCompletedEventHandler telephonyPhonebookOnSmsModifyCompleted;
        
        /// <remarks/>
        public event cmsListCompletedEventHandler cmsListCompleted;
        
        /// <remarks/>
        public event telephonySmsSetQuotaNotificationCompletedEventHandler telephonySmsSetQuotaNotificationCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringSMSDelCompletedEventHandler dedicatedMonitoringSMSDelCompleted;
        
        /// <remarks/>
        public event telephonySmsUserListCompletedEventHandler telephonySmsUserListCompleted;
        
        /// <remarks/>
        public event ripeDeleteOrganisationCompletedEventHandler ripeDeleteOrganisationCompleted;
        
        /// <remarks/>
        public event logsAccessListCompletedEventHandler logsAccessListCompleted;
        
        /// <remarks/>
        public event telephonyHuntingInfoCompletedEventHandler telephonyHuntingInfoCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringAddCompletedEventHandler dedicatedMonitoringAddCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookContactListCompletedEventHandler telephonyPhonebookContactListCompleted;
        
        /// <remarks/>
        public event resellerDomainTransferASIACompletedEventHandler resellerDomainTransferASIACompleted;
        
        /// <remarks/>
        public event telephonySmsUserPasswordCompletedEventHandler telephonySmsUserPasswordCompleted;
        
        /// <remarks/>
        public event domainHostListCompletedEventHandler domainHostListCompleted;
        
        /// <remarks/>
        public event hostingChangeMainDomainCompletedEventHandler hostingChangeMainDomainCompleted;
        
        /// <remarks/>
        public event telephonyLineGetOfferPricesCompletedEventHandler telephonyLineGetOfferPricesCompleted;
        
        /// <remarks/>
        public event telephonySmsGetQuotaNotificationCompletedEventHandler telephonySmsGetQuotaNotificationCompleted;
        
        /// <remarks/>
        public event telephonyHuntingModificationModeCompletedEventHandler telephonyHuntingModificationModeCompleted;
        
        /// <remarks/>
        public event telephonyScreenListBlackWhiteChoiceCompletedEventHandler telephonyScreenListBlackWhiteChoiceCompleted;
        
        /// <remarks/>
        public event telephonySmsDeleteCsvAttachmentCompletedEventHandler telephonySmsDeleteCsvAttachmentCompleted;
        
        /// <remarks/>
        public event telephonyNumberZoneAndPrefixListCompletedEventHandler telephonyNumberZoneAndPrefixListCompleted;
        
        /// <remarks/>
        public event serviceGroupDeleteCompletedEventHandler serviceGroupDeleteCompleted;
        
        /// <remarks/>
        public event dedicatedOperationListCompletedEventHandler dedicatedOperationListCompleted;
        
        /// <remarks/>
        public event telephonyLineSetSipDomainCompletedEventHandler telephonyLineSetSipDomainCompleted;
        
        /// <remarks/>
        public event telephonyTrunkExternalDisplayedNumberDelCompletedEventHandler telephonyTrunkExternalDisplayedNumberDelCompleted;
        
        /// <remarks/>
        public event mailingListModeratorAddCompletedEventHandler mailingListModeratorAddCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupContactListCompletedEventHandler telephonyPhonebookOnGroupContactListCompleted;
        
        /// <remarks/>
        public event telephonySmsplusServiceReversableTicketsSummaryCompletedEventHandler telephonySmsplusServiceReversableTicketsSummaryCompleted;
        
        /// <remarks/>
        public event anonymousFtpActivateCompletedEventHandler anonymousFtpActivateCompleted;
        
        /// <remarks/>
        public event telephonyDeleteLineCompletedEventHandler telephonyDeleteLineCompleted;
        
        /// <remarks/>
        public event nicModifyInfosITCompletedEventHandler nicModifyInfosITCompleted;
        
        /// <remarks/>
        public event telephonySetTimeZoneNumberCompletedEventHandler telephonySetTimeZoneNumberCompleted;
        
        /// <remarks/>
        public event ortDomainAddCompletedEventHandler ortDomainAddCompleted;
        
        /// <remarks/>
        public event nicPublicInfoCompletedEventHandler nicPublicInfoCompleted;
        
        /// <remarks/>
        public event sqlpriveAlertSetCompletedEventHandler sqlpriveAlertSetCompleted;
        
        /// <remarks/>
        public event telephonyNicSetIpRestrictionCompletedEventHandler telephonyNicSetIpRestrictionCompleted;
        
        /// <remarks/>
        public event dedicatedBackupIncludeDelCompletedEventHandler dedicatedBackupIncludeDelCompleted;
        
        /// <remarks/>
        public event dedicatedBandwidthSwitchingCompletedEventHandler dedicatedBandwidthSwitchingCompleted;
        
        /// <remarks/>
        public event dedicatedIpLoadBalancingDelCompletedEventHandler dedicatedIpLoadBalancingDelCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlOvhMyAdminCompletedEventHandler sqlpriveMysqlOvhMyAdminCompleted;
        
        /// <remarks/>
        public event ftpInfoCompletedEventHandler ftpInfoCompleted;
        
        /// <remarks/>
        public event telephonyPortabilityStatusCompletedEventHandler telephonyPortabilityStatusCompleted;
        
        /// <remarks/>
        public event hostingListCompletedEventHandler hostingListCompleted;
        
        /// <remarks/>
        public event orderEmailMxPlanCompletedEventHandler orderEmailMxPlanCompleted;
        
        /// <remarks/>
        public event dedicatedInstallationTemplateUseCompletedEventHandler dedicatedInstallationTemplateUseCompleted;
        
        /// <remarks/>
        public event mailingListSubscriberListCompletedEventHandler mailingListSubscriberListCompleted;
        
        /// <remarks/>
        public event mailingListSubscriberDelCompletedEventHandler mailingListSubscriberDelCompleted;
        
        /// <remarks/>
        public event domainLockStatusCompletedEventHandler domainLockStatusCompleted;
        
        /// <remarks/>
        public event prepaidDomainRenewCompletedEventHandler prepaidDomainRenewCompleted;
        
        /// <remarks/>
        public event orderEmailMxLargeCompletedEventHandler orderEmailMxLargeCompleted;
        
        /// <remarks/>
        public event emailFilterActiveCompletedEventHandler emailFilterActiveCompleted;
        
        /// <remarks/>
        public event telephonySecurityDepositInfoCompletedEventHandler telephonySecurityDepositInfoCompleted;
        
        /// <remarks/>
        public event databaseListCompletedEventHandler databaseListCompleted;
        
        /// <remarks/>
        public event dedicatedIpLoadBalancingServerAddCompletedEventHandler dedicatedIpLoadBalancingServerAddCompleted;
        
        /// <remarks/>
        public event resellerDomainCreateCATCompletedEventHandler resellerDomainCreateCATCompleted;
        
        /// <remarks/>
        public event telephonySmsListCsvAttachmentCompletedEventHandler telephonySmsListCsvAttachmentCompleted;
        
        /// <remarks/>
        public event ftpChangePasswordCompletedEventHandler ftpChangePasswordCompleted;
        
        /// <remarks/>
        public event orderDedicatedFailoverCompletedEventHandler orderDedicatedFailoverCompleted;
        
        /// <remarks/>
        public event rpsGetIoStatsCompletedEventHandler rpsGetIoStatsCompleted;
        
        /// <remarks/>
        public event dedicatedRipeUpdateOrganisationCompletedEventHandler dedicatedRipeUpdateOrganisationCompleted;
        
        /// <remarks/>
        public event cmsRenewAdminPasswordCompletedEventHandler cmsRenewAdminPasswordCompleted;
        
        /// <remarks/>
        public event dedicatedNetbootModifyByIdCompletedEventHandler dedicatedNetbootModifyByIdCompleted;
        
        /// <remarks/>
        public event telephonySmsCancelSendingCompletedEventHandler telephonySmsCancelSendingCompleted;
        
        /// <remarks/>
        public event telephonyScreenListInfoCompletedEventHandler telephonyScreenListInfoCompleted;
        
        /// <remarks/>
        public event telephonyLineLogsOnGroupCompletedEventHandler telephonyLineLogsOnGroupCompleted;
        
        /// <remarks/>
        public event telephonyLineGetMgcpIpRestrictionCompletedEventHandler telephonyLineGetMgcpIpRestrictionCompleted;
        
        /// <remarks/>
        public event databaseDeleteCompletedEventHandler databaseDeleteCompleted;
        
        /// <remarks/>
        public event resellerDomainCreateASIACompletedEventHandler resellerDomainCreateASIACompleted;
        
        /// <remarks/>
        public event telephonyLineDetailsCompletedEventHandler telephonyLineDetailsCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookContactDelCompletedEventHandler telephonyPhonebookContactDelCompleted;
        
        /// <remarks/>
        public event ticketCreateCompletedEventHandler ticketCreateCompleted;
        
        /// <remarks/>
        public event notepadAddCompletedEventHandler notepadAddCompleted;
        
        /// <remarks/>
        public event subDomainAddCompletedEventHandler subDomainAddCompleted;
        
        /// <remarks/>
        public event dedicatedBackupGetDateCompletedEventHandler dedicatedBackupGetDateCompleted;
        
        /// <remarks/>
        public event dedicatedSecondaryDNSDelCompletedEventHandler dedicatedSecondaryDNSDelCompleted;
        
        /// <remarks/>
        public event domainLockCompletedEventHandler domainLockCompleted;
        
        /// <remarks/>
        public event telephonyRatesListCsvCompletedEventHandler telephonyRatesListCsvCompleted;
        
        /// <remarks/>
        public event emailFilterListCompletedEventHandler emailFilterListCompleted;
        
        /// <remarks/>
        public event zoneEntryAddCompletedEventHandler zoneEntryAddCompleted;
        
        /// <remarks/>
        public event telephonyConferenceGetInfosCompletedEventHandler telephonyConferenceGetInfosCompleted;
        
        /// <remarks/>
        public event dedicatedSecondaryDNSGetAllCompletedEventHandler dedicatedSecondaryDNSGetAllCompleted;
        
        /// <remarks/>
        public event infrastructureIpListGetCompletedEventHandler infrastructureIpListGetCompleted;
        
        /// <remarks/>
        public event mailingListInfoCompletedEventHandler mailingListInfoCompleted;
        
        /// <remarks/>
        public event serviceListCompletedEventHandler serviceListCompleted;
        
        /// <remarks/>
        public event serviceGroupSetCommentCompletedEventHandler serviceGroupSetCommentCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnSmsContactListCompletedEventHandler telephonyPhonebookOnSmsContactListCompleted;
        
        /// <remarks/>
        public event nicCreateITCompletedEventHandler nicCreateITCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnSmsContactAddCompletedEventHandler telephonyPhonebookOnSmsContactAddCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringNotificationDelCompletedEventHandler dedicatedMonitoringNotificationDelCompleted;
        
        /// <remarks/>
        public event domainOperationCancelCompletedEventHandler domainOperationCancelCompleted;
        
        /// <remarks/>
        public event telephonyFMHuntingModificationAnonymousCallRejectionCompletedEventHandler telephonyFMHuntingModificationAnonymousCallRejectionCompleted;
        
        /// <remarks/>
        public event dedicatedBandwidthManagementGetCompletedEventHandler dedicatedBandwidthManagementGetCompleted;
        
        /// <remarks/>
        public event telephonyDdiModifyCompletedEventHandler telephonyDdiModifyCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringStatusUpdateCompletedEventHandler dedicatedMonitoringStatusUpdateCompleted;
        
        /// <remarks/>
        public event dedicatedIPForUDPMoveGetStatusCompletedEventHandler dedicatedIPForUDPMoveGetStatusCompleted;
        
        /// <remarks/>
        public event telephonyRedirectInfoCompletedEventHandler telephonyRedirectInfoCompleted;
        
        /// <remarks/>
        public event anonymousFtpChangePasswordCompletedEventHandler anonymousFtpChangePasswordCompleted;
        
        /// <remarks/>
        public event telephonySmsSendCompletedEventHandler telephonySmsSendCompleted;
        
        /// <remarks/>
        public event automatedMailLockCompletedEventHandler automatedMailLockCompleted;
        
        /// <remarks/>
        public event dedicatedRipeDeleteOrganisationCompletedEventHandler dedicatedRipeDeleteOrganisationCompleted;
        
        /// <remarks/>
        public event dedicatedFailoverRipeGetIpCompletedEventHandler dedicatedFailoverRipeGetIpCompleted;
        
        /// <remarks/>
        public event responderEmailModifyCompletedEventHandler responderEmailModifyCompleted;
        
        /// <remarks/>
        public event dedicatedInstallBasicCompletedEventHandler dedicatedInstallBasicCompleted;
        
        /// <remarks/>
        public event emailGetDomainMxFilteringCompletedEventHandler emailGetDomainMxFilteringCompleted;
        
        /// <remarks/>
        public event managedServicesPartitionCreateCompletedEventHandler managedServicesPartitionCreateCompleted;
        
        /// <remarks/>
        public event telephonyLineGetSipDomainCompletedEventHandler telephonyLineGetSipDomainCompleted;
        
        /// <remarks/>
        public event nicModifyEmailCompletedEventHandler nicModifyEmailCompleted;
        
        /// <remarks/>
        public event telephonyToneDeleteCompletedEventHandler telephonyToneDeleteCompleted;
        
        /// <remarks/>
        public event telephonyLineSetMgcpIpRestrictionCompletedEventHandler telephonyLineSetMgcpIpRestrictionCompleted;
        
        /// <remarks/>
        public event dedicatedInstallResetCompletedEventHandler dedicatedInstallResetCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringServiceAddNotificationCompletedEventHandler dedicatedMonitoringServiceAddNotificationCompleted;
        
        /// <remarks/>
        public event orderDedicatedFailoverRipeCompletedEventHandler orderDedicatedFailoverRipeCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupContactModifyCompletedEventHandler telephonyPhonebookOnGroupContactModifyCompleted;
        
        /// <remarks/>
        public event serviceGroupRemoveServiceCompletedEventHandler serviceGroupRemoveServiceCompleted;
        
        /// <remarks/>
        public event telephonyScreenListBlackWhiteChoiceModifyCompletedEventHandler telephonyScreenListBlackWhiteChoiceModifyCompleted;
        
        /// <remarks/>
        public event telephonySmsplusServiceDetailsCompletedEventHandler telephonySmsplusServiceDetailsCompleted;
        
        /// <remarks/>
        public event dedicatedFilterIrcClientRuleDelCompletedEventHandler dedicatedFilterIrcClientRuleDelCompleted;
        
        /// <remarks/>
        public event domainHostAddCompletedEventHandler domainHostAddCompleted;
        
        /// <remarks/>
        public event popModifyDescriptionCompletedEventHandler popModifyDescriptionCompleted;
        
        /// <remarks/>
        public event telephonyAbbreviatedNumberOnGroupDelCompletedEventHandler telephonyAbbreviatedNumberOnGroupDelCompleted;
        
        /// <remarks/>
        public event crontabAddCompletedEventHandler crontabAddCompleted;
        
        /// <remarks/>
        public event telephonySmsSenderDescriptionCompletedEventHandler telephonySmsSenderDescriptionCompleted;
        
        /// <remarks/>
        public event mailingListModifyCompletedEventHandler mailingListModifyCompleted;
        
        /// <remarks/>
        public event managedServicesPartitionGetCompletedEventHandler managedServicesPartitionGetCompleted;
        
        /// <remarks/>
        public event telephonyAbbreviatedNumberListPaginatedCompletedEventHandler telephonyAbbreviatedNumberListPaginatedCompleted;
        
        /// <remarks/>
        public event telephonySetDefaultPrivateHolidaysEventsCompletedEventHandler telephonySetDefaultPrivateHolidaysEventsCompleted;
        
        /// <remarks/>
        public event emailDelMasterNicCompletedEventHandler emailDelMasterNicCompleted;
        
        /// <remarks/>
        public event redirectedEmailModifyCompletedEventHandler redirectedEmailModifyCompleted;
        
        /// <remarks/>
        public event telephonySpareServiceListCompletedEventHandler telephonySpareServiceListCompleted;
        
        /// <remarks/>
        public event popInfoCompletedEventHandler popInfoCompleted;
        
        /// <remarks/>
        public event zoneExportCompletedEventHandler zoneExportCompleted;
        
        /// <remarks/>
        public event dedicatedMrtgInfoCompletedEventHandler dedicatedMrtgInfoCompleted;
        
        /// <remarks/>
        public event dedicatedBackupReinstallDataCompletedEventHandler dedicatedBackupReinstallDataCompleted;
        
        /// <remarks/>
        public event serviceFreedomListCompletedEventHandler serviceFreedomListCompleted;
        
        /// <remarks/>
        public event supportGetFullMessageCompletedEventHandler supportGetFullMessageCompleted;
        
        /// <remarks/>
        public event telephonySmsUserListCsvAttachmentCompletedEventHandler telephonySmsUserListCsvAttachmentCompleted;
        
        /// <remarks/>
        public event emailGetDomainCatchAllCompletedEventHandler emailGetDomainCatchAllCompleted;
        
        /// <remarks/>
        public event telephonyFaxCallListCompletedEventHandler telephonyFaxCallListCompleted;
        
        /// <remarks/>
        public event telephonySmsUserSendCompletedEventHandler telephonySmsUserSendCompleted;
        
        /// <remarks/>
        public event mailingListAddCompletedEventHandler mailingListAddCompleted;
        
        /// <remarks/>
        public event dedicatedBackupFtpInfoCompletedEventHandler dedicatedBackupFtpInfoCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookOnGroupGroupListCompletedEventHandler telephonyPhonebookOnGroupGroupListCompleted;
        
        /// <remarks/>
        public event telephonyClick2CallUserPasswordCompletedEventHandler telephonyClick2CallUserPasswordCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringModifyCompletedEventHandler dedicatedMonitoringModifyCompleted;
        
        /// <remarks/>
        public event emailSetMasterNicCompletedEventHandler emailSetMasterNicCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlDatabaseListCompletedEventHandler sqlpriveMysqlDatabaseListCompleted;
        
        /// <remarks/>
        public event automatedMailReturnSetCompletedEventHandler automatedMailReturnSetCompleted;
        
        /// <remarks/>
        public event databaseRecreateCompletedEventHandler databaseRecreateCompleted;
        
        /// <remarks/>
        public event popModifyPasswordCompletedEventHandler popModifyPasswordCompleted;
        
        /// <remarks/>
        public event responderEmailAddCompletedEventHandler responderEmailAddCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlProcessListCompletedEventHandler sqlpriveMysqlProcessListCompleted;
        
        /// <remarks/>
        public event telephonySmsGetUserQuotaCompletedEventHandler telephonySmsGetUserQuotaCompleted;
        
        /// <remarks/>
        public event dedicatedGetRandomAvailableIpFromCountryCompletedEventHandler dedicatedGetRandomAvailableIpFromCountryCompleted;
        
        /// <remarks/>
        public event telephonySmsSenderDeleteCompletedEventHandler telephonySmsSenderDeleteCompleted;
        
        /// <remarks/>
        public event telephonyToneStatusCompletedEventHandler telephonyToneStatusCompleted;
        
        /// <remarks/>
        public event telephonyDdiInfoCompletedEventHandler telephonyDdiInfoCompleted;
        
        /// <remarks/>
        public event dedicatedInstallBasicProgressCompletedEventHandler dedicatedInstallBasicProgressCompleted;
        
        /// <remarks/>
        public event dedicatedAddServiceMonitoringAlertEmailCompletedEventHandler dedicatedAddServiceMonitoringAlertEmailCompleted;
        
        /// <remarks/>
        public event telephonyHuntingGroupListCompletedEventHandler telephonyHuntingGroupListCompleted;
        
        /// <remarks/>
        public event dedicatedFailoverUpdateCompletedEventHandler dedicatedFailoverUpdateCompleted;
        
        /// <remarks/>
        public event telephonyTrunkExternalDisplayedNumberListCompletedEventHandler telephonyTrunkExternalDisplayedNumberListCompleted;
        
        /// <remarks/>
        public event telephonyDirectoryListWayTypeCompletedEventHandler telephonyDirectoryListWayTypeCompleted;
        
        /// <remarks/>
        public event telephonySmsUserHistoryCsvCompletedEventHandler telephonySmsUserHistoryCsvCompleted;
        
        /// <remarks/>
        public event telephonyCallListCompletedEventHandler telephonyCallListCompleted;
        
        /// <remarks/>
        public event managedServicesPartitionUpdateCompletedEventHandler managedServicesPartitionUpdateCompleted;
        
        /// <remarks/>
        public event telephonyGetDefaultPrivateHolidaysEventsCompletedEventHandler telephonyGetDefaultPrivateHolidaysEventsCompleted;
        
        /// <remarks/>
        public event telephonySmsplusShortCodesListCompletedEventHandler telephonySmsplusShortCodesListCompleted;
        
        /// <remarks/>
        public event dedicatedFilterIrcServerRuleAddCompletedEventHandler dedicatedFilterIrcServerRuleAddCompleted;
        
        /// <remarks/>
        public event dedicatedVirtualMacIpAddCompletedEventHandler dedicatedVirtualMacIpAddCompleted;
        
        /// <remarks/>
        public event telephonyAliasToSipPossibilitiesCompletedEventHandler telephonyAliasToSipPossibilitiesCompleted;
        
        /// <remarks/>
        public event telephonyAbbreviatedNumberOnGroupAddCompletedEventHandler telephonyAbbreviatedNumberOnGroupAddCompleted;
        
        /// <remarks/>
        public event telephonyHuntingModificationQueueCompletedEventHandler telephonyHuntingModificationQueueCompleted;
        
        /// <remarks/>
        public event telephonyDirectoryInfoCompletedEventHandler telephonyDirectoryInfoCompleted;
        
        /// <remarks/>
        public event telephonyBillDetailsCompletedEventHandler telephonyBillDetailsCompleted;
        
        /// <remarks/>
        public event dedicatedRipeGetRipeIdsCompletedEventHandler dedicatedRipeGetRipeIdsCompleted;
        
        /// <remarks/>
        public event telephonyLineLogsNotificationOptionsModifyCompletedEventHandler telephonyLineLogsNotificationOptionsModifyCompleted;
        
        /// <remarks/>
        public event dnsInstallCustomCompletedEventHandler dnsInstallCustomCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlActivateOvhManagementCompletedEventHandler sqlpriveMysqlActivateOvhManagementCompleted;
        
        /// <remarks/>
        public event telephonyClick2CallDoBySessionCompletedEventHandler telephonyClick2CallDoBySessionCompleted;
        
        /// <remarks/>
        public event telephonyAbbreviatedNumberAddCompletedEventHandler telephonyAbbreviatedNumberAddCompleted;
        
        /// <remarks/>
        public event prepaidGetThresholdCompletedEventHandler prepaidGetThresholdCompleted;
        
        /// <remarks/>
        public event domainWhoisObfuscatorUnsetAllCompletedEventHandler domainWhoisObfuscatorUnsetAllCompleted;
        
        /// <remarks/>
        public event multiFtpDelCompletedEventHandler multiFtpDelCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlGetPossibleDumpCompletedEventHandler sqlpriveMysqlGetPossibleDumpCompleted;
        
        /// <remarks/>
        public event telephonyNumberOrderCompletedEventHandler telephonyNumberOrderCompleted;
        
        /// <remarks/>
        public event telephonyLineSetIpRestrictionCompletedEventHandler telephonyLineSetIpRestrictionCompleted;
        
        /// <remarks/>
        public event prepaidGetHistoryCompletedEventHandler prepaidGetHistoryCompleted;
        
        /// <remarks/>
        public event telephonyLineSetCodecsCompletedEventHandler telephonyLineSetCodecsCompleted;
        
        /// <remarks/>
        public event telephonyNumberCityForZoneListCompletedEventHandler telephonyNumberCityForZoneListCompleted;
        
        /// <remarks/>
        public event redirectedEmailDelCompletedEventHandler redirectedEmailDelCompleted;
        
        /// <remarks/>
        public event dedicatedInfoCompletedEventHandler dedicatedInfoCompleted;
        
        /// <remarks/>
        public event dedicatedBackupUpdateDateCompletedEventHandler dedicatedBackupUpdateDateCompleted;
        
        /// <remarks/>
        public event domainOperationListCompletedEventHandler domainOperationListCompleted;
        
        /// <remarks/>
        public event telephonyTonesOptionsModifyCompletedEventHandler telephonyTonesOptionsModifyCompleted;
        
        /// <remarks/>
        public event popAttachMasterNicCompletedEventHandler popAttachMasterNicCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailMessagesRemoteUploadCompletedEventHandler telephonyVoicemailMessagesRemoteUploadCompleted;
        
        /// <remarks/>
        public event crontabInfoCompletedEventHandler crontabInfoCompleted;
        
        /// <remarks/>
        public event serviceGroupSetNameCompletedEventHandler serviceGroupSetNameCompleted;
        
        /// <remarks/>
        public event telephonyOfferInfoCompletedEventHandler telephonyOfferInfoCompleted;
        
        /// <remarks/>
        public event multiDomainAddCompletedEventHandler multiDomainAddCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookDelCompletedEventHandler telephonyPhonebookDelCompleted;
        
        /// <remarks/>
        public event redirectedEmailListCompletedEventHandler redirectedEmailListCompleted;
        
        /// <remarks/>
        public event telephonySmsUserAddCompletedEventHandler telephonySmsUserAddCompleted;
        
        /// <remarks/>
        public event nicUpdateITCompletedEventHandler nicUpdateITCompleted;
        
        /// <remarks/>
        public event telephonySmsUserHistoryCompletedEventHandler telephonySmsUserHistoryCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringStatusGetCompletedEventHandler dedicatedMonitoringStatusGetCompleted;
        
        /// <remarks/>
        public event ripeUpdateOrganisationCompletedEventHandler ripeUpdateOrganisationCompleted;
        
        /// <remarks/>
        public event telephonySmsUserGetCallBackCompletedEventHandler telephonySmsUserGetCallBackCompleted;
        
        /// <remarks/>
        public event dedicatedNetbootModifyCompletedEventHandler dedicatedNetbootModifyCompleted;
        
        /// <remarks/>
        public event subDomainListCompletedEventHandler subDomainListCompleted;
        
        /// <remarks/>
        public event sqlpriveFtpPasswordCompletedEventHandler sqlpriveFtpPasswordCompleted;
        
        /// <remarks/>
        public event telephonyOfferModifyPasswordCompletedEventHandler telephonyOfferModifyPasswordCompleted;
        
        /// <remarks/>
        public event dnsUninstallCompletedEventHandler dnsUninstallCompleted;
        
        /// <remarks/>
        public event dedicatedFilterIrcClientRuleListCompletedEventHandler dedicatedFilterIrcClientRuleListCompleted;
        
        /// <remarks/>
        public event telephonyFunctionKeyAddCompletedEventHandler telephonyFunctionKeyAddCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookListCompletedEventHandler telephonyPhonebookListCompleted;
        
        /// <remarks/>
        public event telephonyPlugAndPhoneResetCompletedEventHandler telephonyPlugAndPhoneResetCompleted;
        
        /// <remarks/>
        public event sqlpriveMysqlRootPasswordCompletedEventHandler sqlpriveMysqlRootPasswordCompleted;
        
        /// <remarks/>
        public event telephonySpareInfoCompletedEventHandler telephonySpareInfoCompleted;
        
        /// <remarks/>
        public event telephonySmsUserDelCompletedEventHandler telephonySmsUserDelCompleted;
        
        /// <remarks/>
        public event emailSetDomainMxFilteringCompletedEventHandler emailSetDomainMxFilteringCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailMessagesStatusCompletedEventHandler telephonyVoicemailMessagesStatusCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookModifyCompletedEventHandler telephonyPhonebookModifyCompleted;
        
        /// <remarks/>
        public event dedicatedIPForUDPMoveCompletedEventHandler dedicatedIPForUDPMoveCompleted;
        
        /// <remarks/>
        public event nicUpdateCompletedEventHandler nicUpdateCompleted;
        
        /// <remarks/>
        public event passwordManagerCompletedEventHandler passwordManagerCompleted;
        
        /// <remarks/>
        public event telephonyOfferModifyNameCompletedEventHandler telephonyOfferModifyNameCompleted;
        
        /// <remarks/>
        public event notepadFlushCompletedEventHandler notepadFlushCompleted;
        
        /// <remarks/>
        public event telephonySmsSetCallBackCompletedEventHandler telephonySmsSetCallBackCompleted;
        
        /// <remarks/>
        public event multiDomainModifyCompletedEventHandler multiDomainModifyCompleted;
        
        /// <remarks/>
        public event languageCompletedEventHandler languageCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringSMSModifyCompletedEventHandler dedicatedMonitoringSMSModifyCompleted;
        
        /// <remarks/>
        public event telephonyPhonebookGroupListCompletedEventHandler telephonyPhonebookGroupListCompleted;
        
        /// <remarks/>
        public event logsAccessDelCompletedEventHandler logsAccessDelCompleted;
        
        /// <remarks/>
        public event logsAccessAddCompletedEventHandler logsAccessAddCompleted;
        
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
        
        /// <remarks/>
        public event telephonyChangeNicModifyCompletedEventHandler telephonyChangeNicModifyCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringServiceAddSMSCompletedEventHandler dedicatedMonitoringServiceAddSMSCompleted;
        
        /// <remarks/>
        public event prepaidGetBalanceCompletedEventHandler prepaidGetBalanceCompleted;
        
        /// <remarks/>
        public event telephonySviInfoCompletedEventHandler telephonySviInfoCompleted;
        
        /// <remarks/>
        public event dnsGeolocalizeHostingCompletedEventHandler dnsGeolocalizeHostingCompleted;
        
        /// <remarks/>
        public event popAddCompletedEventHandler popAddCompleted;
        
        /// <remarks/>
        public event telephonyClick2CallUserAddCompletedEventHandler telephonyClick2CallUserAddCompleted;
        
        /// <remarks/>
        public event domainHostInfoCompletedEventHandler domainHostInfoCompleted;
        
        /// <remarks/>
        public event dedicatedListCompletedEventHandler dedicatedListCompleted;
        
        /// <remarks/>
        public event dedicatedIPForUDPGetCompletedEventHandler dedicatedIPForUDPGetCompleted;
        
        /// <remarks/>
        public event dedicatedGetAvailableIpFromNetworkCompletedEventHandler dedicatedGetAvailableIpFromNetworkCompleted;
        
        /// <remarks/>
        public event crontabModifyCompletedEventHandler crontabModifyCompleted;
        
        /// <remarks/>
        public event sqlpriveCronGetCompletedEventHandler sqlpriveCronGetCompleted;
        
        /// <remarks/>
        public event supportReactivateThreadCompletedEventHandler supportReactivateThreadCompleted;
        
        /// <remarks/>
        public event telephonySmsBlacklistedSendersDeleteCompletedEventHandler telephonySmsBlacklistedSendersDeleteCompleted;
        
        /// <remarks/>
        public event zoneImportCompletedEventHandler zoneImportCompleted;
        
        /// <remarks/>
        public event telephonySmsplusServiceAddCompletedEventHandler telephonySmsplusServiceAddCompleted;
        
        /// <remarks/>
        public event multiDomainDelCompletedEventHandler multiDomainDelCompleted;
        
        /// <remarks/>
        public event telephonySpareCreateRMACompletedEventHandler telephonySpareCreateRMACompleted;
        
        /// <remarks/>
        public event telephonySmsplusServiceEditCompletedEventHandler telephonySmsplusServiceEditCompleted;
        
        /// <remarks/>
        public event dedicatedMailinglistSubscribeCompletedEventHandler dedicatedMailinglistSubscribeCompleted;
        
        /// <remarks/>
        public event serviceGroupInfoCompletedEventHandler serviceGroupInfoCompleted;
        
        /// <remarks/>
        public event automatedMailFlushCompletedEventHandler automatedMailFlushCompleted;
        
        /// <remarks/>
        public event managedServicesNameUpdateCompletedEventHandler managedServicesNameUpdateCompleted;
        
        /// <remarks/>
        public event popGetQuotaCompletedEventHandler popGetQuotaCompleted;
        
        /// <remarks/>
        public event telephonyHuntingGenericScreenOptionsModifyCompletedEventHandler telephonyHuntingGenericScreenOptionsModifyCompleted;
        
        /// <remarks/>
        public event ripeCreateOrganisationCompletedEventHandler ripeCreateOrganisationCompleted;
        
        /// <remarks/>
        public event telephonyPlugAndPhoneInfoCompletedEventHandler telephonyPlugAndPhoneInfoCompleted;
        
        /// <remarks/>
        public event telephonyFaxCampaignDeleteCompletedEventHandler telephonyFaxCampaignDeleteCompleted;
        
        /// <remarks/>
        public event telephonyReversmentsRefundFromBillingAccountCompletedEventHandler telephonyReversmentsRefundFromBillingAccountCompleted;
        
        /// <remarks/>
        public event telephonyVoicemailMessageDeleteCompletedEventHandler telephonyVoicemailMessageDeleteCompleted;
        
        /// <remarks/>
        public event dedicatedIpLoadBalancingNameModifyCompletedEventHandler dedicatedIpLoadBalancingNameModifyCompleted;
        
        /// <remarks/>
        public event telephonyLineOptionsListCompletedEventHandler telephonyLineOptionsListCompleted;
        
        /// <remarks/>
        public event telephonySpareServiceInfoCompletedEventHandler telephonySpareServiceInfoCompleted;
        
        /// <remarks/>
        public event telephonyAbbreviatedNumberModifyCompletedEventHandler telephonyAbbreviatedNumberModifyCompleted;
        
        /// <remarks/>
        public event telephonyOfferSimultaneousLinesModifyCompletedEventHandler telephonyOfferSimultaneousLinesModifyCompleted;
        
        /// <remarks/>
        public event dedicatedMonitoringServiceListCompletedEventHandler dedicatedMonitoringServiceListCompleted;
        
        /// <remarks/>
        public event resellerDomainTransferCompletedEventHandler resellerDomainTransferCompleted;
        
        /// <remarks/>
        public event serviceGroupAddServiceCompletedEventHandler serviceGroupAddServiceCompleted;
    }
}
