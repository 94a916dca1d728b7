/*
 * A message recipient whose identity is its MSISDN alone: equality, hashing and ToString all use
 * only that string.
 */
using System;

namespace PrireFen
{
    public class SMSTragetItem : IEquatable<SMSTragetItem>
    {
        public string MSISDN;

        public string DisplayName;

        public string SourceName;

        public SMSTragetItem(string aMSISDN, string aDisplayName, string aSourceName)
        {
            this.MSISDN = aMSISDN;
            this.DisplayName = aDisplayName;
            this.SourceName = aSourceName;
        }

        /// <summary>
        /// DisplayName and SourceName are ignored, so the same MSISDN from two sources counts as
        /// equal; MSISDN must be non-null for Equals and GetHashCode to work.
        /// </summary>
        public bool Equals(SMSTragetItem other)
        {
            if (other == null)
            {
                return false;
            }
            return this.MSISDN.Equals(other.MSISDN);
        }

        public override int GetHashCode()
        {
            return this.MSISDN.GetHashCode();
        }

        public override string ToString()
        {
            return this.MSISDN;
        }
    }
}
