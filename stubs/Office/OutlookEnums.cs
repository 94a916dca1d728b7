// Stand-in for Microsoft.Office.Interop.Outlook (Outlook's object model): the Ol* enumerations the add-in names,
// with Outlook's values.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderContacts = 10,
        olFolderDrafts = 16
    }

    public enum OlItemType
    {
        olMailItem = 0,
        olContactItem = 2,
        olDistributionListItem = 7
    }

    public enum OlImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1
    }

    public enum OlUserPropertyType
    {
        olText = 1,
        olNumber = 3,
        olDateTime = 5,
        olYesNo = 6,
        olInteger = 20
    }

    public enum OlInspectorClose
    {
        olSave = 0,
        olDiscard = 1,
        olPromptForSave = 2
    }

    public enum OlMailRecipientType
    {
        /// <summary>
        /// Only olTo exists in this stub; Outlook also defines olOriginator (0), olCC (2) and olBCC
        /// (3).
        /// </summary>
        olTo = 1
    }

    public enum OlAddressEntryUserType
    {
        olExchangeUserAddressEntry = 0,
        olExchangeDistributionListAddressEntry = 1,
        olExchangeRemoteUserAddressEntry = 5,
        olOutlookContactAddressEntry = 10,
        olOutlookDistributionListAddressEntry = 11,
        olSmtpAddressEntry = 30,
        olOtherAddressEntry = 40
    }

    public enum OlFormRegionMode
    {
        olFormRegionRead = 0,
        olFormRegionCompose = 1,
        olFormRegionPreview = 2
    }

    public enum OlFormRegionSize
    {
        olFormRegionTypeSeparate = 0
    }
}
