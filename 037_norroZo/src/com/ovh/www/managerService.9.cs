/*
 * Gives the SOAP client class managerService fifteen public events, each paired with its own
 * private delegate field of the same handler type. Each event's add and remove accessors combine a
 * handler into, or take it out of, only that event's field, so a subscriber to one event is never
 * called through another. Each field starts null and holds a multicast delegate once any handler
 * is added. The using lines bring in the web-service, SOAP-protocol and XML-serialization
 * namespaces that the base type SoapHttpClientProtocol comes from.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace norroZo.com.ovh.www {
public partial class managerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    /// <summary>
    /// This field is the only place subDomainDelCompleted handlers are kept. It is null until the
    /// first handler is added and goes back to null when the last one is removed.
    /// </summary>
    private subDomainDelCompletedEventHandler subDomainDelCompletedEvent;
    
    /// <summary>
    /// Each later field follows the same rule for the event of matching name. Its type must equal
    /// that event's handler type, or the accessors' += and -= would not compile.
    /// </summary>
    private telephonyHuntingGenericScreenListCompletedEventHandler telephonyHuntingGenericScreenListCompletedEvent;
    
    private emailFilterAddCompletedEventHandler emailFilterAddCompletedEvent;
    
    private telephonyHuntingGenericScreenStatusCompletedEventHandler telephonyHuntingGenericScreenStatusCompletedEvent;
    
    private telephonyHuntingModificationMembersCompletedEventHandler telephonyHuntingModificationMembersCompletedEvent;
    
    private rpsMigrationStatusCompletedEventHandler rpsMigrationStatusCompletedEvent;
    
    private dnsResetCompletedEventHandler dnsResetCompletedEvent;
    
    private telephonyVoicemailMessagesDownloadCompletedEventHandler telephonyVoicemailMessagesDownloadCompletedEvent;
    
    private supportGetNicDomainsCompletedEventHandler supportGetNicDomainsCompletedEvent;
    
    private telephonyFaxCampaignCreationCompletedEventHandler telephonyFaxCampaignCreationCompletedEvent;
    
    private supportGetThreadsCompletedEventHandler supportGetThreadsCompletedEvent;
    
    private mailingListDelCompletedEventHandler mailingListDelCompletedEvent;
    
    private dedicatedFailoverRipeAddCompletedEventHandler dedicatedFailoverRipeAddCompletedEvent;
    
    private mailingListSubscriberAddCompletedEventHandler mailingListSubscriberAddCompletedEvent;
    
    private dedicatedFilterIrcClientRuleAddCompletedEventHandler dedicatedFilterIrcClientRuleAddCompletedEvent;
    
    /// <summary>
    /// Because the accessors are written out, the compiler makes no backing field for this event.
    /// Code inside the class cannot invoke the event by its name and must read
    /// subDomainDelCompletedEvent instead.
    /// </summary>
    public event subDomainDelCompletedEventHandler subDomainDelCompleted {
        // += calls Delegate.Combine and stores the new delegate back with a plain read and write,
        // without a lock. Adding the same handler twice keeps both copies, so it would run twice
        // on each invocation.
        add { subDomainDelCompletedEvent += value; }
        // -= removes only the last matching occurrence. If a handler was added twice, one removal
        // leaves one copy. Removing a handler that was never added leaves the field unchanged and
        // throws nothing.
        remove { subDomainDelCompletedEvent -= value; }
    }
    
    /// <summary>
    /// Same accessor pattern, but it writes only to
    /// telephonyHuntingGenericScreenListCompletedEvent.
    /// </summary>
    public event telephonyHuntingGenericScreenListCompletedEventHandler telephonyHuntingGenericScreenListCompleted {
        add { telephonyHuntingGenericScreenListCompletedEvent += value; }
        remove { telephonyHuntingGenericScreenListCompletedEvent -= value; }
    }
    
    public event emailFilterAddCompletedEventHandler emailFilterAddCompleted {
        add { emailFilterAddCompletedEvent += value; }
        remove { emailFilterAddCompletedEvent -= value; }
    }
    
    public event telephonyHuntingGenericScreenStatusCompletedEventHandler telephonyHuntingGenericScreenStatusCompleted {
        add { telephonyHuntingGenericScreenStatusCompletedEvent += value; }
        remove { telephonyHuntingGenericScreenStatusCompletedEvent -= value; }
    }
    
    public event telephonyHuntingModificationMembersCompletedEventHandler telephonyHuntingModificationMembersCompleted {
        add { telephonyHuntingModificationMembersCompletedEvent += value; }
        remove { telephonyHuntingModificationMembersCompletedEvent -= value; }
    }
    
    public event rpsMigrationStatusCompletedEventHandler rpsMigrationStatusCompleted {
        add { rpsMigrationStatusCompletedEvent += value; }
        remove { rpsMigrationStatusCompletedEvent -= value; }
    }
    
    /// <summary>
    /// dnsResetCompleted keeps its handlers apart from every other event here.
    /// </summary>
    public event dnsResetCompletedEventHandler dnsResetCompleted {
        add { dnsResetCompletedEvent += value; }
        remove { dnsResetCompletedEvent -= value; }
    }
    
    public event telephonyVoicemailMessagesDownloadCompletedEventHandler telephonyVoicemailMessagesDownloadCompleted {
        add { telephonyVoicemailMessagesDownloadCompletedEvent += value; }
        remove { telephonyVoicemailMessagesDownloadCompletedEvent -= value; }
    }
    
    public event supportGetNicDomainsCompletedEventHandler supportGetNicDomainsCompleted {
        add { supportGetNicDomainsCompletedEvent += value; }
        remove { supportGetNicDomainsCompletedEvent -= value; }
    }
    
    public event telephonyFaxCampaignCreationCompletedEventHandler telephonyFaxCampaignCreationCompleted {
        add { telephonyFaxCampaignCreationCompletedEvent += value; }
        remove { telephonyFaxCampaignCreationCompletedEvent -= value; }
    }
    
    public event supportGetThreadsCompletedEventHandler supportGetThreadsCompleted {
        add { supportGetThreadsCompletedEvent += value; }
        remove { supportGetThreadsCompletedEvent -= value; }
    }
    
    public event mailingListDelCompletedEventHandler mailingListDelCompleted {
        add { mailingListDelCompletedEvent += value; }
        remove { mailingListDelCompletedEvent -= value; }
    }
    
    public event dedicatedFailoverRipeAddCompletedEventHandler dedicatedFailoverRipeAddCompleted {
        add { dedicatedFailoverRipeAddCompletedEvent += value; }
        remove { dedicatedFailoverRipeAddCompletedEvent -= value; }
    }
    
    public event mailingListSubscriberAddCompletedEventHandler mailingListSubscriberAddCompleted {
        add { mailingListSubscriberAddCompletedEvent += value; }
        remove { mailingListSubscriberAddCompletedEvent -= value; }
    }
    
    /// <summary>
    /// This is the last of the fifteen events. Its handlers live only in
    /// dedicatedFilterIrcClientRuleAddCompletedEvent.
    /// </summary>
    public event dedicatedFilterIrcClientRuleAddCompletedEventHandler dedicatedFilterIrcClientRuleAddCompleted {
        add { dedicatedFilterIrcClientRuleAddCompletedEvent += value; }
        // If the field held a single handler, removing that handler sets the field back to null.
        remove { dedicatedFilterIrcClientRuleAddCompletedEvent -= value; }
    }
}
}
