/*
 * Converts binary data to XML elements and back, following a layout string. Read consumes the
 * reader in token order. Write re-emits the bytes by element name, so the tree must keep the names
 * and order that Read gave it.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace BinXmlConverter.Classes;

internal static class BinTable {
    /// <summary>
    /// Each token is a word, optionally followed by a bracketed sub-layout. The balancing group d
    /// lets brackets nest, so A[i B[u]] yields A with the inner layout i B[u].
    /// </summary>
    internal static XElement[] Read(BinaryReader reader, string layout) =>
        Regex.Matches(layout, @"(\w+)(?:\[((?:[^\[\]]|\[(?<d>)|\](?<-d>))*)\])?").Select(m => new XElement(m.Groups[1].Value, m.Groups[1].Value switch {
            _ when m.Groups[2].Success => Enumerable.Range(0, reader.ReadInt32()).Select(_ => new XElement("Row", Read(reader, m.Groups[2].Value))).ToArray(),
            "i" => reader.ReadInt32(),
            "u" => reader.ReadUInt32(),
            "h" => reader.ReadUInt16(),
            "b" => reader.ReadByte(),
            "f" => reader.ReadSingle(),
            var text => Encoding.Unicode.GetString(reader.ReadBytes(int.Parse(text[1..]) * 2)).Split('\0')[0]
        })).ToArray();

    /// <summary>
    /// A name starting with w is a string of N UTF-16 characters, padded with nulls or cut to N. A
    /// name that matches no scalar code is written as an Int32 row count followed by each row's
    /// fields.
    /// </summary>
    internal static void Write(BinaryWriter writer, IEnumerable<XElement> fields) {
        foreach (var e in fields) {
            var name = e.Name.LocalName;
            if (name == "i") writer.Write((int)e);
            else if (name == "u") writer.Write((uint)e);
            else if (name == "h") writer.Write((ushort)(uint)e);
            else if (name == "b") writer.Write((byte)(uint)e);
            else if (name == "f") writer.Write((float)e);
            else if (name[0] == 'w') writer.Write(Encoding.Unicode.GetBytes(e.Value.PadRight(int.Parse(name[1..]), '\0')[..int.Parse(name[1..])]));
            else {
                writer.Write(e.Elements().Count());
                foreach (var row in e.Elements()) Write(writer, row.Elements());
            }
        }
    }
}
