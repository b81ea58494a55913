using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : itérateur STL, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// Empty on the managed side; its size and layout stay in native code.
	/// </summary>
	[NativeCppClass]
	internal struct cj
	{
	}
}
