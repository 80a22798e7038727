// Stand-in for Aspose.Pdf (not served): only the members that the plug-in calls, written from its callers.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace Aspose.Pdf.Facades
{
    public enum FieldType { Text, ComboBox, ListBox, Radio, CheckBox, PushButton, MultiLineText, Barcode, InvalidNameOrType, Signature, Image, Numeric, DateTime }
    public sealed class FormFieldFacade { public System.Drawing.Rectangle Box { get; set; } public int PageNumber { get; set; } }
    public sealed class Form : IDisposable
    {
        public Form(Aspose.Pdf.Document document) => throw null;
        public Form(string srcFileName) => throw null;
        public string[] FieldNames => throw null;
        public string GetField(string fieldName) => throw null;
        public FieldType GetFieldType(string fieldName) => throw null;
        public FormFieldFacade GetFieldFacade(string fieldName) => throw null;
        public bool FillField(string fieldName, string fieldValue) => throw null;
        public void FlattenAllFields() => throw null;
        public void FlattenField(string fieldName) => throw null;
        public void Save() => throw null;
        public void Save(string destFile) => throw null;
        public void Close() => throw null;
        public void Dispose() => throw null;
    }
}
