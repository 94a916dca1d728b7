namespace PrireFen
{
    [System.ComponentModel.ToolboxItem(false)]
    internal partial class FormRegionSMSReadingPane
    {
    }
}
