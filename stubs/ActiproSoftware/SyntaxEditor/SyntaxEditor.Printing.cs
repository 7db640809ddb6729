// Stand-in for Actipro SyntaxEditor 4: the editor's printing, page setup and reflection image list (plain stand-in: prints the text in the editor's font, no colours).
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class SyntaxEditor
    {
        private static ImageList reflectionImageList;
        private PageSettings printPageSettings;

        /// <summary>Blank 16x16 placeholder images, indexes 0 to 51, for member lists and outlines.</summary>
        public static ImageList ReflectionImageList
        {
            get
            {
                if (reflectionImageList == null)
                {
                    ImageList list = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
                    for (int i = 0; i < 52; i++)
                        list.Images.Add(new Bitmap(16, 16));
                    reflectionImageList = list;
                }
                return reflectionImageList;
            }
        }

        /// <summary>Shows a PageSetupDialog for the page settings that Print uses; throws when no printer is installed.</summary>
        public void ShowPageSetupForm(IWin32Window owner)
        {
            EnsurePrinterInstalled();
            if (printPageSettings == null)
                printPageSettings = new PageSettings();
            using (PageSetupDialog dialog = new PageSetupDialog { PageSettings = printPageSettings })
                dialog.ShowDialog(owner);
        }

        /// <summary>Prints the document's text, after a PrintDialog when asked; throws when no printer is installed.</summary>
        public void Print(bool showDialog)
        {
            EnsurePrinterInstalled();
            using (PrintDocument printDocument = CreatePrintDocument())
            {
                if (showDialog)
                {
                    using (PrintDialog dialog = new PrintDialog { Document = printDocument, UseEXDialog = true })
                    {
                        if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
                            return;
                    }
                }
                printDocument.Print();
            }
        }

        private static void EnsurePrinterInstalled()
        {
            if (PrinterSettings.InstalledPrinters.Count == 0)
                throw new InvalidPrinterException(new PrinterSettings());
        }

        private PrintDocument CreatePrintDocument()
        {
            PrintDocument printDocument = new PrintDocument { DocumentName = Document.Filename ?? "Document" };
            if (printPageSettings != null)
                printDocument.DefaultPageSettings = (PageSettings)printPageSettings.Clone();
            string[] lines = Document.Text.Replace("\r\n", "\n").Replace("\t", new string(' ', Math.Max(1, Document.TabSize))).Split('\n');
            int line = 0;
            printDocument.BeginPrint += (sender, e) => line = 0;
            printDocument.PrintPage += (sender, e) =>
            {
                float height = Font.GetHeight(e.Graphics), y = e.MarginBounds.Top;
                using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
                {
                    for (; line < lines.Length && (y + height <= e.MarginBounds.Bottom || y == e.MarginBounds.Top); line++, y += height)
                        e.Graphics.DrawString(lines[line], Font, Brushes.Black, new RectangleF(e.MarginBounds.Left, y, e.MarginBounds.Width, height), format);
                }
                e.HasMorePages = line < lines.Length;
            };
            return printDocument;
        }
    }
}
