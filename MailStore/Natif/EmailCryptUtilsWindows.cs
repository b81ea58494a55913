using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : outils de chiffrement Windows (MailStore::EmailCryptUtilsWindows), opaque, manipulé par pointeur seulement.
namespace MailStore
{
	/// <summary>
	/// Fields are not declared; only its address is passed around.
	/// </summary>
	[NativeCppClass]
	internal struct EmailCryptUtilsWindows
	{
	}
}
