using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : aide STL, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// Declares no fields; its real size and layout exist only in native code.
	/// </summary>
	[NativeCppClass]
	internal struct ax
	{
	}
}
