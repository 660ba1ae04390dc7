// Stand-in for PdfSharp.Xps (PdfSharp.Xps.XpsConverter): writes the text of one fixed document of an
// XPS package into a PDF with PDFsharp, one PDF page per fixed page, each text run at its place and size.
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Xps.XpsModel;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        /// <summary>Converts the fixed document at docIndex of the XPS document into the PDF file pdfFilename.</summary>
        public static void Convert(XpsDocument xpsDocument, string pdfFilename, int docIndex)
        {
            const double pointsPerXpsUnit = 72.0 / 96.0;
            using (var pdf = new PdfDocument())
            {
                foreach (var fixedPage in xpsDocument.Documents[docIndex])
                {
                    var page = pdf.AddPage();
                    page.Width = XUnit.FromPoint(fixedPage.Width * pointsPerXpsUnit);
                    page.Height = XUnit.FromPoint(fixedPage.Height * pointsPerXpsUnit);
                    using (var gfx = XGraphics.FromPdfPage(page))
                    {
                        gfx.ScaleTransform(pointsPerXpsUnit);
                        foreach (var text in fixedPage.Texts)
                            gfx.DrawString(text.Text, new XFont("Arial", text.Size), XBrushes.Black, text.X, text.Y);
                    }
                }
                pdf.Save(pdfFilename);
            }
        }
    }
}
