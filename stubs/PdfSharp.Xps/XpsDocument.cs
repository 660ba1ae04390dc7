// Stand-in for PdfSharp.Xps (PdfSharp.Xps.XpsModel.XpsDocument): reads an XPS package (a zip) into its
// fixed documents, their fixed pages and the text runs (Glyphs) on them, placed by their render transforms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace PdfSharp.Xps.XpsModel
{
    /// <summary>A text run of a fixed page: its baseline origin and size in page units (1/96 inch).</summary>
    internal class XpsText
    {
        public double X, Y, Size;
        public string Text;
    }

    internal class XpsFixedPage
    {
        public double Width = 816, Height = 1056;
        public List<XpsText> Texts = new List<XpsText>();
    }

    public class XpsDocument
    {
        /// <summary>The fixed documents of the sequence, each a list of its pages.</summary>
        internal List<List<XpsFixedPage>> Documents = new List<List<XpsFixedPage>>();

        public static XpsDocument Open(Stream stream)
        {
            stream.Position = 0;
            var result = new XpsDocument();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                var rels = Load(zip, "/_rels/.rels");
                var seqName = rels.Descendants().First(e => e.Name.LocalName == "Relationship"
                    && ((string)e.Attribute("Type") ?? "").EndsWith("/fixedrepresentation")).Attribute("Target").Value;
                var seq = Load(zip, Resolve("/", seqName));
                foreach (var docRef in seq.Descendants().Where(e => e.Name.LocalName == "DocumentReference"))
                {
                    var docName = Resolve(seqName, docRef.Attribute("Source").Value);
                    var pages = new List<XpsFixedPage>();
                    foreach (var pageRef in Load(zip, docName).Descendants().Where(e => e.Name.LocalName == "PageContent"))
                        pages.Add(ReadPage(Load(zip, Resolve(docName, pageRef.Attribute("Source").Value)).Root));
                    result.Documents.Add(pages);
                }
            }
            return result;
        }

        private static XpsFixedPage ReadPage(XElement root)
        {
            var page = new XpsFixedPage();
            page.Width = Number(root, "Width", page.Width);
            page.Height = Number(root, "Height", page.Height);
            ReadTexts(root, Identity, page);
            return page;
        }

        private static void ReadTexts(XElement element, double[] parent, XpsFixedPage page)
        {
            var m = Multiply(Transform(element), parent);
            // Only Glyphs with a UnicodeString give text here, while XPS also lets Glyphs draw
            // from Indices alone. Paths, images, clips and opacity are not read.
            if (element.Name.LocalName == "Glyphs")
            {
                var text = (string)element.Attribute("UnicodeString") ?? "";
                if (text.StartsWith("{}")) text = text.Substring(2);
                double x = Number(element, "OriginX", 0), y = Number(element, "OriginY", 0);
                if (text.Trim().Length > 0)
                    page.Texts.Add(new XpsText
                    {
                        X = x * m[0] + y * m[2] + m[4],
                        Y = x * m[1] + y * m[3] + m[5],
                        Size = Number(element, "FontRenderingEmSize", 12) * Math.Sqrt(Math.Abs(m[0] * m[3] - m[1] * m[2])),
                        Text = text
                    });
            }
            foreach (var child in element.Elements())
                ReadTexts(child, m, page);
        }

        private static readonly double[] Identity = { 1, 0, 0, 1, 0, 0 };

        /// <summary>The element's RenderTransform (attribute or MatrixTransform child) as m11,m12,m21,m22,dx,dy.</summary>
        private static double[] Transform(XElement element)
        {
            var matrix = (string)element.Attribute("RenderTransform");
            if (matrix == null)
            {
                var transform = element.Elements().FirstOrDefault(e => e.Name.LocalName.EndsWith(".RenderTransform"));
                var matrixTransform = transform == null ? null : transform.Elements().FirstOrDefault(e => e.Name.LocalName == "MatrixTransform");
                matrix = matrixTransform == null ? null : (string)matrixTransform.Attribute("Matrix");
            }
            // A matrix given as a markup reference in braces, such as a resource, is not looked up
            // and counts as the identity. A real XPS reader would resolve it.
            if (matrix == null || matrix.StartsWith("{")) return Identity;
            var values = matrix.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return values.Length == 6 ? values : Identity;
        }

        /// <summary>a then b (row vectors, as WPF composes a child's transform with its parent's).</summary>
        private static double[] Multiply(double[] a, double[] b)
        {
            return new[]
            {
                a[0] * b[0] + a[1] * b[2], a[0] * b[1] + a[1] * b[3],
                a[2] * b[0] + a[3] * b[2], a[2] * b[1] + a[3] * b[3],
                a[4] * b[0] + a[5] * b[2] + b[4], a[4] * b[1] + a[5] * b[3] + b[5]
            };
        }

        private static double Number(XElement element, string name, double fallback)
        {
            var value = (string)element.Attribute(name);
            return value == null ? fallback : double.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>A part name relative to the part that names it, as an absolute part name.</summary>
        private static string Resolve(string basePart, string target)
        {
            return Uri.UnescapeDataString(new Uri(new Uri("pack://xps" + basePart), target).AbsolutePath);
        }

        private static XDocument Load(ZipArchive zip, string partName)
        {
            var entry = zip.Entries.First(e => string.Equals("/" + e.FullName, partName, StringComparison.OrdinalIgnoreCase));
            using (var s = entry.Open())
                return XDocument.Load(s);
        }
    }
}
