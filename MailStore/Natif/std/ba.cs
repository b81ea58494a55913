using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : aide STL, opaque, manipulé par pointeur seulement (DESIGN.md, décision 1).
namespace std
{
	[NativeCppClass]
	internal struct ba
	{
	}
}
