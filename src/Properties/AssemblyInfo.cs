using System.Reflection;
using System.Runtime.CompilerServices;
using Android.App;

[assembly: AssemblyTitle ("MonoAndroidAppEx23Ccna")]
[assembly: AssemblyDescription ("Ccna Exam Sim Mono Android Application")]
[assembly: AssemblyConfiguration ("")]
[assembly: AssemblyCompany ("Example Developer")]
[assembly: AssemblyProduct ("")]
[assembly: AssemblyCopyright ("Copyright © 2011 Example Developer")]
[assembly: AssemblyTrademark ("")]
[assembly: AssemblyCulture ("")]

[assembly: AssemblyVersion ("1.0.0.0")]

[assembly: AssemblyDelaySign(false)]
[assembly: AssemblyKeyName ("")]

[assembly: UsesSdk (MinSdkVersion = 7)]
