using System.Text;

namespace BraleRa.Tests;

/// <summary>Small job folders in the design program's formats (BOM.OUT, DT_METHD.SIZ, the *_FAB.INI files).</summary>
static class JobFiles
{
    public static string NewFolder(string name = "ABC12345_Shop")
    {
        var dir = Path.Combine(Path.GetTempPath(), "braleratests-" + Guid.NewGuid().ToString("N")[..8], name);
        Directory.CreateDirectory(dir);
        return dir;
    }

    static string Rigid(int q, string mark, string desc, string part, string length, double w, double c) =>
        $"{q,6} {mark,-8}{desc,-13}{part,-16}{length,8} {w,9:0.0}{c,10:0.00}";

    static string Sheet(int q, string mark, string desc, string part, string color, string pitch, string length, double w, double c) =>
        $"{q,6} {mark,-8}{desc,-13}{part,-10}{color,-3}{pitch,15}{length,9} {w,8:0.0}{c,9:0.00}";

    /// <summary>An imperial BOM.OUT with a rigid-frame page (2 parts) and a sheeting page (2 parts, 2 colours).</summary>
    public static void WriteBom(string dir)
    {
        string[] lines =
        [
            "                         BILL OF MATERIALS",
            " ABC12345    SHOP BUILDING    2024-01-15 10:30",
            "",
            "  1.RIGID FRAMES & ENDWALL FRAMES",
            "  ------------------------------",
            "   QTY  MARK    DESCRIPTION  PART               LENGTH    WEIGHT      COST",
            "",
            "",
            Rigid(2, "RF1", "Rafter", "W12x26", "20'6\"", 1066.0, 1250.0),
            Rigid(4, "C1", "Column", "W10x22", "14'0\"", 1232.0, 1480.5),
            " ------------------------------------------------------------------------",
            "",
            "  4.ROOF & WALL SHEETING",
            "  ----------------------",
            "   QTY  MARK    DESCRIPTION  PART      CLR          PITCH    LENGTH  WEIGHT     COST",
            "",
            "",
            Sheet(20, "R1", "Roof Panel", "26GA PBR", "GW", "1.000", "20'6\"", 512.0, 900.0),
            Sheet(30, "W1", "Wall Panel", "26GA PBR", "LS", "", "14'0\"", 520.0, 840.0),
            "Colors",
            "------",
            " GW - Galvalume",
            " LS - Light Stone",
            "",
            " ------------------------------------------------------------------------",
        ];
        File.WriteAllText(Path.Combine(dir, "BOM.OUT"), string.Join("\r\n", lines) + "\r\n");
        File.WriteAllText(Path.Combine(dir, "DT_METHD.SIZ"), " 'Imperial' .. 21 Units\r\n");
    }

    /// <summary>The four fabrication files: one built-up rafter web in ASM_FAB, a punched girt web in CZE_FAB.</summary>
    public static void WriteFabInis(string dir)
    {
        const string job = "[JOB]\nId=ABC12345\nPath=C:\\Jobs\\ABC12345\n";
        Write(dir, "ASM_FAB.INI", job + "\n[PIECE:RF1-1]\nShape=W\nDetail=R\nQuan=2\n\n[RF1-1:W1]\nMark=W1\nQuan=1\nType=WB\nWidth=12\nThick=0.25\nLength=240\nWeight=255\n");
        Write(dir, "CZE_FAB.INI", job + "\n[PIECE:G1]\nShape=Z\nQuan=10\n\n[G1:W1]\nMark=G1\nQuan=1\nType=WB\nWidth=8\nThick=0.06\nLength=246\nWeight=60\nHoleType1=WB\nHoleLoc1_1=2.5\nHoleLoc1_2=243.5\n");
        Write(dir, "INT_FAB.INI", job);
        Write(dir, "WIND_FAB.INI", job);
    }

    static void Write(string dir, string name, string text) =>
        File.WriteAllText(Path.Combine(dir, name), text.Replace("\n", "\r\n"), Encoding.ASCII);
}
