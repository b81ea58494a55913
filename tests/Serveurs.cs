using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MailKit.Net.Pop3;
using Options;

namespace LannevioV3.Tests
{
	// serveurs de stubs/servers, démarrés par le script pour les tests qui en ont besoin
	static class Serveurs
	{
		/// <summary>
		/// The path is found by walking up from the test binaries until stubs/servers exists. If it
		/// isn't found, GetDirectoryName returns null at the root and Path.Combine throws.
		/// </summary>
		internal static readonly string Depot = depot();
		internal static readonly string DossierClefs = Path.Combine(Depot, "stubs", "run", "apicrypt");
		/// <summary>
		/// The flag is set only after a successful start, so a failed start is retried by the next
		/// caller.
		/// </summary>
		static bool demarres;

		static string depot()
		{
			string d = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(d, "stubs", "servers")))
				d = Path.GetDirectoryName(d.TrimEnd(Path.DirectorySeparatorChar));
			return d;
		}

		internal static void demarrer()
		{
			if (demarres)
				return;
			// The quotes keep a path with spaces as one argument to bash.
			Process p = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(Depot, "stubs", "servers") + "\" start") { UseShellExecute = false });
			p.WaitForExit();
			if (p.ExitCode != 0)
				throw new Exception("stubs/servers start : " + p.ExitCode);
			// services web Apicrypt : le stand-in sert de mandataire (lu par Mono à la première requête)
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:8090");
			demarres = true;
		}

		internal static string motDePasse(string compte)
		{
			// Each line of comptes.txt reads "name:password". First throws if the account isn't
			// listed.
			return File.ReadAllLines(Path.Combine(Depot, "stubs", "comptes.txt")).First(l => l.StartsWith(compte + ":")).Substring(compte.Length + 1);
		}

		// compte de messagerie des options pour un compte de test
		internal static ApiV3EmailParam compte(string nom)
		{
			ApiV3EmailParam c = new ApiV3EmailParam();
			c.NomCompte = c.MailFrom = c.UserPOP = nom + "@apicrypt.test";
			c.PasswordPOP = motDePasse(nom);
			c.ServeurPop = c.ServeurSmtp = "127.0.0.1";
			return c;
		}

		// vide la boite POP du compte (démarre les serveurs)
		internal static void vider(string nom)
		{
			demarrer();
			using (Pop3Client pop = new Pop3Client())
			{
				pop.Connect("127.0.0.1", 110, false);
				pop.Authenticate(nom + "@apicrypt.test", motDePasse(nom));
				if (pop.Count > 0)
					pop.DeleteMessages(0, pop.Count);
				// Disconnect(true) sends QUIT, and only then does POP3 carry out the deletions
				// marked above.
				pop.Disconnect(true);
			}
		}
	}
}
