/*
 * Event data with a group name, empty by default, and a DoDisband flag that starts true and that
 * handlers may clear.
 */
using System;

namespace PrireFen
{

    public class DisbandGroupEventArgs : EventArgs
    {
        public DisbandGroupEventArgs() : base()
        {
            this.GroupName = "";
            this.DoDisband = true;
        }

        public string GroupName { get; set; }
        public bool DoDisband { get; set; }
    }
}
