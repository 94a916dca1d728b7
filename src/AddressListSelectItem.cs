namespace PrireFen
{
    /// <summary>
    /// Helper class to manage Outlook Account and/or AddressBook combined
    /// </summary>
    public class AddressListSelectItem
    {
        private Microsoft.Office.Interop.Outlook.AddressList fAddressList;
        private Microsoft.Office.Interop.Outlook.Account fAccount;
        private string fPrefix;

        /// <summary>
        /// Gets the adress list.
        /// </summary>
        /// <value>
        /// The adress list.
        /// </value>
        public Microsoft.Office.Interop.Outlook.AddressList AddressList
        {
            get { return this.fAddressList; }
        }       

        /// <summary>
        /// Gets the name of the display.
        /// </summary>
        /// <value>
        /// The name of the display.
        /// </value>
        public string DisplayName
        {
            get
            {
                if (this.fAddressList != null)
                {
                    if (this.fAccount != null)
                        return this.fAddressList.Name + " - " + this.fAccount.DisplayName;
                    return this.fAddressList.Name;
                }
                else if (this.fAccount != null)
                    return this.fAccount.DisplayName;
                return "---";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressListSelectItem"/> class.
        /// </summary>
        /// <param name="aAccount">A account.</param>
        /// <param name="aAddressList">A address list.</param>
        public AddressListSelectItem(Microsoft.Office.Interop.Outlook.Account aAccount, Microsoft.Office.Interop.Outlook.AddressList aAddressList, string aPrefix)
        {
            this.fAddressList = aAddressList;
            this.fAccount = aAccount;
            this.fPrefix = aPrefix;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (fAddressList == null)
                return this.DisplayName;
            return this.fPrefix + this.fAddressList.Name;
        }
    } 
}
