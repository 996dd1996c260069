/*
 * Performs the PDF work through PdfSharp for both pages. Merging, page counting, splitting and
 * range extraction each open their input in Import mode, copy pages into a new PdfDocument, and
 * save it. Callers pass only paths and page numbers, and no state is kept between calls.
 */
using System.Collections.Generic;
using System.Windows;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace PDF結合分割ソフト.MVVM.ViewModel
{
    class ViewModel
    {
        /// <summary>
        /// 結合ボタンが押された時のメソッド
        /// </summary>
        public void PDFmerge (IReadOnlyList<string> fileList, string outputFileName)
        {
            var outputDocument = new PdfDocument();
            foreach (var file in fileList)
            {
                // Import mode is the PdfSharp mode that lets pages be added to another document.
                // Pages are appended in list order, and within each file in page order.
                var inputDocument = PdfReader.Open(file, PdfDocumentOpenMode.Import);
                foreach (var page in inputDocument.Pages)
                {
                    outputDocument.AddPage(page);
                }

                inputDocument.Close();
            }

            // Nothing is written until every input has been read.
            outputDocument.Save(outputFileName);
            outputDocument.Close();
        }

        /// <summary>
        /// ファイルを開けるか確認し、総ページ数を返す
        /// </summary>
        public int FileOpenCheck(string file)
        {
            try
            {
                var inputDocument = PdfReader.Open(file, PdfDocumentOpenMode.Import);
                int total = inputDocument.PageCount;
                inputDocument.Close();
                return  total;
            }
            catch
            {
                // Any exception while opening gives 0, which callers cannot tell apart from a
                // document with no pages.
                return 0;
            }
        }

        /// <summary>
        /// 分割するメソッド
        /// </summary>
        public void SplitPdfFile(string inputFile, string outputFile1, string outputFile2, int splitPage)
        {
            //新しいPDFドキュメントを作る
            PdfDocument outputDocument = new PdfDocument();

            //分割元のファイルを読み込み、新しいPDFドキュメントに追加する
            PdfDocument inputDocument = PdfReader.Open(inputFile, PdfDocumentOpenMode.Import);

            //ページ番号
            int page = 0;

            // The counter is 1-based and each page is added before the check, so the split page
            // ends the first file. With splitPage 4, pages 1 to 4 are saved as outputFile1 and the
            // rest go into a new document that is saved as outputFile2.
            foreach (PdfPage p in inputDocument.Pages)
            {
                //ページを進める
                page++;
                outputDocument.AddPage(p);
                if (page == splitPage)
                {
                    outputDocument.Save(outputFile1); //新規PDFの保存
                    outputDocument.Close();
                    outputDocument = new PdfDocument(); //新規PDF作成
                }
            }
            outputDocument.Save(outputFile2);
            outputDocument.Close();
            inputDocument.Close();
            inputDocument.Close();
        }

        /// <summary>
        /// 抽出するメソッド
        /// </summary>
        public void ExtractFdfFile(string inputFile, string outputFile, int startPage, int endPage)
        {
            //新しいPDFドキュメントを作る
            PdfDocument outputDocument = new PdfDocument();

            //分割元のファイルを読み込み、新しいPDFドキュメントに追加する
            PdfDocument inputDocument = PdfReader.Open(inputFile, PdfDocumentOpenMode.Import);

            //ページ番号
            int page = 0;

            // Pages before startPage are skipped and the loop stops right after endPage is added,
            // which copies pages startPage to endPage inclusive.
            foreach (PdfPage p in inputDocument.Pages)
            {
                //ページを進める
                page++;

                //残すページ範囲
                if (page >= startPage)
                {
                    outputDocument.AddPage(p);
                }

                //最後に入れるページの指定
                if (page == endPage)
                {
                    break;
                }
            }

            outputDocument.Save(outputFile);
            outputDocument.Close();
            inputDocument.Close();
        }
    }
}
