using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : base des itérateurs, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// No fields are declared, so managed code never reads its contents directly.
	/// </summary>
	[NativeCppClass]
	internal struct _Iterator_base_aux
	{
	}
}
