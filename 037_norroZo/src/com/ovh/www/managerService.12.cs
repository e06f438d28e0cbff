namespace norroZo.com.ovh.www {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.CodeDom.Compiler;
    using System.Web.Services.Protocols;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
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
    }
}
