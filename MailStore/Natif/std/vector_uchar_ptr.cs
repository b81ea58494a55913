using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : vector<unsigned char*>, opaque, manipulé par pointeur seulement.
namespace std
{
	/// <summary>
	/// Empty on the managed side; the byte pointers stay in native code.
	/// </summary>
	[NativeCppClass]
	internal struct vector_uchar_ptr
	{
	}
}
