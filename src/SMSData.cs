/*
 * Measures a text for sending as SMS. Each character listed in OneValueChars costs one unit and
 * each one in TwoValueChars costs two; any other character also costs two and marks the text
 * invalid. The unit total then decides the part count and how many units remain in the last part.
 */
using System;

namespace PrireFen
{
    public struct SMSData
    {
        public string ID;
        public string Source;
        public string Destination;
        public string Text;
        public DateTime SCTS;
        public int CharCount;
        public int SMSPartCount;
        public int CharsLeft;
        
        public int OneValueCharCount;
        public int TwoValueCharCount;

        public string[] SMSParts;

        public bool IsValide;
        public int InvalideCharCount;
        public string InvalideChars;

        public SMSData(string aText)
        {
            this.ID = "";
            this.Source = "";
            this.Destination = "";
            this.Text = "";
            this.SCTS = System.DateTime.Now;
            this.CharCount = 0;
            this.SMSPartCount = 1;
            this.CharsLeft = 160;
            this.OneValueCharCount = 0;
            this.TwoValueCharCount = 0;
            this.SMSParts = new string[1];
            this.IsValide = true;
            this.InvalideCharCount = 0;
            this.InvalideChars = "";

            foreach (char c in aText)
            {
                if (Array.IndexOf(Globals.PrireFen.OneValueChars, c) != -1)
                {
                    this.CharCount += 1;
                    this.OneValueCharCount++;
                }
                else if (Array.IndexOf(Globals.PrireFen.TwoValueChars, c) != -1)
                {
                    this.CharCount += 2;
                    this.TwoValueCharCount++;
                }
                else
                {
                    this.CharCount += 2;
                    this.InvalideCharCount++;
                    // Every unlisted character adds to InvalideCharCount, but InvalideChars lists
                    // each distinct one only once, comma-separated: unlisted characters a, a, b
                    // give a count of 3 and the list "a, b".
                    if (this.InvalideChars.Length == 0)
                        this.InvalideChars += c.ToString();
                    else if (this.InvalideChars.IndexOf(c) == -1)
                        this.InvalideChars += ", " + c.ToString();
                } 
            }
            // Up to 160 units make one part; above that, each part holds 153. For example, 200
            // units give ceil(200/153) = 2 parts and CharsLeft 2*153-200 = 106, while 100 units
            // give 1 part and 60 left.
            if (this.CharCount > 160)
            {
                this.SMSPartCount = System.Convert.ToInt32(Math.Ceiling(((double)this.CharCount / 153)));
                this.CharsLeft = this.SMSPartCount * 153 - this.CharCount;
            }
            else
            {
                this.CharsLeft = 160 - this.CharCount;
            }
            this.IsValide = this.InvalideCharCount == 0;

        }
    }
}
