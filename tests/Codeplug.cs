using System;
using System.IO;
using Pritatro.CommonTool.CPService;
using Pritatro.CommonTool.DL;

namespace BL.Nome.Tests
{
    // Opens the shipped layout as the example does, and names its fields.
    internal static class Codeplug
    {
        public const string Ergo = "/root/ErgoInfoBlock/";
        public const string Writable = "/root/ErgoInfoBlock/ErgoWritableBlock/";
        public const string Dyn = "/root/DynamicBlock/";
        public const string Freq = "/root/ModelBlock/FrequencyBlock/";
        public const string Chan = "/root/DynamicBlock/ChannelBlock/";

        public static Document Open(string model = "NMA4", string firmware = "R02.01.00") =>
            Document.Open(Path.Combine(AppContext.BaseDirectory, "NomeLayout.xml"),
                new RadioInfor(model, CPServiceFactory.CpModelInfor.GetVersion(model), firmware));

        public static Field At(this Document document, string path) => (Field)document.Root.GetField(path);

        // A user's edit; false when it was undone.
        public static bool Set(this Document document, string path, string value) => document.Edit(document.At(path), value);

        // A plain assignment, as a value read from the radio: it runs nothing.
        public static void Put(this Document document, string path, string value) => document.At(path).Text = value;

        public static string Get(this Document document, string path) => document.At(path).Text;

        public static int Index(this Document document, string path) => ((ListField)document.At(path)).AbsIndex;

        public static void PutIndex(this Document document, string path, int index) => ((ListField)document.At(path)).AbsIndex = index;
    }
}
