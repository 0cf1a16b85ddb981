/*
 * Round-trips two binary data tables through XML to check that the converter keeps them intact.
 * Main reads Talk.bin and Tactics.bin from DATA under a root folder, exports each to XML, imports
 * that XML back, and writes new binaries under BIN. It then compares the original and rewritten
 * bytes and prints record counts and the first differing offset. Each export must finish before
 * its import, since the import reads the files the export just wrote.
 */
using System;
using System.IO;
using BinXmlConverter.Classes;

internal class Program {
    private static void Main(string[] args) {
        // The root folder comes from the first argument, or else a fixed default folder.
        var root = args.Length > 0 ? args[0] : @"C:\GDMO\BDMO\DProject_vs2022\Tool\BinXmlConverter2\bin\Debug\net8.0-windows";
        var talkBin = Path.Combine(root, "DATA", "Talk.bin");
        var talkXml = Path.Combine(root, "XML", "Talk");
        var tacBin = Path.Combine(root, "DATA", "Tactics.bin");
        var tacXml = Path.Combine(root, "XML", "Tactics");
        var tacOutBin = Path.Combine(root, "BIN", "Tactics.bin");

        // The five tuple items line up with the five XML files, in the same order in export,
        // import and write.
        var talk = TalkPackage.ReadFromBinary(talkBin);
        TalkPackage.ExportToXml(
            Path.Combine(talkXml, "TalkDigimon.xml"),
            Path.Combine(talkXml, "TalkEvent.xml"),
            Path.Combine(talkXml, "TalkMessage.xml"),
            Path.Combine(talkXml, "TalkTip.xml"),
            Path.Combine(talkXml, "TalkLoadingTip.xml"),
            talk.Item1,
            talk.Item2,
            talk.Item3,
            talk.Item4,
            talk.Item5);

        var talkImport = TalkPackage.ImportFromXml(
            Path.Combine(talkXml, "TalkDigimon.xml"),
            Path.Combine(talkXml, "TalkEvent.xml"),
            Path.Combine(talkXml, "TalkMessage.xml"),
            Path.Combine(talkXml, "TalkTip.xml"),
            Path.Combine(talkXml, "TalkLoadingTip.xml"));

        var talkOut = Path.Combine(root, "BIN", "Talk.bin");
        TalkPackage.WriteToBinary(talkOut, talkImport.Item1, talkImport.Item2, talkImport.Item3, talkImport.Item4, talkImport.Item5);

        var tactics = TacticsPackage.ReadFromBinary(tacBin);
        TacticsPackage.ExportToXml(tacXml, tactics);
        var tacticsImport = TacticsPackage.ImportFromXml(tacXml);
        TacticsPackage.WriteToBinary(tacOutBin, tacticsImport);

        // The files are read back from disk, so the comparison covers exactly what WriteToBinary
        // produced.
        var talkOrig = File.ReadAllBytes(talkBin);
        var talkNew = File.ReadAllBytes(talkOut);
        var tacOrig = File.ReadAllBytes(tacBin);
        var tacNew = File.ReadAllBytes(tacOutBin);

        System.Console.WriteLine($"TalkCounts={talk.Item1.Length},{talk.Item2.Length},{talk.Item3.Length},{talk.Item4.Length},{talk.Item5.Length}");
        // A firstDiff of -1 means the rewritten file matches the original byte for byte.
        System.Console.WriteLine($"TalkRoundtrip=len:{talkOrig.Length}/{talkNew.Length},firstDiff:{FirstDiff(talkOrig, talkNew)}");
        System.Console.WriteLine($"TacticsCounts={tactics.Tactics.Length},{tactics.Explains.Length},{tactics.EnchantItems.Length},{tactics.EnchantStats.Length},{tactics.SameTypeGroups.Length},{tactics.TranscendInfos.Length},{tactics.TranscendEvos.Length},{tactics.ExpDigimonGroups.Length}");
        System.Console.WriteLine($"TacticsRoundtrip=len:{tacOrig.Length}/{tacNew.Length},firstDiff:{FirstDiff(tacOrig, tacNew)}");
    }

    /// <summary>
    /// Gives -1 for identical arrays, or the shorter length when one array is a prefix of the
    /// other. For example, {1,2,3} against {1,2} gives 2, and {1,2} against {1,3} gives 1.
    /// </summary>
    internal static int FirstDiff(byte[] a, byte[] b) {
        var n = Math.Min(a.Length, b.Length);
        for (var i = 0; i < n; i++) {
            if (a[i] != b[i]) return i;
        }
        return a.Length == b.Length ? -1 : n;
    }
}
