// Stand-in for Microsoft's chart control (Mono has none), rendering labels as plain HTML.
using System.Reflection;

[assembly: AssemblyTitle("System.Web.DataVisualization (stand-in)")]
[assembly: AssemblyVersion("4.0.0.0")]
