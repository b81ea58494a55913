/*
 * Runs S/MIME operations on the byte streams held in amh (input) and ami (output): encrypt, sign,
 * sign-then-encrypt, decrypt, verify, decrypt-then-verify, and reporting the recipients of
 * enveloped data. When base.l (the UseCryptoAPI setting) is true, most operations hand off to the
 * base class; otherwise this class builds and parses the PKCS#7 structures itself. Each public
 * entry point passes an operation code to a(int). That method resets the digests, creates
 * in-memory streams through af when none were supplied, dispatches, and on success calls ag to
 * close those streams and keep the output in ame. The header list p is shared by all operations:
 * it is read to form the inner MIME entity and then replaced with the outer S/MIME headers the
 * caller sees.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
	/// <summary>
	/// Implements ISmimeEvents itself so it can be passed as the event sink to the signing and
	/// verifying helpers (see the last argument at 616 and 882), and forwards each event to the
	/// owner.
	/// </summary>
	internal class SmimeEngine : ipm80fe, ISmimeEvents
	{
		/// <summary>
		/// Stays null unless the owner implements ISmimeEvents; d1 and ah check for null, so events
		/// are dropped when there is no listener.
		/// </summary>
		private ISmimeEvents eventListener = null;
		
		public SmimeEngine(Object owner, Object context) : base(owner, context)
		{
			if (owner is ISmimeEvents)
			{
				eventListener = (ISmimeEvents) owner;
			}
		}

		/// <summary>
		/// Public entry for reading or writing a setting by name; all the work is in dt.
		/// </summary>
		public string a(ipm80w setting)
		{
			return dt(setting);
		}

		/// <summary>
		/// For each recognised name, a true setting.a() means a read and returns the current value
		/// as text; otherwise the new value is stored from the setting and an empty string is
		/// returned. Names not listed here fall through to the base class.
		/// </summary>
		protected internal override string dt(ipm80w setting)
		{
			// The base.l check comes before the read/write branch, so with UseCryptoAPI on even
			// reading this setting throws code 204.
			if (setting.a("GenerateSignatureTimestamp"))
			{
				if (base.l) {
					throw new ipm80go(204, "Generating timestamps is not configurable when using the Crypto API.");
				}
				if (setting.a())
				{
					return "" + base.k;
				}
				base.k = setting.d();
				return "";				
			}

			// alu decides whether the outer headers are written into the output stream itself (see
			// z, aa, ab and the header skipping in DecryptStream and ae).
			if (setting.a("IncludeHeaders"))
			{
				if (setting.a())
				{
					return "" + this.alu;
				}
				this.alu = setting.d();
				return "";
			}
			
			// Reading always yields "False" and writes are accepted but ignored.
			if (setting.a("UseOldCore"))
			{
				if (setting.a())
				{
					return "" + false;
				}
				return "";
			}
			
			// Stored as text in amc; l() tries this certificate first when choosing which
			// RecipientInfo to decrypt with.
			if (setting.a("RecipientCert"))
			{				
				if (setting.a())
				{
					return this.amc;
				}
				this.amc = setting.f();
				return "";
			}
			
			// Stored in amd; l() uses it only when amc is null or empty.
			if (setting.a("RecipientCertFile"))
			{				
				if (setting.a())
				{
					return this.amd;
				}
				this.amd = setting.f();
				return "";
			}
			
			// base.o is what ac passes to DecryptStream to decide whether inner headers are parsed
			// out of the decrypted data.
			if (setting.a("ParseInternalHeaders"))
			{
				if (setting.a())
				{
					return "" + base.o;
				}
				base.o = setting.d();
				return "";
			}
			
			// base.l switches nearly every operation below to the base class implementation.
			if (setting.a("UseCryptoAPI"))
			{
				if (setting.a())
				{
					return "" + base.l;
				}
				base.l = setting.d();
				return "";
			}
			
			// Unlike the timestamp setting, this one needs base.l to be true; both the read
			// through ai() and the write through d(...) throw 204 otherwise.
			if (setting.a("CSP"))
			{
				if (!base.l) {
					throw new ipm80go(204, "Getting the CSP is not available when not using the Crypto API.");
				}
				if (setting.a())
				{
					return this.ai();
				}
				d(setting.c());
				return "";
			}
			
			return base.dt(setting);
		}

		/// <summary>
		/// If no input stream is set, af builds one over ame when an operation starts.
		/// </summary>
		public void a(nsoftware.core.j2cs.ipm80a input)
		{
			amh = input;
		}
		
		/// <summary>
		/// If no output stream is set, af creates an in-memory one whose bytes ag later copies into
		/// ame.
		/// </summary>
		public void b(nsoftware.core.j2cs.ipm80a output)
		{
			ami = output;
		}
		
		/// <summary>
		/// Each call appends another recipient to q; z and ab encrypt the content key to every
		/// certificate in q, and nothing here removes entries.
		/// </summary>
		public void a(byte[] certificate)
		{
			ipm80ep recipientCert = new ipm80ep(certificate);
			q.Add(recipientCert);
		}
	
		/// <summary>
		/// Operation 2 runs z (encrypt).
		/// </summary>
		public void c()
		{
			a(2);
		}
		
		/// <summary>
		/// Operation 3 runs aa (sign).
		/// </summary>
		public void a()
		{
			a(3);
		}
	
		/// <summary>
		/// Operation 4 runs ab (sign then encrypt).
		/// </summary>
		public void k()
		{
			a(4);
		}
		
		/// <summary>
		/// Operation 5 runs ac (decrypt).
		/// </summary>
		public void b()
		{
			a(5);
		}
		
		/// <summary>
		/// Operation 6 runs ad (verify).
		/// </summary>
		public void g()
		{
			a(6);
		}
		
		/// <summary>
		/// Operation 7 runs ae (decrypt then verify).
		/// </summary>
		public void d()
		{
			a(7);
		}
		
		/// <summary>
		/// Operation 1 goes to aj without the stream setup and cleanup done for the other codes.
		/// </summary>
		public void o()
		{
			a(1);
		}
		
		/// <summary>
		/// Resets both digest results to ipm80cr.b so values from an earlier operation are not
		/// reported after this one.
		/// </summary>
		internal void f()
		{
			this.amf = this.amg = ipm80cr.b;
		}
	
		/// <summary>
		/// Dispatches one operation; only codes 0 to 8 do anything, and an unknown code still runs
		/// af and ag around an empty switch.
		/// </summary>
		internal void a(int operation)
		{
			this.f();
			// aln is kept for ag, which must not overwrite ame with output when the operation is
			// 8.
			this.aln = operation;
			
			// Codes 0 and 1 skip af and return from inside the switch, so they also skip ag and
			// leave aln set.
			if (operation != 0 && operation != 1)
			{
				af();
			}
			
			try
			{
				switch (operation)
				{
					case 0:
					case 1:
						this.aj();
						return;
					
					case 2:
						this.z();
					break;
					
					case 3:
						this.aa();
					break;
					
					case 4:
						this.ab();
					break;
					
					case 5:
						this.ac();
					break;
					
					case 6:
						this.ad();
					break;
					
					case 7:
						this.ae();
					break;
					
					case 8:
						this.i();
					break;
				}
			}
			catch (ipm80go error)
			{				
				// Only ipm80go errors are handled here. With base.l, cleanup is left to base.ag;
				// otherwise streams that af created (flags m and n) are closed and dropped, so the
				// next operation starts with fresh ones. The error is then rethrown.
				if (base.l)
				{
					base.ag();
				}
				else
				{
					try
					{
						if (base.m)
						{
							this.amh.dq();
							this.amh = null;
						}
						if (base.n)
						{
							this.ami.dq();
							this.ami = null;
						}
					}
		            catch (Exception)
		            {
		                //catch and ignore any exception thrown here.  Just making sure the
		                //streams are closed before continuting with the exception;
		            }					
				}
				throw error;
			}
			
			// Reached only on success: ag closes the streams af created and keeps the output
			// bytes.
			this.ag();
			this.aln = 0;
		}
	
		/// <summary>
		/// File-to-file decryption. The digital id is checked before any file is opened, and inner
		/// headers are never parsed here (DecryptStream(false)).
		/// </summary>
		public override void x(String inputFile, String outputFile)
		{
			if (base.l)
			{
				base.x(inputFile, outputFile);
			}
			else
			{
				try
				{
					h();
					this.amh = new nsoftware.core.j2cs.ipm80d(inputFile);
					// Cleared before the output file is opened, so if opening it fails the finally
					// block closes only the input file and not an older output stream.
					this.ami = null;

					try
					{
						this.ami = new nsoftware.core.j2cs.ipm80o(outputFile);
						DecryptStream(false);
					}
					finally
					{
						if (amh != null)
						{
							amh.dq();
						}
						if (ami != null)
						{
							ami.dq();
						}
					}
				}
				catch (IOException ex)
				{
					// I/O failures from opening, reading or closing the files surface as ipm80go
					// code 303.
					throw new ipm80go(303, "An I/O exception has occurred: " + ipm80go.c(ex));
				}
			}
		}
	
		/// <summary>
		/// File-to-file enveloping to the single certificate amm, using the configured aly and alo.
		/// The prefix is ipm80cr.b instead of MIME headers, and the data is copied in 64 KiB
		/// chunks.
		/// </summary>
		public override void y(String inputFile, String outputFile)
		{
            if (base.l)
            {
                base.y(inputFile, outputFile);
            }
            else
            {
                nsoftware.core.j2cs.ipm80a input = null;
                nsoftware.core.j2cs.ipm80a output = null;

                try
                {
                    // Throws 199 when amm is null. A non-null but unusable amm is not rejected
                    // here, because h() is not called.
                    if (this.amm == null)
                    {
                        throw new ipm80go(199, "No certificate was specified.");
                    }
                    input = new nsoftware.core.j2cs.ipm80d(inputFile);
                    output = new nsoftware.core.j2cs.ipm80o(outputFile);
                    byte[][] certificates = new byte[1][];
                    certificates[0] = this.amm.ao();
                    // The returned stream encrypts whatever is written to it; the PKCS#7 envelope
                    // header has already been written to the file.
                    output = this.a(output, ipm80cr.b, certificates, 1, this.aly, this.alo, true);
                    int count;
                    byte[] buffer = new byte[0x10000];
                    while ((count = input.ds(buffer)) > 0)
                    {
                       output.c9(buffer, 0, count);
                    }
                }
                catch (IOException ex) 
                {
                	throw new ipm80go(303, "An I/O exception has occurred: " + ipm80go.c(ex));
                }
                finally
                {
                    // Closing the encrypting stream is the last step for the envelope.
                    // IOExceptions while closing either stream are swallowed, so only errors from
                    // the copy loop reach the 303 handler.
                    if (output != null)
                    {
                        try
                        {
                            output.dq();
                        }
                        catch (IOException)
                        {
                        }
                    }
                    if (input != null)
                    {
                        try
                        {
                            input.dq();
                        }
                        catch (IOException)
                        {
                        }
                    }
                }
            }
		}
	
		/// <summary>
		/// Operation 8 runs i(), which lists recipients without decrypting.
		/// </summary>
		public void n()
		{
			a(8);
		}
		
		/// <summary>
		/// Parses enveloped data from amh and raises ah once for each RecipientInfo, giving its
		/// issuer and serial number. No key is used, so h() is not required.
		/// </summary>
		public void i()
		{
			amh = new ipm80iq(amh);
			ipm80d3 contentInfo;
			
			try
			{
				contentInfo = new ipm80d3();
				ipm80hg parser = null;

                try
                {
                  parser = new ipm80hg(this.amh, this.ami);
                  contentInfo.d6(parser);
                }
                catch (Exception)
                {
                    // Any failure while parsing the ContentInfo is reduced to code 193, and the
                    // original exception is dropped.
                    throw new ipm80go(193, "Data is not valid PKCS7 encrypted data.");
                }
				
				if (!(contentInfo.b.agq is ipm80hx))
				{
					throw new ipm80go(193, "Data is not encrypted data!");
				}
				
				ipm80hx envelopedData = (ipm80hx) contentInfo.b.agq;
				
				// The inner content type must equal ipm80h5.g, the same value a(...) writes at
				// 1532 when encrypting.
				if (!envelopedData.c.a.a.Equals(ipm80h5.g))
				{
					throw new ipm80go(193, "Unrecognized encrypted content type.");
				}

				if (envelopedData.b.a() == 0)
				{
					throw new ipm80go(192, "No RecipientInfos specified!");
				}
				
				for (int recipientIndex = 0; recipientIndex < envelopedData.b.a(); recipientIndex++)
				{					
					Byte[] serialBytes = envelopedData.b.a(recipientIndex).b.b.a;
					// The serial bytes are read through ipm80am with 1 as the first argument,
					// rendered with k(16) and upper-cased.
					String serialNumber = new ipm80am(1, serialBytes).k(16).ToUpper();

                    // Pads odd-length text to whole bytes, so "ABC" becomes "0ABC".
                    serialNumber = serialNumber.Length % 2 == 1 ? "0" + serialNumber : serialNumber;

                    nsoftware.core.j2cs.ipm80j rdnSets = envelopedData.b.a(recipientIndex).b.a.a.agn;
					String issuer = ipm80cr.ny;
					
					for (int rdnIndex = 0; rdnIndex < rdnSets.c(); rdnIndex++)
					{						
						ipm80ei rdnSet = (ipm80ei) rdnSets.d(rdnIndex);
						nsoftware.core.j2cs.ipm80j attributes = rdnSet.agm;
						
						for (int attributeIndex = 0; attributeIndex < attributes.c(); attributeIndex++)
						{							
							ipm80d7 attribute = (ipm80d7) attributes.d(attributeIndex);
							String attributeName = attribute.a.a;
							String attributeValue = ipm80ca.b(attribute.b.mp);
							// When amo has an entry for the attribute name, that mapped name
							// replaces it in the output text.
							if (ipm80dq.a((IDictionary) this.amo, attributeName) != null)
							{
								attributeName = (String) ipm80dq.a((IDictionary) this.amo, attributeName);
							}

							// Each attribute is prepended with CRLF in between, so the order is
							// reversed. For RDN sets C=US and then CN=Bob, the issuer string
							// becomes "CN=Bob\r\nC=US".
							issuer = attributeName + "=" + attributeValue + (issuer.Length > 0 ? "\r\n" + issuer : issuer);
						}
					}

					ah(issuer, serialNumber);
				}
			}
			catch (Exception ex)
			{
				// Every exception from this method, including the 192 and 193 errors above,
				// reaches callers as ipm80cf code 192 with this prefix.
				String message = "Unable to decrypt message: " + ipm80go.c(ex);
				throw new ipm80cf(192, message);
			}
		}
	
		/// <summary>
		/// Encrypts amh into ami without signing. The inner MIME headers become a prefix that is
		/// encrypted ahead of the body, and p is left holding the outer enveloped-data headers.
		/// </summary>
		public override void z()
		{
			if (base.l)
			{
				base.z();
			}
			else
			{
				// Fails with 199 unless at least one certificate in q has a non-empty ai().
				j();
				
				// With no caller headers, the inner entity defaults to 8-bit ISO-8859-1 plain
				// text.
				if (this.p.c() == 0)
				{
					this.p.Add(new ipm80ff("Content-Type", "text/plain; charset=\"iso-8859-1\""));
					this.p.Add(new ipm80ff("Content-Transfer-Encoding", "8bit"));
				}
				
				nsoftware.core.j2cs.ipm80a output = this.ami;
				byte[] prefix = ipm80cr.b;
				
				try
				{
					this.ama = t();
					// The header text is kept in ama and, followed by ipm80cr.l, becomes the
					// prefix the encrypting stream emits before the body.
					prefix = new ipm80f2().e(ipm80ca.e(this.ama)).e(ipm80cr.l).f();
					// From here on p describes the outer attachment and no longer the inner
					// entity.
					p.Clear();
					p.Add(new ipm80ff("Mime-Version", "1.0"));
					p.Add(new ipm80ff("Content-Type", "application/pkcs7-mime; smime-type=enveloped-data; name=" + "\"smime.p7m\""));

                    if (alr)
                        p.Add(new ipm80ff("Content-Transfer-Encoding", "base64"));
					p.Add(new ipm80ff("Content-Disposition", "attachment; filename=" + "\"smime.p7m\""));

                    // With IncludeHeaders, the outer headers and a CRLF go straight to ami, before
                    // any base64 wrapping, and p is cleared so they are not also handed back to
                    // the caller.
                    if (alu)
                    {
                        this.ami.c8(ipm80ca.f(this.t() + "\r\n"));
                        p.Clear();
                    }

					// Wrapping happens after the headers are written, so only the encrypted
					// structure passes through ipm80b4.
					if (this.alr)
					{
						output = new ipm80b4(output);
					}
					
					// Optional MD5 and SHA-1 digests of the plaintext body, not its headers. If
					// creating a provider fails, its slot stays null and that digest is skipped in
					// the loop.
					HashAlgorithm[] hashes = new HashAlgorithm[2];
					try
					{
						if (this.alv)
						{
							hashes[0] = new MD5CryptoServiceProvider();
						}
						if (base.j)
						{
							hashes[1] = new SHA1CryptoServiceProvider();
						}
					}
					catch (Exception)
					{
						//No crash if failed
					}

					byte[][] certificates = new byte[q.c()][];
					
					for (int certIndex = 0; certIndex < q.c(); certIndex++)
					{
						certificates[certIndex] = ((ipm80ep) q.b(certIndex)).ao();
					}

					// Writes the ContentInfo and recipient data to output and returns the stream
					// that encrypts the prefix followed by the body.
					output = this.a(output, prefix, certificates, q.c(), aly, alo, true);
					
					try
					{
						int count;
						byte[] buffer = new byte[0x10000];
						while ((count = amh.ds(buffer)) > 0)
						{
							if (hashes[0] != null) hashes[0].TransformBlock(buffer, 0, count, null, 0);
							if (hashes[1] != null) hashes[1].TransformBlock(buffer, 0, count, null, 0);
							output.c9(buffer, 0, count);
						}
						// The encrypting stream is closed inside this try, so an I/O error while
						// finishing it is also reported as 220.
						output.dq();
					}
					catch (IOException )
					{
						throw new ipm80go(220, "Unable to encrypt stream.");
					}
					
					// The digests are finalised only after all body bytes have passed through
					// TransformBlock.
					if (alv)
					{
						this.amf = ipm80e3.a(hashes[0]);
					}
					if (base.j)
					{
						this.amg = ipm80e3.a(hashes[1]);
					}

				}
                catch (IOException ex)
                {
                	throw new ipm80go(ex);
                }
			}
		}
		
		/// <summary>
		/// Signs amh into ami. A detached multipart/signed message or an opaque signed-data message
		/// is produced, depending on alq.
		/// </summary>
		public override void aa()
		{
			if (base.l)
			{
				base.aa();
			}
			else
			{
				// Throws 222 unless amm is set and amm.ak() is true.
				h();

                // amj gets two ipm80g5 parts. The first part carries either the default text/plain
                // header or the caller's headers through j(t()), and its v() text becomes ama, the
                // header block that is signed together with the body.
                this.amj.g(5);
                this.amj.f("");
                this.amj.u().Add(new ipm80g5());
                this.amj.u().Add(new ipm80g5());
                if (this.p.c() == 0)
                {
                    this.amj.d(0).a(0);
                    this.amj.d(0).c("text/plain");
                    this.amj.d(0).b("charset=\"iso-8859-1\"");
                }
                else
                {
                    this.amj.d(0).a(3);
                    this.amj.d(0).j(t());
                }
                this.ama = this.amj.d(0).v();
                // Both digest flags are cleared; the detached path turns on exactly one to match
                // alz, and the opaque path leaves both off.
                base.j = this.alv = false;

                if (this.alq)
                {
                    this.a(this.amh, this.ami);
                }
                else
                {
                    this.a(this.amh, this.ami, true, true);
                }
			}
		}

        /// <summary>
        /// Writes a detached multipart/signed message. The headers are set up and optionally
        /// written, the digest is started, and the body is streamed through ipm80au, which receives
        /// the boundary, ama, the signing material from amm and this as event sink.
        /// </summary>
        public void a(ipm80a input, ipm80a output)
        {
            String micalg = ipm80cr.ny;
            String boundary = m();

            // alz must equal one of the two digest constants. ipm80h5.aj gives micalg sha1 and
            // sets base.j, ipm80h5.ad gives md5 and sets alv; any other value throws 194.
            if (this.alz.Equals(ipm80h5.aj))
            {
                micalg = "sha1";
                base.j = true;
            }
            else if (this.alz.Equals(ipm80h5.ad))
            {
                micalg = "md5";
                this.alv = true;
            }
            else
            {
                throw new ipm80go(194, "Unrecognized hash algorithm.");
            }

            this.p.Clear();
            this.p.Add(new ipm80ff("MIME-Version", "1.0"));
            this.p.Add(new ipm80ff("Content-Type", "multipart/signed; protocol=\"application/pkcs7-signature\"; micalg=" + micalg + "; boundary=\"" + boundary + "\""));

            // Same IncludeHeaders handling as in z: the headers are written in the clear to output
            // and p is cleared.
            if (this.alu)
            {
                try
                {
                    output.c8(ipm80ca.e(this.t() + "\r\n"));
                    this.p.Clear();
                }
                catch (IOException ex)
                {
                    throw new ipm80go(ex);
                }
            }
            
            // Must run after the flags above are set, since e() starts only the digests whose
            // flags are on.
            e();

            try
            {
                // When alt is set, the certificate chain from amh.ah() is passed along; otherwise
                // null.
                ipm80ep[] chain = this.alt ? this.amm.ah() : null;
                output = new ipm80au(output, ipm80ca.f("--" + boundary), ipm80ca.f(this.ama), this.alv, base.j, this.aml, false, this.als, this.amm.ax(), this.amm.m(), this.amm.ao(), this.alz, this.alp, base.k, chain, this);
            }
            catch (IOException)
            {
                throw new ipm80go(220, "Unable to sign message.");
            }

            try
            {
                int count;
                // This path copies in 4 KiB chunks, not the 64 KiB used elsewhere.
                byte[] buffer = new byte[4096];
                while ((count = input.ds(buffer)) > 0)
                {
                    output.c9(buffer, 0, count);
                }
                output.dq();
            }
            catch (IOException ex)
            {
                throw new ipm80go(ex);
            }

        }

        /// <summary>
        /// Writes opaque signed-data. When writeHeaders is false, p is left as the caller set it;
        /// ab relies on this because it has already placed the enveloped-data headers there.
        /// </summary>
        public void a(ipm80a input, ipm80a output, bool writeHeaders, bool encoderFlag)
        {
            if (writeHeaders)
            {
                this.p.Clear();
                this.p.Add(new ipm80ff("Mime-Version", "1.0"));
                this.p.Add(new ipm80ff("Content-Type", "application/pkcs7-mime; smime-type=signed-data; name=" + "\"smime.p7m\""));
                if (this.alr)
                {
                    this.p.Add(new ipm80ff("Content-Transfer-Encoding", "base64"));
                }
                this.p.Add(new ipm80ff("Content-Disposition", "attachment; filename=" + "\"smime.p7m\""));
            }

            // Outer headers are written to output, which in ab is the encrypting stream; that is
            // why ab clears alu before calling.
            if (this.alu)
            {
                try
                {
                    output.c8(ipm80ca.e(this.t() + "\r\n"));
                    this.p.Clear();
                }
                catch (IOException ex)
                {
                    throw new ipm80go(ex);
                }
            }

            // encoderFlag is passed to ipm80b4 unchanged; ab passes false.
            if (this.alr)
            {
                output = new ipm80b4(output, encoderFlag);
            }

            ipm80ep[] chain = this.alt ? this.amm.ah() : null;
            // ama plus CRLF is signed ahead of the body, so the inner headers become part of the
            // signed content.
            ipm80ib.a(ipm80ca.e(this.ama + "\r\n"), input, output, this.amm.ax(), this.amm.m(), this.amm.ao(), this.alz, this.alp, base.k, chain);
        }
		
		/// <summary>
		/// Signs and then encrypts. The signed-data entity, with its own headers as prefix, becomes
		/// the plaintext of an enveloped-data message, and p ends up holding the outer
		/// enveloped-data headers.
		/// </summary>
		public override void ab()
		{
			if (base.l)
			{
				base.ab();
			}
			else
			{
				// With no caller headers, a 7bit plain-text default is used; otherwise an 8bit
				// Content-Transfer-Encoding is appended to the caller's headers.
				if (p.c() == 0)
				{
                    p.Add(new ipm80ff("Content-Type", "text/plain; charset=\"iso-8859-1\""));
                    p.Add(new ipm80ff("Content-Transfer-Encoding", "7bit"));
				}
				else
				{
                    p.Add(new ipm80ff("Content-Transfer-Encoding", "8bit"));
				}
				
				// ama takes the inner entity's headers, which a(...,false,false) signs together
				// with the body.
				ama = t();
				p.Clear();
                p.Add(new ipm80ff("Mime-Version", "1.0"));
                // These signed-data headers exist only long enough for t() at 713 to turn them
                // into the prefix encrypted ahead of the signed structure.
                p.Add(new ipm80ff("Content-Type", "application/pkcs7-mime; smime-type=signed-data; name=" + "\"smime.p7m\""));
                if (alr)
                {
                    p.Add(new ipm80ff("Content-Transfer-Encoding", "base64"));
                }
                p.Add(new ipm80ff("Content-Disposition", "attachment; filename=" + "\"smime.p7m\""));
				
				byte[][] certificates = new byte[q.c()][];
				
				for (int certIndex = 0; certIndex < q.c(); certIndex++)
				{
					certificates[certIndex] = ((ipm80ep) q.b(certIndex)).ao();
				}
				
				// The recipient check runs after the certificate array is built and before
				// anything is written.
				j();
				byte[] prefix = ipm80cr.b;
				prefix = new ipm80f2().e(ipm80ca.e(t())).e(ipm80cr.l).f();
				p.Clear();
                p.Add(new ipm80ff("Mime-Version", "1.0"));
                p.Add(new ipm80ff("Content-Type", "application/pkcs7-mime; smime-type=enveloped-data; name=" + "\"smime.p7m\""));

                if (alr)
                    p.Add(new ipm80ff("Content-Transfer-Encoding", "base64"));
                p.Add(new ipm80ff("Content-Disposition", "attachment; filename=" + "\"smime.p7m\""));

				// alu is saved and cleared so the nested a(...) call at 748 does not write headers
				// into the encrypted stream; it is restored at 759, which is reached only when
				// nothing between throws.
				bool includeHeaders = alu;
				if (alu)
				{
					alu = false;
					
					try
					{
						ami.c8(ipm80ca.e(t() + "\r\n"));
						p.Clear();
					}
                    catch (IOException ex)
                    {
                    	throw new ipm80go(ex);
                    }
				}
				
				nsoftware.core.j2cs.ipm80a output = this.ami;
				
				if (this.alr)
				{
					// The base64 wrapper is applied to ami directly, outside the encryption layer.
					output = new ipm80b4(ami);
				}
				
				output = this.a(output, prefix, certificates, this.q.c(), this.aly, this.alo, true);
				// Both digest flags are cleared, so no MD5 or SHA-1 result is produced for
				// sign-then-encrypt.
				base.j = alv = false;
				
				this.a(amh, output, false, false);

                try
                {
                    // Closing the encrypting stream after the signed data is written ends the
                    // envelope.
                    output.dq();
                }
                catch (IOException ex)
                {
                	throw new ipm80go(ex);
                }
				
				alu = includeHeaders;
			}
		}

		/// <summary>
		/// Decrypts amh into ami. base.o (ParseInternalHeaders) decides whether inner headers are
		/// split off into p.
		/// </summary>
		public override void ac()
		{
            if (base.l)
            {
                base.ac();
            }
            else
            {
                DecryptStream(base.o);
            }
		}

        /// <summary>
        /// Decrypts amh into ami after the digital-id check. The outer header block is skipped when
        /// alu is set, and when parseHeaders is true, inner headers at the start of the plaintext
        /// are moved into p.
        /// </summary>
        private void DecryptStream(bool parseHeaders)
        {
            this.h();

            try
            {
                // Skips input up to a blank line: an LF followed by LF, or by CR and LF. For "A:
                // b\r\n\r\nDATA", reading stops just before "DATA"; a CR before the first LF is
                // consumed as an ordinary byte.
                if (alu)
                {
                    int current = 0;
                    while ((current = amh.d4()) > -1)
                    {
                        if (current == 10)
                        {
                            current = amh.d4();
                            if (current == 13)
                            {
                                current = amh.d4();
                                if (current == 10)
                                {
                                    break;
                                }
                            }
                            else if (current == 10)
                            {
                                break;
                            }
                        }
                    }
                }

                // l() parses the envelope, recovers the content key and returns a stream that
                // yields plaintext.
                nsoftware.core.j2cs.ipm80a decrypted = this.l();
                byte[] buffer = new byte[0x10000];
                int count;
                while ((count = decrypted.ds(buffer)) > 0)
                {
                    // Only the first chunk read is searched for ipm80cr.m. If it is found past
                    // position 0, the text before it becomes p and output resumes four bytes after
                    // the match; headers that extend beyond that first 64 KiB chunk are passed
                    // through as body.
                    if (parseHeaders)
                    {
                        ipm80f2 chunk = new ipm80f2();
                        chunk.b(buffer, 0, count);
                        int headerEnd = chunk.d(ipm80cr.m);

                        if (headerEnd > 0)
                        {
                            this.p = this.ParseHeaders(ipm80ca.a(chunk.c(0, headerEnd)));
                            this.ami.c8(chunk.d(headerEnd + 4));
                        }
                        else
                        {
                            this.ami.c9(buffer, 0, count);
                        }
                        parseHeaders = false;
                    }
                    else
                    {
                        this.ami.c9(buffer, 0, count);
                    }
                }
            }
            catch (IOException ex)
            {
                throw new ipm80go(ex);
            }
        }

		/// <summary>
		/// Verifies amh into ami through a(input, flag) with flag false.
		/// </summary>
		public override void ad()
		{
            if (base.l)
            {
                base.ad();
            }
            else
            {
                this.a(this.amh, false);
            }
		}

        /// <summary>
        /// Verifies a signed message from input, writes the content to ami, replaces p with the
        /// headers found and sets amn from the certificate the verifier reports.
        /// </summary>
        public void a(ipm80a input, Boolean flag)
        {
                string boundary = "";
                string contentType = "";

                // With IncludeHeaders on and no headers yet, the outer header block is read from
                // amh up to CRLFCRLF, without hashing, to learn the content type.
                if (this.p.c() == 0 && alu)
                    this.b(false);

                // Only the first header whose name ipm80ca.b matches "content-type" is used; if
                // none matches, both strings stay empty and the non-multipart path is taken.
                for (int headerIndex = 0; headerIndex < p.c(); headerIndex++)
                {
                    if (ipm80ca.b((((ipm80ff)p.d(headerIndex)).b()), "content-type"))
                    {
                        contentType = this.GetContentType(((ipm80ff)p.d(headerIndex)).a());
                        boundary = this.GetBoundary(((ipm80ff)p.d(headerIndex)).a());
                        break;
                    }
                }

                byte[] signerCert = this.amn == null ? ipm80cr.b : this.amn.ao();
                ipm80at verifyResult = new ipm80at();
                verifyResult.c = signerCert;
                
                // Without "multipart" the message is treated as opaque signed-data, and when alr
                // is set the input is wrapped in ipm80iq first.
                if (contentType.IndexOf("multipart") == -1)
                {
                    nsoftware.core.j2cs.ipm80a source = input;

                    if (this.alr)
                    {
                        source = new ipm80iq(source);
                    }
                    
                    String headers = ipm80ib.a(source, this.ami, verifyResult, boundary, ((ipm80cr)this).t, this.r, flag, this);

                    // Headers that describe compressed pkcs7-mime content are also kept as raw
                    // text in s.
                    if (headers.IndexOf("application/pkcs7-mime") != -1 && headers.IndexOf("compressed-data") != -1)
                    {
                        this.s = headers;
                    }
                    
                    this.p = this.ParseHeaders(headers);
                }
                else
                {
                    this.p = this.ParseHeaders(ipm80ib.a(input, this.ami, verifyResult, boundary, ((ipm80cr)this).t, this.r, flag, this));

                    // For detached signatures, the digest algorithm the verifier reports selects
                    // which flag is set and which field (amf for MD5, amg for SHA-1) gets the
                    // digest; the other field is set to null.
                    if (verifyResult.b != null)
                    {
                        if (verifyResult.b.Equals(ipm80h5.ad))
                        {
                            this.alv = true;
                            base.j = false;
                            this.amf = verifyResult.a;
                            this.amg = null;
                        }

                        if (verifyResult.b.Equals(ipm80h5.aj))
                        {
                            this.alv = false;
                            base.j = true;
                            this.amg = verifyResult.a;
                            this.amf = null;
                        }
                    }
                }

                this.amn = new ipm80ep(verifyResult.c);
        }

		/// <summary>
		/// Decrypts amh and then verifies the plaintext. The inner headers of the decrypted entity
		/// are read first, and the rest of the stream is given to a(decrypted, false).
		/// </summary>
		public override void ae()
		{
            if (base.l)
            {
                base.ae();
            }
            else
            {
            this.h();

            try
            {
                // Skips outer headers up to a CR LF CR LF sequence, which is stricter than the
                // LF-based check in DecryptStream.
                if (alu)
                {
                    int current = 0;

                    while ((current = amh.d4()) > -1)
                    {
                        if (current == 13)
                        {
                            current = amh.d4();
                            if (current == 10)
                            {
                                current = amh.d4();
                                if (current == 13)
                                {
                                    current = amh.d4();
                                    if (current == 10)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                
                nsoftware.core.j2cs.ipm80a decrypted = this.l();
                ipm80f2 headerBuffer = new ipm80f2();
                // Two bytes are enough because at most two are read at a time.
                byte[] buffer = new byte[2];
                int count;
                // Collects inner header bytes one at a time. A byte equal to ipm80cr.j[0], then
                // one equal to ipm80cr.k[0], then two bytes equal to ipm80cr.l end the block; the
                // first two stay in headerBuffer and the last two are dropped. On any mismatch,
                // the bytes just read are kept as header text.
                while ((count = decrypted.d3(buffer, 0, 1)) > 0)
                {
                    if (buffer[0] == ipm80cr.j[0])
                    {
                        headerBuffer.e((int)buffer[0]);
                        count = decrypted.d3(buffer, 0, 1);
                        
                        if (count <= 0)
                        {
                            break;
                        }

                        if (buffer[0] == ipm80cr.k[0])
                        {
                            headerBuffer.e((int)buffer[0]);
                            count = decrypted.d3(buffer, 0, 2);

                            if (count != 2)
                            {
                                break;
                            }

                            if (ipm80ca.a(buffer, ipm80cr.l))
                            {
                                break;
                            }
                        }
                    }
                    headerBuffer.b(buffer, 0, count);
                }

                // Because p is now non-empty, the verify step does not try to read headers from
                // the stream again.
                p = ParseHeaders(headerBuffer.a());
                a(decrypted, false);
            }
            catch (IOException ex)
            {
                throw new ipm80go(ex);
            }
            }
		}
		
		/// <summary>
		/// Creates an input stream over ame and an in-memory output stream when the caller supplied
		/// none. m and n record which streams were created here, so only those are closed later and
		/// streams supplied by the caller are left open.
		/// </summary>
		protected internal override void af()
		{
            if (base.l)
            {
                base.af();
            }
            else
            {
                base.m = base.n = false;
                if (this.amh == null)
                {
                    this.amh = new nsoftware.core.j2cs.ipm80f(ame);
                    base.m = true;
                }

                if (this.ami == null)
                {
                    this.ami = new nsoftware.core.j2cs.ipm80e();
                    base.n = true;
                }
            }
		}
	
		/// <summary>
		/// Closes only the streams af created. The in-memory output is copied into ame first,
		/// except for operation 8, which produces no output and so leaves ame holding the data it
		/// read. An IOException here becomes ipm80go code 0.
		/// </summary>
		protected internal override void ag()
		{
            if (base.l)
            {
                base.ag();
            }
            else
            {
                try
                {
                    if (base.m)
                    {
                        this.amh.dq();
                        this.amh = null;
                    }

                    if (base.n)
                    {
                        if (this.aln != 8)
                        {
                            this.ame = ((nsoftware.core.j2cs.ipm80e)this.ami).a();
                        }
                        this.ami.dq();
                        this.ami = null;
                    }
                }
                catch (IOException)
                {
                    throw new ipm80go(0, "Error writing data.");
                }
            }
		}

        /// <summary>
        /// Throws 222 unless amm is set and amm.ak() returns true.
        /// </summary>
        protected internal void h()
        {
            if (this.amm == null || !amm.ak())
            {
                throw new ipm80go(222, "No digital id was specified.");
            }
        }
		
		/// <summary>
		/// Counts the certificates in q with a non-empty ai(). Zero, including an empty q, throws
		/// 199.
		/// </summary>
		protected internal void j()
		{
			int usableCount = 0;
			
			for (int certIndex = 0; certIndex < q.c(); certIndex++)
			{
				if (((ipm80ep) q.b(certIndex)).ai().Length > 0)
				{
					usableCount++;
				}
			}

            if (usableCount == 0)
            {
                throw new ipm80go(199, "An encryption certificate was not specified.");
            }
		}

		protected internal String m()
		{
			// The generator is seeded from this instance's hash code; any ipm80go thrown while it
			// is configured is ignored, and the boundary is "boundary" followed by the text of its
			// m() output.
			byte[] seed = ipm80ca.d(GetHashCode());
			ipm80im generator = new ipm80im(null, new object());
			generator.a(seed);
			
			try
			{
				generator.f(1);
				generator.e(2);
			}
            catch (ipm80go)
            {
            }
			return "boundary" + ipm80ca.a(generator.m());
		}
		
		/// <summary>
		/// Replaces aml with a new object on every call and starts the digests whose flags are on.
		/// Any failure becomes code 220.
		/// </summary>
		protected internal void e()
		{
			aml = new ipm80j();
			
			try
			{
				if (alv)
				{
					aml.a();
				}
				if (base.j)
				{
					aml.d();
				}
			}
			catch (Exception ex)
			{
				throw new ipm80go(220, "Unknown crypto error: " + ipm80go.c(ex));
			}
		}

		/// <summary>
		/// Feeds data to each digest started in e(); b(bool) uses it to include raw header bytes in
		/// the hash.
		/// </summary>
		protected internal void b(byte[] data)
		{
			if (alv)
			{
				aml.d(data);
			}
			if (base.j)
			{
				aml.c(data);
			}
		}
		
		/// <summary>
		/// Splits the text on CRLF after ipm80ca.i. A line with a colon starts a new header, with
		/// the name before the first colon and the rest, leading space included, as the value. A
		/// line without a colon is passed to the last header's a(string) as a continuation.
		/// Example: "Subject: hi\r\n there" gives one header whose value is " hi" plus the line "
		/// there".
		/// </summary>
		private nsoftware.core.j2cs.ipm80j ParseHeaders(String text)
		{
			nsoftware.core.j2cs.ipm80j headers = new nsoftware.core.j2cs.ipm80j();
			String[] lines = ipm80ca.c(ipm80ca.i(text), "\r\n");
			
			for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
			{
				int colon = lines[lineIndex].IndexOf(":");
				
				if (colon > -1)
				{
					String name = lines[lineIndex].Substring(0, colon);
					String value = lines[lineIndex].Substring(colon + 1);
					headers.Add(new ipm80ff(name, value));
				}
				else
				{
					((ipm80ff) headers.a()).a(lines[lineIndex]);
				}
			}

			return headers;
		}

		/// <summary>
		/// Returns the text before the first ';', converted through t.a, so "multipart/signed;
		/// boundary=x" gives "multipart/signed". With no ';', the whole value is returned
		/// unchanged.
		/// </summary>
		private String GetContentType(String headerValue)
		{
			ipm80db bytes = new ipm80db(ipm80ca.f(headerValue));
			int separator = bytes.a((byte)';');
			if (separator == -1) return headerValue;
            return ((ipm80cr)this).t.a(bytes.a(0, separator));
		}

		private String GetBoundary(String headerValue)
		{ 
			return GetParameter(headerValue, "boundary");
		}
		
		/// <summary>
		/// Only space and tab count as whitespace; CR and LF do not.
		/// </summary>
		private static Boolean IsWhitespace(char c)
		{
			return c == ' ' || c == '\t';
		}

		/// <summary>
		/// Finds name first as written and then in a lower-cased copy of the value, so a lower-case
		/// name also matches "Boundary". Spaces or tabs may surround '='. A value in quotes runs to
		/// the next quote not preceded by a backslash, with escapes kept; a bare value runs to ';',
		/// space, tab or end of text. Example: 'multipart/signed; micalg=sha1; boundary="abc"'
		/// gives "abc".
		/// </summary>
		private static String GetParameter(String headerValue, String name)
		{
			int start = headerValue.IndexOf(name);
			if (start == -1) start = headerValue.ToLower().IndexOf(name);
			// Returns null when the name is absent, and at 1194 when no '=' follows it.
			if (start == -1) return null;

			start += name.Length;
			Boolean foundEquals = headerValue[start] == '=';
			if (foundEquals) start++;
			
			while (start < headerValue.Length && IsWhitespace(headerValue[start]))
			{
				start++;
				if (!foundEquals && headerValue[start] == '=')
				{
					foundEquals = true;
					start++;
				}
			}

			if (!foundEquals) return null;

			try
			{
				if (headerValue[start] == '"')
				{
					int end = start + 1;

					while ((end = headerValue.IndexOf('"', end)) != -1)
					{
						// An escaped quote such as \" is stepped over, and the search continues
						// for the closing quote.
						if (headerValue[end - 1] != '\\') return ipm80ca.a(headerValue, start + 1, end);
						end++;
					}

				    throw new ipm80go(289, "Could not find MIME separator.");
				}

			    int position = start;

				while (position < headerValue.Length)
				{
					char c = headerValue[position];
					
					if (c == ';' || c == ' ' || c == '\t')
					{
						return ipm80ca.a(headerValue, start, position);
					}
					// A backslash makes the next character part of the value, even if it is ';' or
					// a space.
					if (c == '\\')
					{
						position++;
					}

					position++;
				}

				return ipm80ca.a(headerValue, start);
			}
			catch (Exception)
			{
				throw new ipm80go(289, "Could not find MIME separator.");
			}
		}

        /// <summary>
        /// Reads the header block from amh byte by byte, up to and including the first CR LF CR LF,
        /// optionally feeds those exact bytes to the active digests, and parses them into p.
        /// </summary>
        protected internal void b(Boolean hashHeaders)
        {
            try
            {
                ipm80f2 headerBuffer = new ipm80f2();
                int current = 0;

                while ((current = amh.d4()) > -1)
                {
                    // Each byte of a partial match is appended as it is read; if the sequence
                    // breaks, the byte that broke it is appended at 1266 and scanning goes on.
                    if (current == 13)
                    {
                        headerBuffer.e(current);
                        current = amh.d4();
                        if (current == 10)
                        {
                            headerBuffer.e(current);
                            current = amh.d4();
                            if (current == 13)
                            {
                                headerBuffer.e(current);
                                current = amh.d4();
                                if (current == 10)
                                {
                                    headerBuffer.e(current);
                                    break;
                                }
                            }
                        }
                    }
                    headerBuffer.e((byte)current);
                }

                if (hashHeaders)
                {
                    Byte[] headerBytes = headerBuffer.f();
                    this.b(headerBytes);
                }

                this.p = ParseHeaders(headerBuffer.a());
            }
            catch (IOException ex)
            {
                throw new ipm80go(ex);
            }
        }

		/// <summary>
		/// Parses enveloped data from amh, selects the RecipientInfo meant for the current
		/// certificate, unwraps the content key with amm and returns a stream that decrypts the
		/// content as it is read.
		/// </summary>
		protected internal nsoftware.core.j2cs.ipm80a l()
		{
            String subject = amm.j();
            String serial = amm.w();
            ipm80am serialNumber = null;

			// The recipient to match comes from RecipientCert first, then RecipientCertFile, and
			// otherwise from amm's own serial number, with amm's subject kept. With none of these,
			// 201 is thrown before any input is read.
			if (amc != null && amc.Length > 0)
			{
				ipm80ep recipientCert = new ipm80ep(7, amc, "", "*");
				subject = recipientCert.j();
				serialNumber = new ipm80am(recipientCert.w(), 16);
			}
			else if (amd != null && amd.Length > 0)
			{
				ipm80ep recipientCert = new ipm80ep(6, amd, "", "*");
                subject = recipientCert.j();
				serialNumber = new ipm80am(recipientCert.w(), 16);
			}
			else if (serial != null && serial.Length > 0)
			{
                serialNumber = new ipm80am(serial, 16);
			}
			else
			{
                throw new ipm80go(201, "No recipient info could be matched with this certificate.  Please select another certificate or set the RecipientCert configuration.");
			}

			amh = new ipm80iq(amh);

            try
            {
                ipm80d3 contentInfo = new ipm80d3();
                ipm80hg parser = null;

                try
                {
                    parser = new ipm80hg(this.amh, this.ami);
                    contentInfo.d6(parser);
                }
                catch (Exception)
                {
                    throw new ipm80go(193, "Data is not valid PKCS7 encrypted data.");
                }

                if (!(contentInfo.b.agq is ipm80hx))
                {
                    throw new ipm80go(193, "Data is not encrypted data!");
                }

                ipm80hx envelopedData = (ipm80hx)contentInfo.b.agq;

                if (!envelopedData.c.a.a.Equals(ipm80h5.g))
                {
                    throw new ipm80go(193, "Unrecognized encrypted content type.");
                }

                // Overwrites aly with the message's algorithm, so a later encryption on this
                // instance uses the last algorithm that was decrypted.
                this.aly = envelopedData.c.b.a.a;
                // Only the seven listed algorithm constants are accepted; any other throws 194.
                if (!this.aly.Equals(ipm80h5.ag) && !this.aly.Equals(ipm80h5.ae)
                    && !this.aly.Equals(ipm80h5.af) && !this.aly.Equals(ipm80h5.ai) && !this.aly.Equals(ipm80h5.am) && !this.aly.Equals(ipm80h5.an) && !this.aly.Equals(ipm80h5.ao))
                {
                    throw new ipm80go(194, "Unrecognized encryption algorithm.");
                }

                ipm80ad algorithmParams = envelopedData.c.b.b;
                Byte[] iv = null;
                int effectiveKeyBits = 0;
                // The IV comes directly from the parameters for ag, ai and any algorithm starting
                // with ipm80h5.al. For ae, the parameters are parsed as ipm80g to get both the IV
                // and the effective key bits, and af uses no IV.
                if (this.aly.Equals(ipm80h5.ag) || this.aly.Equals(ipm80h5.ai) || aly.StartsWith(ipm80h5.al))
                {
                    iv = algorithmParams.mp;
                }
                else if (this.aly.Equals(ipm80h5.ae))
                {
                    Byte[] paramBytes = algorithmParams.c();
                    ipm80g rc2Params = new ipm80g();
                    rc2Params.a(paramBytes);
                    iv = rc2Params.b.a;
                    effectiveKeyBits = rc2Params.a();
                }

                if (aly.StartsWith(ipm80h5.al) && iv.Length != 16)
                {
                    throw new ipm80go(192, "Length of initialization vector must be 16.");
                }
                
                if (this.aly.Equals(ipm80h5.ag) && iv.Length != 8)
                {
                    throw new ipm80go(192, "Length of initialization vector must be 8.");
                }

                if (envelopedData.b.a() == 0)
                {
                    throw new ipm80go(192, "No RecipientInfos specified!");
                }

                ipm80dl recipientInfo = null;
                int serialMatchIndex = -1;

                // A recipient whose serial matches and which has at least one issuer RDN set whose
                // attribute values all occur somewhere in subject is taken at once. The values are
                // checked by substring search, not equality.
                for (int recipientIndex = 0; recipientIndex < envelopedData.b.a(); recipientIndex++)
                {
                    Byte[] serialBytes = envelopedData.b.a(recipientIndex).b.b.a;
                    String recipientSerial = new ipm80am(1, serialBytes).l();

                    if (ipm80ib.a(recipientSerial, serialNumber.l()))
                    {
                        // Updated on every serial match, so when no issuer matches, the last
                        // recipient with a matching serial is used.
                        serialMatchIndex = recipientIndex;
                        Boolean issuerMatches = false;
                        nsoftware.core.j2cs.ipm80j rdnSets = envelopedData.b.a(recipientIndex).b.a.a.agn;
                        
                        for (int rdnIndex = 0; rdnIndex < rdnSets.c(); rdnIndex++)
                        {
                            ipm80ei rdnSet = (ipm80ei) rdnSets.d(rdnIndex);
                            nsoftware.core.j2cs.ipm80j attributes = rdnSet.agm;

                            // An RDN set with no attributes never counts as a match.
                            Boolean setMatches = attributes.c() > 0;
                            
                            for (int attributeIndex = 0; attributeIndex < attributes.c(); attributeIndex++)
                            {
                                ipm80d7 attribute = (ipm80d7) attributes.d(attributeIndex);
                                String attributeValue = ipm80ca.b(attribute.b.mp);
                                
                                if (subject.IndexOf(attributeValue) == -1)
                                    setMatches = false;
                            }

                            issuerMatches |= setMatches;
                        }

                        if (issuerMatches)
                        {
                            recipientInfo = envelopedData.b.a(recipientIndex);
                            break;
                        }
                    }
                }

                // Two recipients with the same serial: the one whose issuer matches wins; if
                // neither matches, the later one is used.
                if (recipientInfo == null && serialMatchIndex != -1)
                    recipientInfo = envelopedData.b.a(serialMatchIndex);

                if (recipientInfo == null)
                {
                    throw new ipm80go(201, "This certificate cannot be used to decrypt this message. Please try another certificate.");
                }

                // Key transport must be ipm80h5.c, the constant a(...) writes for each recipient
                // at 1525.
                if (!recipientInfo.c.a.a.Equals(ipm80h5.c))
                {
                    throw new ipm80go(194, "Unrecognized secret key encryption algorithm. Please use RSA.");
                }

                Byte[] encryptedKey = recipientInfo.d.a;
                Byte[] contentKey = ipm80aw.a(encryptedKey, this.amm.m(), this.amm.ax());

                // ipm80hy reads the remaining encrypted content from amh through the parser's b()
                // value; the matching cipher stream is stacked on top of it.
                nsoftware.core.j2cs.ipm80a decrypted = new ipm80hy(amh, parser.b());
                if (aly.Equals(ipm80h5.ag))
                {
                    decrypted = new ipm80b6(decrypted, contentKey, iv);
                }
                else if (aly.Equals(ipm80h5.ae))
                {
                    decrypted = new ipm80d0(decrypted, contentKey, iv, effectiveKeyBits);
                }
                else if (aly.Equals(ipm80h5.ai))
                {
                    decrypted = new ipm80es(decrypted, contentKey, iv);
                }
                else if (aly.Equals(ipm80h5.af))
                {
                    decrypted = new ipm80a4(decrypted, contentKey);
                }
                else if (aly.StartsWith(ipm80h5.al))
                {
                    decrypted = new ipm80fk(decrypted, contentKey, iv);
                }

                return decrypted;
            }
            catch (Exception ex)
            {
                // The 201 and 193 errors raised inside this try also reach callers as ipm80cf code
                // 192; only the 201 at 1307 keeps its own code.
                String message = "Unable to decrypt message: " + ipm80go.c(ex);
                throw new ipm80cf(192, message);
            }
		}

		/// <summary>
		/// Builds the PKCS#7 envelope for certificateCount recipients. A random IV and content key
		/// are generated, the key is encrypted to each certificate's public key, and the
		/// ContentInfo is written to output. The returned stream encrypts prefix first and then
		/// whatever the caller writes.
		/// </summary>
		protected internal nsoftware.core.j2cs.ipm80a a(nsoftware.core.j2cs.ipm80a output, Byte[] prefix, Byte[][] certificates, Int32 certificateCount, String algorithm, Int32 keySize, Boolean flag)
		{
            ipm80f5[] parsedCerts = new ipm80f5[certificateCount];
            ipm80hq[] publicKeys = new ipm80hq[certificateCount];

            for (int certIndex = 0; certIndex < certificateCount; certIndex++)
            {
                if (certificates[certIndex] == null || certificates[certIndex].Length == 0)
                {
                    // Certificate positions in the message are counted from 1, so an empty first
                    // entry gives "Certificate 1 was null."
                    throw new ipm80go(202, "Certificate " + (certIndex + 1) + " was null.");
                }

                parsedCerts[certIndex] = new ipm80f5();
                parsedCerts[certIndex].a(certificates[certIndex]);
                publicKeys[certIndex] = (ipm80hq) parsedCerts[certIndex].a.g.c;
            }

            // The IV size follows aly and not the algorithm argument: 16 bytes for algorithms
            // starting with ipm80h5.al, otherwise 8. Callers pass aly, so the two agree.
            Byte[] iv = new Byte[aly.StartsWith(ipm80h5.al) ? 16 : 8];
            Byte[][] encryptedKeys = new Byte[certificateCount][];

            // Key size is fixed for ag (192), ai (64) and af (128); other algorithms use the
            // keySize passed in, normally alo.
            if (algorithm.Equals(ipm80h5.ag))
            {
                keySize = 192;
            }
            else if (algorithm.Equals(ipm80h5.ai))
            {
                keySize = 64;
            }
            else if (algorithm.Equals(ipm80h5.af))
            {
                keySize = 128;
            }

            // Example: 128 gives a 16-byte content key, while 100 fails with 194.
            if (keySize % 8 != 0)
            {
                throw new ipm80go(194, "Illegal encryption key size.");
            }

            Byte[] contentKey = new Byte[keySize / 8];
            ipm80ev random = new ipm80ev();
            random.a(iv);
            random.a(contentKey);

            for (int certIndex = 0; certIndex < certificateCount; certIndex++)
            {
                // Each recipient gets its own encryption of the same content key, using the two
                // components of that certificate's ipm80hq key.
                encryptedKeys[certIndex] = ipm80aw.a(contentKey, publicKeys[certIndex].a.a, publicKeys[certIndex].b.a, false);
            }

            ipm80d3 contentInfo = new ipm80d3();
            contentInfo.a.a = ipm80h5.h;
            ipm80hx envelopedData = new ipm80hx();
            envelopedData.a.a = 0;

            for (int certIndex = 0; certIndex < certificateCount; certIndex++)
            {
                ipm80dl recipientInfo = new ipm80dl();
                recipientInfo.d.a = encryptedKeys[certIndex];
                recipientInfo.a.a = 0;
                // The certificate's a.d and a.b are stored as b.a and b.b, the issuer and serial
                // pair that l() and i() read back.
                recipientInfo.b.a = parsedCerts[certIndex].a.d;
                recipientInfo.b.b = parsedCerts[certIndex].a.b;
                recipientInfo.c.a.a = ipm80h5.c;
                recipientInfo.c.a.a = ipm80h5.c;
                recipientInfo.c.b = new ipm80ex();
                recipientInfo.a.a = 0;
                envelopedData.b.a(recipientInfo);
            }

            envelopedData.c.a.a = ipm80h5.g;
            envelopedData.c.b.a.a = algorithm;
            ipm80ad algorithmParams = null;

            // ae records the IV and keySize in ipm80g parameters, which l() later reads back as
            // the effective key bits. af gets b.a(false) in place of parameters, and all others
            // get the IV alone.
            if (algorithm.Equals(ipm80h5.ae))
            {
                algorithmParams = new ipm80g();
                ((ipm80g) algorithmParams).b.a = iv;
                ((ipm80g) algorithmParams).a(keySize);
            }
            else
            {
                algorithmParams = new ipm80df(iv);
            }

            if (algorithm.Equals(ipm80h5.af))
            {
                envelopedData.c.b.b.a(false);
            }
            else
            {
                envelopedData.c.b.b = algorithmParams;
            }

            contentInfo.b.agq = envelopedData;

            try
            {
                // The ContentInfo is written before the cipher is chosen, so an unsupported
                // algorithm at 1593 is rejected after this header is already in output.
                output.c8(contentInfo.c());
            }
            catch (IOException)
            {
                throw new ipm80go(0, "Unable to write to stream");
            }

            nsoftware.core.j2cs.ipm80a encryptor = null;
            try
            {
                // Content bytes from the encryptor go through ipm80bb, which is built with
                // contentInfo.mr and the caller's flag.
                output = new ipm80bb(160, output, contentInfo.mr, flag);
                if (aly.Equals(ipm80h5.ag))
                {
                    encryptor = new ipm80dp(output, contentKey, iv, prefix);
                }
                else if (aly.Equals(ipm80h5.ae))
                {
                    encryptor = new ipm80gs(output, contentKey, iv, keySize, prefix);
                }
                else if (aly.Equals(ipm80h5.ai))
                {
                    encryptor = new ipm80fa(output, contentKey, iv, prefix);
                }
                else if (aly.Equals(ipm80h5.af))
                {
                    encryptor = new ipm80e6(output, contentKey, prefix);
                }
                else if (aly.StartsWith(ipm80h5.al))
                {
                    encryptor = new ipm80ho(output, contentKey, iv, prefix);
                }
                else
                {
                    throw new ipm80go(194, "Unsupported symmetric algorithm " + algorithm);
                }
            }
            catch (IOException)
            {
                throw new ipm80go(220, "Unable to encrypt data");
            }
            return encryptor;
        }

        /// <summary>
        /// Forwards events from the signing and verifying helpers to the owner, when it listens.
        /// </summary>
        public override void d1(int code, String message)
        {
            if (eventListener != null) eventListener.d1(code, message);
        }

        /// <summary>
        /// Raised by i() once per RecipientInfo; forwarded only when the owner implements
        /// ISmimeEvents.
        /// </summary>
        public void ah(string issuer, string serialNumber)
        {
            if (eventListener != null) eventListener.ah(issuer, serialNumber);
        }
    }
}
