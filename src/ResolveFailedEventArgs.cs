/*
 * Event data holding one name, set by the constructor and read-only to other classes.
 */
using System;

namespace PrireFen
{
    public class ResolveFailedEventArgs : EventArgs
    {
        public string Name { get; private set; }

        public ResolveFailedEventArgs(string aName) 
            : base() 
        { 
            this.Name = aName; 
        }
    }
}
