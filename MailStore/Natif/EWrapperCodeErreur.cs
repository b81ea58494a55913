// Type natif du moteur MailStore (C++) : code retour de CWrapper_pkcs11 (DESIGN.md, décision 1).
internal enum EWrapperCodeErreur
{
}
