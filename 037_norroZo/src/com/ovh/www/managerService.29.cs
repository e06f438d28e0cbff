/*
 * Adds sixteen public events to the managerService SOAP client, a partial class deriving from
 * SoapHttpClientProtocol, so callers can attach handlers tied to named service operations. Each
 * event has its own delegate type, which fixes the handler signature.
 */
namespace norroZo.com.ovh.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// These are field-like events, so outside code can only add or remove handlers with += and
        /// -=, and only code inside this class can raise them. Each event's backing field stays
        /// null until a handler is attached.
        /// </summary>
        public event telephonyNumberCityForZoneListCompletedEventHandler telephonyNumberCityForZoneListCompleted;

        public event redirectedEmailDelCompletedEventHandler redirectedEmailDelCompleted;

        public event dedicatedInfoCompletedEventHandler dedicatedInfoCompleted;

        public event dedicatedBackupUpdateDateCompletedEventHandler dedicatedBackupUpdateDateCompleted;

        public event domainOperationListCompletedEventHandler domainOperationListCompleted;

        public event telephonyTonesOptionsModifyCompletedEventHandler telephonyTonesOptionsModifyCompleted;

        public event popAttachMasterNicCompletedEventHandler popAttachMasterNicCompleted;

        public event telephonyVoicemailMessagesRemoteUploadCompletedEventHandler telephonyVoicemailMessagesRemoteUploadCompleted;

        public event crontabInfoCompletedEventHandler crontabInfoCompleted;

        public event serviceGroupSetNameCompletedEventHandler serviceGroupSetNameCompleted;

        public event telephonyOfferInfoCompletedEventHandler telephonyOfferInfoCompleted;

        public event multiDomainAddCompletedEventHandler multiDomainAddCompleted;

        public event telephonyPhonebookDelCompletedEventHandler telephonyPhonebookDelCompleted;

        public event redirectedEmailListCompletedEventHandler redirectedEmailListCompleted;

        public event telephonySmsUserAddCompletedEventHandler telephonySmsUserAddCompleted;

        /// <summary>
        /// A handler attached more than once is invoked once per attachment.
        /// </summary>
        public event nicUpdateITCompletedEventHandler nicUpdateITCompleted;
    }
}
