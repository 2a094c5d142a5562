// Stand-in for the Windows Mobile SDK. alf.cs, books.cs, setting.cs, temp.cs and wait.cs import
// these namespaces from Windows Mobile's assemblies, which do not exist for the desktop; nothing
// in them is called, so the namespaces are declared empty for the using lines to compile.
namespace Microsoft.WindowsMobile { }
namespace Microsoft.WindowsMobile.Status { }
namespace Microsoft.WindowsMobile.Pim { }
namespace Microsoft.WindowsCE.Forms { }
