/*
 * Wraps a natively allocated ApiSignature structure so managed callers can check for a card, sign
 * data, verify signatures and read authentication certificates through it. The constructor
 * allocates and zeroes the structure, and most public methods forward to it. The byte-array
 * overloads pin their arrays and pass raw pointers to the pointer overloads. GetCondensatModeZero
 * instead measures a NUL-terminated buffer and hands it to Module1's hashing and signing routine.
 * Dispose releases the native block and sets the pointer to null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Text;

namespace ApiSignaturePC
{
	public class ApiSignaturePCWrapper : IDisposable
	{
		/// <summary>
		/// Points to unmanaged memory owned by this instance; Dispose frees it and sets it to null.
		/// </summary>
		private unsafe ApiSignature* apiSignatureObject;

		public unsafe ApiSignaturePCWrapper()
		{
			// Module1.@new is msvcrt malloc, so the block holds arbitrary bytes until the next
			// line zeroes every field.
			apiSignatureObject = (ApiSignature*)Module1.@new((uint)sizeof(ApiSignature));
			*apiSignatureObject = default(ApiSignature);
		}

		// 0 = carte CPS présente dans le lecteur (la session est ouverte au premier appel)
		public unsafe int checkIfCPS()
		{
			try
			{
				return apiSignatureObject->initialisation();
			}
			catch (DllNotFoundException)
			{
				// -1 tells the caller that the native library could not be loaded.
				return -1;
			}
		}

		private unsafe void FinalCleanup()
		{
			Module1.delete(apiSignatureObject);
		}

		public unsafe int SignMem(byte[] donnees, byte[] resultat, byte[] idmessage, int mode, string codeporteur)
		{
			// The appended "\0" turns the PIN into a C string for the native side; the other
			// arrays are pinned and passed as they are.
			fixed (byte* d = donnees, r = resultat, i = idmessage, c = Encoding.ASCII.GetBytes(codeporteur + "\0"))
			{
				return SignMem((sbyte*)d, (sbyte*)r, (sbyte*)i, mode, (sbyte*)c);
			}
		}

		public unsafe int SignMem(sbyte* donnees, sbyte* resultat, sbyte* idmessage, int mode, sbyte* codeporteur)
		{
			return apiSignatureObject->SignMem(donnees, resultat, idmessage, mode, codeporteur);
		}

		public unsafe int ApiSIGNVerifySignature(byte[] condensathex, byte[] signbase64, byte[] x509hex)
		{
			fixed (byte* c = condensathex, s = signbase64, x = x509hex)
			{
				return ApiSIGNVerifySignature((sbyte*)c, (sbyte*)s, (sbyte*)x);
			}
		}

		public unsafe int ApiSIGNVerifySignature(sbyte* condensathex, sbyte* signbase64, sbyte* x509hex)
		{
			return apiSignatureObject->ApiSIGNVerifySignature(condensathex, signbase64, x509hex);
		}

		public unsafe int initialisation()
		{
			return apiSignatureObject->initialisation();
		}

		public unsafe int getNumSession()
		{
			return apiSignatureObject->numSession;
		}

		public unsafe int GetCondensatModeZero(sbyte* donnees, sbyte* condensat, sbyte* signature)
		{
			// Scans to the terminating zero. For "abc", fin stops 3 bytes on and the length passed
			// is 3; an empty string skips the loop and gives 0.
			sbyte* fin = donnees;
			if (*donnees != 0)
			{
				do
				{
					fin++;
				}
				while (*fin != 0);
			}
			return Module1.ApiSIGNGetCondensatEtSignature(donnees, fin - donnees, condensat, signature);
		}

		public unsafe int getX509Auth(sbyte* auth)
		{
			return apiSignatureObject->getX509Auth(auth);
		}

		public unsafe int auth(sbyte* x509authHex, sbyte* CodePorteur)
		{
			return apiSignatureObject->auth(x509authHex, CodePorteur);
		}

		protected unsafe virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// delete is msvcrt free, matching the malloc done in the constructor.
				Module1.delete(apiSignatureObject);
				apiSignatureObject = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
