using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : itérateur de vector<MailPart*>, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// No fields here, so the iterator's position is held only natively.
	/// </summary>
	[NativeCppClass]
	internal struct vector_MailPart_ptr_iterator
	{
	}
}
