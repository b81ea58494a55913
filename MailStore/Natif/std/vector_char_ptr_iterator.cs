using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : itérateur de vector<char*>, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// Declares no fields; stepping the iterator happens in native code only.
	/// </summary>
	[NativeCppClass]
	internal struct vector_char_ptr_iterator
	{
	}
}
