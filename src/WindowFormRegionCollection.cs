/*
 * Wraps a list of Outlook form regions and offers typed lookups for the SMS reading-pane region
 * and the SMS composer region, each returning null when the list holds none.
 */
namespace PrireFen
{
    using Microsoft.Office.Tools.Outlook;
    
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class WindowFormRegionCollection : FormRegionCollectionBase
    {
        internal FormRegionSMSReadingPane frmSMSReadingPane
        {
            get
            {
                // Scans the whole collection on every access. The exact type comparison skips
                // subclasses, and the first match wins.
                foreach (IFormRegion formRegion in this)
                {
                    if ((formRegion.GetType() == typeof(FormRegionSMSReadingPane)))
                    {
                        return ((FormRegionSMSReadingPane)(formRegion));
                    }
                }
                return null;
            }
        }
        
        internal FormRegionSMSComposer frmSMSComposer
        {
            get
            {
                // Same linear scan as the reading-pane lookup, with the same exact-type rule.
                foreach (IFormRegion formRegion in this)
                {
                    if ((formRegion.GetType() == typeof(FormRegionSMSComposer)))
                    {
                        return ((FormRegionSMSComposer)(formRegion));
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// Hands the region list to the base class, whose enumeration both lookups rely on.
        /// </summary>
        public WindowFormRegionCollection(System.Collections.Generic.IList<IFormRegion> list) : 
                base(list)
        {
        }
    }
}
