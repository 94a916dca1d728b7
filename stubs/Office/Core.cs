// Stand-in for Microsoft.Office.Core (Office's shared library, office.dll): the ribbon interfaces the add-in
// implements or is handed by the host, and the CommandBars object an inspector offers for built-in images.
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    // Implemented by the host for each loaded ribbon and passed to the add-in's onLoad callback.
    public interface IRibbonUI
    {
        void Invalidate();
    }

    // Implemented by the host for the control a ribbon callback is made for.
    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    public class CommandBars
    {
        internal CommandBars() { }

        // Outlook renders its built-in (idMso) images here; the stand-in holds no image library, so it has no
        // picture for any id and answers null, which callers treat as "image not available".
        public stdole.IPictureDisp GetImageMso(string idMso, int Width, int Height)
        {
            if (string.IsNullOrEmpty(idMso) || Width <= 0 || Height <= 0)
                throw new System.ArgumentException("GetImageMso: invalid idMso or size");
            return null;
        }
    }
}
