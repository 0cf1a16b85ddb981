/*
 * Reads five talk tables from one binary file into row arrays, saves each array to its own XML
 * file, and reverses both steps. The tables are positional, so every tuple and params array must
 * follow Layout's order.
 */
using System.Xml.Linq;
using Rows = System.Xml.Linq.XElement[];

namespace BinXmlConverter.Classes;

public static class TalkPackage {
    private const string Layout = "TalkDigimon[u u h w100 w100 h] TalkEvent[u u w200] TalkMessage[u u u w16 w256 u] TalkTip[u w200] TalkLoadingTip[u w200 u]";

    public static (Rows, Rows, Rows, Rows, Rows) ReadFromBinary(string path) =>
        ToTuple(BinTable.Read(new(new MemoryStream(File.ReadAllBytes(path))), Layout));

    public static void ExportToXml(string digimonXml, string eventXml, string messageXml, string tipXml, string loadingTipXml, params Rows[] tables) {
        // Zip pairs paths with tables by position and stops at the shorter sequence. Each root
        // element is named after its file name without the extension.
        foreach (var (path, rows) in new[] { digimonXml, eventXml, messageXml, tipXml, loadingTipXml }.Zip(tables))
            new XElement(Path.GetFileNameWithoutExtension(path), rows).Save(path);
    }

    public static (Rows, Rows, Rows, Rows, Rows) ImportFromXml(params string[] paths) =>
        ToTuple(paths.Select(path => XElement.Load(path)));

    public static void WriteToBinary(string path, params Rows[] tables) {
        using var writer = new BinaryWriter(File.Create(path));
        // Table matches no scalar code and doesn't start with w, so BinTable writes a row count
        // and then the rows.
        BinTable.Write(writer, tables.Select(rows => new XElement("Table", rows)));
    }

    private static (Rows, Rows, Rows, Rows, Rows) ToTuple(IEnumerable<XElement> tables) {
        var rows = tables.Select(table => table.Elements().ToArray()).ToArray();
        return (rows[0], rows[1], rows[2], rows[3], rows[4]);
    }
}
