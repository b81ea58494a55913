using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : std::length_error, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// Empty on the managed side; it is never built or read here.
	/// </summary>
	[NativeCppClass]
	internal struct length_error
	{
	}
}
