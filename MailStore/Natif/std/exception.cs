using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : std::exception, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// No fields here; the message and its layout stay in native code.
	/// </summary>
	[NativeCppClass]
	internal struct exception
	{
	}
}
