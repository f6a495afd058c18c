/*
 * Lists the paper sizes on offer, each with a display label and a PaperSize attribute giving two
 * dimensions in the same order as the label.
 */
using System.ComponentModel.DataAnnotations;

namespace BraleRa.Wpf.Enums
{
    public enum PaperSize
    {
        /// <summary>
        /// Each size appears twice, once with its dimensions in each order, and the label and the
        /// attribute swap them together. A new member needs both attributes kept in step.
        /// </summary>
        [Display(Name = "Letter 11 x 8.5")]
        [PaperSize(11f, 8.5f)]
        Letter11X8P5,

        [Display(Name = "Letter 8.5 x 11")]
        [PaperSize(8.5f, 11f)]
        Letter8P5X11,

        [Display(Name = "Tabloid 17 x 11")]
        [PaperSize(17f, 11f)]
        Tabloid17X11,

        [Display(Name = "Tabloid 11 x 17")]
        [PaperSize(11f, 17f)]
        Tabloid11X17,

        [Display(Name = "ANSI C 22 x 17")]
        [PaperSize(22f, 17f)]
        AnsiC22X17,

        [Display(Name = "ANSI C 17 x 22")]
        [PaperSize(17f, 22f)]
        AnsiC17X22,

        [Display(Name = "ARCH D 36 x 24")]
        [PaperSize(36f, 24f)]
        ArchD36X24,

        [Display(Name = "ARCH D 24 x 36")]
        [PaperSize(24f, 36f)]
        ArchD24X36,
    }
}
