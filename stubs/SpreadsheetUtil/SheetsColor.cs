// Stands in for the Google Sheets wrapper's SheetsColor (SpreadsheetUtil), which here keeps
// spreadsheets as local .xlsx files: the named fill colours the writers pass to Format.
namespace SpreadsheetUtil;

public sealed class SheetsColor
{
    private SheetsColor(byte red, byte green, byte blue)
    {
        R = red;
        G = green;
        B = blue;
    }

    public byte R { get; }
    public byte G { get; }
    public byte B { get; }

    /// <summary>True when white text reads better than black on this fill.</summary>
    public bool IsDark => 0.299 * R + 0.587 * G + 0.114 * B < 128;

    public static readonly SheetsColor White = new(0xFF, 0xFF, 0xFF);
    public static readonly SheetsColor Black = new(0x00, 0x00, 0x00);

    // 004 assembly sheets
    public static readonly SheetsColor Header1 = new(0xB7, 0xB7, 0xB7);
    public static readonly SheetsColor HeaderAssembly = new(0xD9, 0xD9, 0xD9);

    // 006 job details
    public static readonly SheetsColor Blue = new(0x11, 0x55, 0xCC);
    public static readonly SheetsColor LightBlue = new(0xCF, 0xE2, 0xF3);
    public static readonly SheetsColor LightPurple = new(0xD9, 0xD2, 0xE9);
    public static readonly SheetsColor LightGreen = new(0xD9, 0xEA, 0xD3);
    public static readonly SheetsColor LightGrey = new(0xEF, 0xEF, 0xEF);
    public static readonly SheetsColor LightOrange = new(0xFC, 0xE5, 0xCD);
    public static readonly SheetsColor LightCyan = new(0xD0, 0xE0, 0xE3);
    public static readonly SheetsColor MediumGreen = new(0xB6, 0xD7, 0xA8);
    public static readonly SheetsColor MediumOrange = new(0xF9, 0xCB, 0x9C);

    // 007 job details and assembly sheets
    public static readonly SheetsColor Red = new(0xCC, 0x00, 0x00);
    public static readonly SheetsColor Orange = new(0xFF, 0x99, 0x00);
    public static readonly SheetsColor OrangeDark = new(0xE6, 0x91, 0x38);
    public static readonly SheetsColor GreenShamrock = new(0x33, 0xCC, 0x99);
    public static readonly SheetsColor ShamrockDarkGreen = new(0x1E, 0x7B, 0x4F);
    public static readonly SheetsColor Cardnial = new(0xC4, 0x1E, 0x3A);
    public static readonly SheetsColor BlueMarinner = new(0x28, 0x6A, 0xCD);
    public static readonly SheetsColor GreyPale = new(0xF3, 0xF3, 0xF3);
    public static readonly SheetsColor Gray = new(0xB7, 0xB7, 0xB7);
    public static readonly SheetsColor LightGray = new(0xD9, 0xD9, 0xD9);
}
