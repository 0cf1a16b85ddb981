/*
 * Holds tactics data as one XML tree whose root has an element per layout token, and converts it
 * between the binary file and Tactics.xml in a folder. The properties read their table rows from
 * that shared tree. WriteToBinary emits the root's children in document order, so that order must
 * match Layout.
 */
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace BinXmlConverter.Classes;

public class TacticsPackage(XElement data) {
    /// <summary>
    /// The bare i between EnchantStats and SameTypeGroups is a single top-level Int32, not a table.
    /// </summary>
    private const string Layout = "Tactics[u i i i h h b b b b] Explains[u u w64 w512] EnchantItems[u i i u] EnchantStats[i Stats[i i i i i i i]] i SameTypeGroups[i Corrects[i f]] TranscendInfos[i Infos[i i i i i i i i i u u]] TranscendEvos[u UseTypes[i Materials[i u u]]] ExpDigimonGroups[u Exps[i u]]";

    private readonly XElement data = data;
    public XElement[] Tactics => Rows();
    public XElement[] Explains => Rows();
    public XElement[] EnchantItems => Rows();
    public XElement[] EnchantStats => Rows();
    public XElement[] SameTypeGroups => Rows();
    public XElement[] TranscendInfos => Rows();
    public XElement[] TranscendEvos => Rows();
    public XElement[] ExpDigimonGroups => Rows();

    /// <summary>
    /// CallerMemberName supplies the calling property's name, so Tactics returns the rows of the
    /// Tactics element. If that element is missing, Element returns null and this throws.
    /// </summary>
    private XElement[] Rows([CallerMemberName] string table = "") => data.Element(table).Elements().ToArray();

    public static TacticsPackage ReadFromBinary(string path) =>
        new(new XElement("TacticsData", BinTable.Read(new(new MemoryStream(File.ReadAllBytes(path))), Layout)));

    public static void ExportToXml(string folder, TacticsPackage tactics) => tactics.data.Save(Path.Combine(folder, "Tactics.xml"));

    public static TacticsPackage ImportFromXml(string folder) => new(XElement.Load(Path.Combine(folder, "Tactics.xml")));

    public static void WriteToBinary(string path, TacticsPackage tactics) {
        using var writer = new BinaryWriter(File.Create(path));
        BinTable.Write(writer, tactics.data.Elements());
    }
}
