using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : itérateur STL passé par valeur, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// Declares no fields; any copy of its contents happens in native code only.
	/// </summary>
	[NativeCppClass]
	internal struct bs
	{
	}
}
