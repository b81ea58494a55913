using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : std::string, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// No managed fields, so the string's characters are reachable only through native calls.
	/// </summary>
	[NativeCppClass]
	internal struct basic_string
	{
	}
}
