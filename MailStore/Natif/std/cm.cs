using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : conteneur STL, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// Declares no fields, so managed code cannot inspect or build the container.
	/// </summary>
	[NativeCppClass]
	internal struct cm
	{
	}
}
