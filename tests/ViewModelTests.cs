/*
 * Tests the ViewModel's merge, split, range extraction and open check by building throwaway PDFs
 * in a temporary folder. Each page's width in points serves as its label, so reading the widths
 * back shows which pages were written and in what order. xUnit creates a new class instance for
 * each test, so every test gets its own folder and ViewModel, and Dispose deletes that folder
 * recursively afterwards.
 */
using System;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace PDF結合分割ソフト.Tests
{
    /// <summary>
    /// ViewModel の PDF 処理のテスト（ページ幅でページの順番を確かめる）
    /// </summary>
    public class ViewModelTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;
        private readonly PDF結合分割ソフト.MVVM.ViewModel.ViewModel PdfClass = new PDF結合分割ソフト.MVVM.ViewModel.ViewModel();

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// 指定した幅のページを持つPDFを作る
        /// </summary>
        private string MakePdf(string name, params int[] widths)
        {
            var document = new PdfDocument();
            foreach (var width in widths)
            {
                // Only the width is set, in whole points, so Widths can read each page back as an
                // exact integer label.
                document.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(width);
            }
            string file = Path.Combine(folder, name);
            document.Save(file);
            return file;
        }

        /// <summary>
        /// PDFの各ページの幅を返す
        /// </summary>
        private int[] Widths(string file)
        {
            using var document = PdfReader.Open(file, PdfDocumentOpenMode.Import);
            // The cast to int truncates, which loses nothing because MakePdf only sets whole-point
            // widths.
            return document.Pages.Cast<PdfPage>().Select(p => (int)p.Width.Point).ToArray();
        }

        [Fact]
        public void PDFmerge_WritesAllPagesInListOrder()
        {
            string a = MakePdf("a.pdf", 100, 200);
            string b = MakePdf("b.pdf", 300);
            string output = Path.Combine(folder, "b-1.pdf");

            // The list passes b before a, so the expected widths 300, 100, 200 show that list
            // order decides page order.
            PdfClass.PDFmerge(new[] { b, a }, output);

            Assert.Equal(new[] { 300, 100, 200 }, Widths(output));
        }

        [Fact]
        public void SplitPdfFile_WritesUpToSplitPageThenTheRest()
        {
            string input = MakePdf("a.pdf", 100, 200, 300);
            string output1 = Path.Combine(folder, "a-1.pdf");
            string output2 = Path.Combine(folder, "a-2.pdf");

            // The split page is inclusive, so pages 1–2 go to the first file and page 3 to the
            // second.
            PdfClass.SplitPdfFile(input, output1, output2, 2);

            Assert.Equal(new[] { 100, 200 }, Widths(output1));
            Assert.Equal(new[] { 300 }, Widths(output2));
        }

        [Fact]
        public void ExtractFdfFile_WritesOnlyTheRange()
        {
            string input = MakePdf("a.pdf", 100, 200, 300, 400);
            string output = Path.Combine(folder, "a-1.pdf");

            // The 1-based range 2 to 3 includes both ends, so of widths 100–400 only 200 and 300
            // remain.
            PdfClass.ExtractFdfFile(input, output, 2, 3);

            Assert.Equal(new[] { 200, 300 }, Widths(output));
        }

        [Fact]
        public void FileOpenCheck_GivesPageCountOrZeroForNoPdf()
        {
            string pdf = MakePdf("a.pdf", 100, 200, 300);
            string text = Path.Combine(folder, "b.pdf");
            File.WriteAllText(text, "not a pdf");

            Assert.Equal(3, PdfClass.FileOpenCheck(pdf));
            // A text file with a .pdf extension yields 0 rather than an exception.
            Assert.Equal(0, PdfClass.FileOpenCheck(text));
        }
    }
}
