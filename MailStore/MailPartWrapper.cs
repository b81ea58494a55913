using System;
using System.IO;
using MimeKit;

namespace MailStore
{
	// une partie MIME (feuille) d'un message, cf. EmailWrapper.getPartList
	public class MailPartWrapper
	{
		private MimeEntity partie;

		internal MailPartWrapper(MimeEntity param_partie)
		{
			partie = param_partie;
		}

		// "inline", "attachment" ou "" sans Content-Disposition
		public int getContentDisposition(ref string disposition)
		{
			// Lowercased, so callers compare against lowercase values only.
			disposition = partie.ContentDisposition == null ? "" : partie.ContentDisposition.Disposition.ToLowerInvariant();
			return 0;
		}

		// nom donné par Content-Disposition (filename)
		public int getFileName(ref string nom)
		{
			nom = partie.ContentDisposition == null ? "" : (partie.ContentDisposition.FileName ?? "");
			return 0;
		}

		// nom donné par Content-Type (name)
		public int getPjName(ref string nom)
		{
			nom = partie.ContentType.Name ?? "";
			return 0;
		}

		public int getContentType(ref string type)
		{
			type = partie.ContentType.MimeType.ToLowerInvariant();
			return 0;
		}

		// contenu décodé (base64, quoted-printable) ; un message joint est rendu tel quel
		public int getDecodedContent(ref byte[] contenu)
		{
			// A MimePart without content, or any other entity such as a multipart, gives -1 and
			// leaves contenu unchanged.
			MemoryStream s = new MemoryStream();
			MimePart p = partie as MimePart;
			MessagePart mp = partie as MessagePart;
			if (p != null && p.Content != null) p.Content.DecodeTo(s);
			else if (mp != null && mp.Message != null) mp.Message.WriteTo(s);
			else return -1;
			contenu = s.ToArray();
			return 0;
		}

		// texte décodé d'une partie texte
		public int getText(ref string texte)
		{
			TextPart t = partie as TextPart;
			// A non-text part gives -1 and leaves texte unchanged.
			if (t == null) return -1;
			texte = t.Text;
			return 0;
		}
	}
}
