// The assembly attributes the about box and the log banner read.
using System.Reflection;

[assembly: AssemblyTitle("WISCE")]
[assembly: AssemblyProduct("WISCE")]
[assembly: AssemblyCompany("Miratia Microelectronics")]
[assembly: AssemblyCopyright("Copyright © Miratia Microelectronics")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
