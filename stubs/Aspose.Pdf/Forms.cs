// Stand-in for Aspose.Pdf (not served): only the members that the plug-in calls, written from its callers.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace Aspose.Pdf.Forms
{
    public abstract class Signature { }
    public class PKCS1 : Signature { public PKCS1(string pfx, string password) => throw null; }
    public class PKCS7 : Signature { public PKCS7(string pfx, string password) => throw null; }
    public class PKCS7Detached : Signature { public PKCS7Detached(string pfx, string password) => throw null; }
}
