// Type natif du moteur MailStore (C++) : code retour de CWrapper_pkcs11.
internal enum EWrapperCodeErreur
{
}
