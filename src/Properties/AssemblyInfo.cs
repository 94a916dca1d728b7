using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General information about the add-in assembly
[assembly: AssemblyTitle("NorreRen")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("NorreRen")]
[assembly: AssemblyProduct("NorreRen")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// The add-in's types are not visible to COM unless marked one by one (RibbonCustomManager).
[assembly: ComVisible(false)]

// The following GUID is the ID of the typelib if this project is exposed to COM;
// loadMPLicenceData reads it as the add-in's identity.
[assembly: Guid("72cd01a4-569f-4d61-a396-370fb1aa7ae9")]

// Version information for the add-in
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// the tests reach the add-in's internal parts (Globals, the form regions) as the add-in joins them
[assembly: InternalsVisibleTo("PrireFen.Tests")]
