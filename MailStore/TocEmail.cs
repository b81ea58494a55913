using System;
using System.IO;

namespace MailStore
{
	// une entrée de la table des matières d'une boite : les colonnes de la liste des messages,
	// enregistrées chiffrées avec le message et gardées en mémoire après loadTocFile
	internal class TocEmail
	{
		// noms des colonnes de la liste des messages, acceptés par MailGestWrapper.setSortOrder
		internal static readonly string[] colonnes = { "Etat", "Date", "from", "subject", "nomPatient", "prenomPatient", "type", "sign", "size", "pj" };

		/// <summary>
		/// Not written by versOctets, so a round trip through depuisOctets leaves it at 0.
		/// </summary>
		internal long ordre;
		/// <summary>
		/// Strings start as "" because BinaryWriter.Write throws on null when versOctets runs.
		/// </summary>
		internal string uid = "";
		internal int etat;
		internal DateTime date;
		internal string from = "";
		internal string to = "";
		internal string subject = "";
		internal string nomPatient = "";
		internal string prenomPatient = "";
		internal string type = "";
		internal int sign;
		internal int size;
		internal bool pj;
		internal string securite = "Aucune";

		/// <summary>
		/// Shallow copy; every field is a value type or a string, so nothing mutable is shared.
		/// </summary>
		internal TocEmail copie()
		{
			return (TocEmail)MemberwiseClone();
		}

		/// <summary>
		/// Any name that matches no case, including "pj" and unknown names, returns pj.
		/// </summary>
		internal IComparable valeur(string colonne)
		{
			switch (colonne) {
				case "Etat": return etat;
				case "Date": return date;
				case "from": return from;
				case "subject": return subject;
				case "nomPatient": return nomPatient;
				case "prenomPatient": return prenomPatient;
				case "type": return type;
				case "sign": return sign;
				case "size": return size;
				default: return pj;
			}
		}

		// recherche rapide : dans les entêtes (expéditeur, destinataire, sujet, patient, type)
		internal bool contient(string texte)
		{
			string[] champs = { from, to, subject, nomPatient, prenomPatient, type };
			foreach (string c in champs) {
				// An empty texte matches every entry, since IndexOf of "" returns 0; a null texte
				// throws.
				if (c.IndexOf(texte, StringComparison.CurrentCultureIgnoreCase) >= 0) return true;
			}
			return false;
		}

		internal byte[] versOctets()
		{
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m);
			// This write order is the stored format; depuisOctets must read the same fields, types
			// and order.
			w.Write(uid); w.Write(etat); w.Write(date.Ticks); w.Write(from); w.Write(to); w.Write(subject);
			w.Write(nomPatient); w.Write(prenomPatient); w.Write(type); w.Write(sign); w.Write(size); w.Write(pj); w.Write(securite);
			w.Flush();
			return m.ToArray();
		}

		internal static TocEmail depuisOctets(byte[] octets)
		{
			// A truncated array throws EndOfStreamException; bytes left after securite are
			// ignored.
			BinaryReader r = new BinaryReader(new MemoryStream(octets));
			TocEmail t = new TocEmail();
			// Only the ticks are stored, so DateTimeKind is lost and comes back Unspecified.
			t.uid = r.ReadString(); t.etat = r.ReadInt32(); t.date = new DateTime(r.ReadInt64()); t.from = r.ReadString();
			t.to = r.ReadString(); t.subject = r.ReadString(); t.nomPatient = r.ReadString(); t.prenomPatient = r.ReadString();
			t.type = r.ReadString(); t.sign = r.ReadInt32(); t.size = r.ReadInt32(); t.pj = r.ReadBoolean(); t.securite = r.ReadString();
			return t;
		}
	}
}
