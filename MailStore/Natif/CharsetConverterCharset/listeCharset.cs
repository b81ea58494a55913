// Type natif du moteur MailStore (C++) : jeux de caractères de CharsetConverter.
namespace CharsetConverterCharset
{
	/// <summary>
	/// Values are not declared here; the enum is used only as a type name.
	/// </summary>
	internal enum listeCharset
	{
	}
}
