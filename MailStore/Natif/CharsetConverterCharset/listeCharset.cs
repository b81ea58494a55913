// Type natif du moteur MailStore (C++) : jeux de caractères de CharsetConverter (DESIGN.md, décision 1).
namespace CharsetConverterCharset
{
	internal enum listeCharset
	{
	}
}
