// Stand-in for Aspose.Pdf (not served): signature kinds holding the signer's certificate from a .pfx file.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using PdfSharp.Pdf.Signatures;
namespace Aspose.Pdf.Forms
{
    /// <summary>A signer certificate with its private key; every kind signs as a detached CMS (SHA-256).</summary>
    public abstract class Signature
    {
        internal X509Certificate2 Certificate { get; }

        protected Signature(string pfx, string password)
        {
            Certificate = X509CertificateLoader.LoadPkcs12FromFile(pfx, password);
        }

        internal IDigitalSigner CreateSigner()
        {
            return new CmsDigitalSigner(Certificate);
        }
    }

    /// <summary>
    /// PKCS1 and PKCS7 sign here exactly as PKCS7Detached does, as a detached SHA-256 CMS. In
    /// Aspose, each of these kinds writes its own signature format.
    /// </summary>
    public class PKCS1 : Signature { public PKCS1(string pfx, string password) : base(pfx, password) { } }
    public class PKCS7 : Signature { public PKCS7(string pfx, string password) : base(pfx, password) { } }
    public class PKCS7Detached : Signature { public PKCS7Detached(string pfx, string password) : base(pfx, password) { } }

    /// <summary>PDFsharp signer that makes a detached CMS over the bytes of the /ByteRange.</summary>
    internal sealed class CmsDigitalSigner : IDigitalSigner
    {
        private readonly X509Certificate2 certificate;

        internal CmsDigitalSigner(X509Certificate2 certificate)
        {
            this.certificate = certificate;
        }

        public string CertificateName => certificate.GetNameInfo(X509NameType.SimpleName, false);

        public Task<int> GetSignatureSizeAsync()
        {
            return Task.FromResult(Sign(new byte[1]).Length + 1024);
        }

        public Task<byte[]> GetSignatureAsync(Stream stream)
        {
            using (MemoryStream data = new MemoryStream())
            {
                stream.Position = 0;
                byte[] buffer = new byte[81920];
                for (int n = stream.Read(buffer, 0, buffer.Length); n > 0; n = stream.Read(buffer, 0, buffer.Length))
                    data.Write(buffer, 0, n);
                return Task.FromResult(Sign(data.ToArray()));
            }
        }

        private byte[] Sign(byte[] data)
        {
            SignedCms cms = new SignedCms(new ContentInfo(data), true);
            CmsSigner signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, certificate)
            {
                DigestAlgorithm = new Oid("2.16.840.1.101.3.4.2.1"),
                IncludeOption = X509IncludeOption.EndCertOnly
            };
            signer.SignedAttributes.Add(new Pkcs9SigningTime(DateTime.UtcNow));
            cms.ComputeSignature(signer, true);
            return cms.Encode();
        }
    }
}
