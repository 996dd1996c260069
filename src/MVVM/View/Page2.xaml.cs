/*
 * Drives the split and extract page. A single PDF path is held in listBox_1, its page count is
 * shown in padeCountText, and the radio buttons choose between splitting into two files and
 * extracting a page range into one. Loading a file by drop or by dialog replaces the list entry
 * and sets the count and both output names. Button_Click checks the typed page numbers against
 * that count before it calls SplitPdfFile or ExtractFdfFile on a new ViewModel. The radio handlers
 * enable only the boxes that the chosen mode reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using PDF結合分割ソフト.MVVM.ViewModel;

namespace PDF結合分割ソフト.MVVM.View
{
    /// <summary>
    /// Page2.xaml の相互作用ロジック
    /// </summary>
    public partial class Page2 : Page
    {
        public Page2()
        {
            InitializeComponent();
            // The output folder starts at the current user's desktop.
            folderName.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
        }

        /// <summary>
        /// ページ読み込み時に実行されるメソッド
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // On load the extract boxes start empty and disabled, so only the split controls can
            // be used until the extract radio button is checked. The page count box is for display
            // only.
            extractPage1.Text = null;
            extractPage1.IsEnabled = false;
            extractPage2.Text = null;
            extractPage2.IsEnabled = false;
            padeCountText.IsEnabled = false;
        }

        /// <summary>
        /// リストボックス外でドロップして、リストボックスに入ったときのイベント
        /// </summary>
        private void ListBox_PreviewDragOver(object sender, System.Windows.DragEventArgs e)
        {
            e.Effects = System.Windows.DragDropEffects.Copy;
            // The event is marked handled only for file-drop data, so only dragged files get the
            // copy cursor from this handler.
            e.Handled = e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop);
        }

        /// <summary>
        /// ドロップされたときのイベント
        /// </summary>
        private void ListBox_Drop(object sender, System.Windows.DragEventArgs e)
        {
            var files = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
            if (files == null) { return; } //データではない

            foreach (var fileName in files)
            {
                var extension = Path.GetExtension(fileName);
                if (string.Equals(extension, ".pdf", StringComparison.OrdinalIgnoreCase))
                {
                    var PdfClass = new PDF結合分割ソフト.MVVM.ViewModel.ViewModel();
                    // A result of 0 means the file could not be opened.
                    if(PdfClass.FileOpenCheck(fileName) == 0)
                    {
                        System.Windows.MessageBox.Show(fileName + "を開けません。" + System.Environment.NewLine + "保護がかかっていないか確認してください。");
                    }
                    else
                    {
                        // FileOpenCheck runs again to get the page count. Button_Click compares
                        // the typed page numbers against this stored text.
                        padeCountText.Text = Convert.ToString(PdfClass.FileOpenCheck(fileName));
                        // Clearing before adding keeps exactly one file. When several PDFs are
                        // dropped, the last readable one stays.
                        listBox_1.Items.Clear();
                        listBox_1.Items.Add(fileName);
                        string tempFile = Path.GetFileNameWithoutExtension(fileName);
                        // For book.pdf the two outputs are named book-1.pdf for the first part and
                        // book-2.pdf for the second part.
                        fileName1.Text = tempFile + "-1" + extension;
                        fileName2.Text = tempFile + "-2" + extension;
                    }
                }
            }
        }

        /// <summary>
        /// deleteボタンが押された時のイベント
        /// </summary>
        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (listBox_1.SelectedItems.Count == 0) { return; }

            listBox_1.Items.RemoveAt(listBox_1.SelectedIndex);

            if(listBox_1.Items.Count == 0)
            {
                // Emptying the list clears the count and both names. A later Button_Click then
                // returns at its empty-list check.
                padeCountText.Text = null;
                fileName1.Text = null;
                fileName2.Text = null;
            }
        }

        /// <summary>
        /// ラジオボタンの文字をクリックでチェック
        /// </summary>
        private void extracText_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the label text checks the radio button, which in turn fires
            // radioExtract_Checked.
            radioExtract.IsChecked = true;
        }

        /// <summary>
        /// ラジオボタンの文字をクリックでチェック
        /// </summary>
        private void splitText_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            radioSplit.IsChecked = true;
        }

        /// <summary>
        /// ラジオボタンがチェックされたときのイベント
        /// </summary>
        private void radioSplit_Checked (object sender, RoutedEventArgs e)
        {
            // The null checks let this handler run when it fires before these controls exist, for
            // example during page construction.
            if (splitPage != null)
            {
                splitPage.IsEnabled = true;
                fileName2.IsEnabled = true;
            }

            if (extractPage1 != null && extractPage2 != null)
            {
                // Leaving extract mode discards any typed range, so stale values cannot be
                // validated later.
                extractPage1.Text = null;
                extractPage1.IsEnabled = false;
                extractPage2.Text = null;
                extractPage2.IsEnabled = false;
            }
        }

        /// <summary>
        /// ラジオボタンがチェックされたときのイベント
        /// </summary>
        private void radioExtract_Checked (object sender, RoutedEventArgs e)
        {
            // Split mode's box is cleared. fileName2 is disabled because extraction writes only
            // the first output file.
            splitPage.Text = null;
            splitPage.IsEnabled = false;
            fileName2.IsEnabled = false;

            extractPage1.IsEnabled = true;
            extractPage2.IsEnabled = true;
        }


        /// <summary>
        /// 分割ボタンが押された時のイベント
        /// </summary>
        private void Button_Click (object sender, RoutedEventArgs e)
        {
            //リストボックスの確認
            if (listBox_1.Items.Count == 0) { return; }

            //テキストブロックの確認
            naviText.Text = null;

            //コードによるオブジェクトの初期化
            listBox_1.SelectedIndex = 0;
            // The single loaded file is always at index 0.
            string inputFile = (string)listBox_1.SelectedItem;

            //入出力ファイルパスを作る
            StringBuilder sb = new StringBuilder();
            // Both output paths are built first. Extract mode uses only outputFile1.
            sb.Append(folderName.Text).Append(@"\").Append(fileName1.Text);
            string outputFile1 = sb.ToString();
            sb.Clear();
            sb.Append(folderName.Text).Append(@"\").Append(fileName2.Text);
            string outputFile2 = sb.ToString();

            var PdfClass = new PDF結合分割ソフト.MVVM.ViewModel.ViewModel();

            //分割
            if (radioSplit.IsChecked == true)
            {
                // The split page must be entered and must be below the page count, so the second
                // file gets at least one page. For a 10-page file, 9 is accepted and 10 is
                // rejected.
                if (string.IsNullOrEmpty(splitPage.Text) || int.Parse(splitPage.Text) >= int.Parse(padeCountText.Text))
                {
                    naviText.Text = "ページの設定を見直してください";
                    return;
                }

                naviText.Text = null;
                // For a 10-page file split at 4, pages 1 to 4 go to outputFile1 and pages 5 to 10
                // go to outputFile2.
                int splitpage = int.Parse(splitPage.Text);

                //分割メソッド
                PdfClass.SplitPdfFile(inputFile, outputFile1, outputFile2, splitpage);
            }
            //抽出
            else
            {
                // The range needs both ends, a start no greater than its end, and an end no
                // greater than the page count. For 10 pages, 3 to 5 passes, while 6 to 5 and 3 to
                // 11 are rejected.
                if (extractPage1.Text == "" || extractPage2.Text == "")
                {
                    naviText.Text = "ページの設定を見直してください";
                    return;
                }
                if (int.Parse(extractPage1.Text) > int.Parse(extractPage2.Text))
                {
                    naviText.Text = "ページの設定を見直してください";
                    return;
                }
                if(int.Parse(extractPage2.Text) > int.Parse(padeCountText.Text))
                {
                    naviText.Text = "ページの設定を見直してください";
                    return;
                }

                naviText.Text = null;
                int startPage = int.Parse(extractPage1.Text);
                // Both ends are inclusive, so 3 to 5 writes pages 3, 4 and 5 to outputFile1.
                int endPage = int.Parse(extractPage2.Text);

                //抽出メソッド
                PdfClass.ExtractFdfFile(inputFile, outputFile1, startPage, endPage);
            }
        }

        /// <summary>
        /// openDlgボタンが押された時のイベント（フォルダ選択）
        /// </summary>
        private void openDlgButton_Click(object sender, RoutedEventArgs e)
        {
            //System.Windows.Forms.を指定している
            var openDlg = new FolderBrowserDialog();

            //上部に表示する説明テキストを指定する
            openDlg.Description = "フォルダを指定してください。";
            //ルートフォルダを指定する
            //デフォルトでDesktop
            openDlg.RootFolder = System.Environment.SpecialFolder.Desktop;
            //最初に選択するフォルダを指定する
            openDlg.SelectedPath = @"C:\Windows";
            //ユーザーが新しいフォルダを作成できるようにする
            //デフォルトでTrue
            openDlg.ShowNewFolderButton = true;

            //ダイアログを表示する
            if (openDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Cancelling the dialog keeps the folder that was there before.
                folderName.Text = openDlg.SelectedPath;
            }

            //後処理
            openDlg.Dispose();
        }

        /// <summary>
        /// テキストボックスの入力を制限するメソッド(半角数字のみ)
        /// </summary>
        private void splitPage_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A typed input is rejected unless it contains an ASCII digit, so letters and symbols
            // never reach the box.
            e.Handled = !new Regex("[0-9]").IsMatch(e.Text);
        }

        /// <summary>
        /// ファイル開くボタンが押された時のイベント
        /// </summary>
        private void openFileButton_Click(object sender, RoutedEventArgs e)
        {
            //System.Windows.Forms.を指定している
            var openFileDlg = new OpenFileDialog();

            //何を開くか指定する
            openFileDlg.Title = "開くファイルを選択してください";
            //ダイアログボックスを閉じる前に現在のディレクトリを復元する
            openFileDlg.RestoreDirectory = true;
            //何のファイルの種類を表示するか指定する
            openFileDlg.Filter = "PDFファイル(*.pdf)|*.pdf";

            //ダイアログを表示する
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                listBox_1.Items.Clear();
                // The dialog allows one file, and it replaces the current list entry.
                listBox_1.Items.Add(openFileDlg.FileName);

                var PdfClass = new PDF結合分割ソフト.MVVM.ViewModel.ViewModel();
                // The box shows 0 when the file cannot be opened, because FileOpenCheck returns 0
                // on failure.
                padeCountText.Text = Convert.ToString(PdfClass.FileOpenCheck(openFileDlg.FileName));
                string tempFile = Path.GetFileNameWithoutExtension(openFileDlg.FileName);
                string extension = Path.GetExtension(openFileDlg.FileName);
                // The output names follow the same -1 and -2 pattern as a dropped file.
                fileName1.Text = tempFile + "-1" + extension;
                fileName2.Text = tempFile + "-2" + extension;
            }

            //後処理
            openFileDlg.Dispose();
        }

    }
}
