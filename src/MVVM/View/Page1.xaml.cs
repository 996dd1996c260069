/*
 * Drives the merge page. PDF paths enter listBox_1 by drag and drop or by the file dialog, and the
 * up, down, delete and clear buttons edit that list. mergeButton_Click then passes the paths, in
 * list order, to ViewModel.PDFmerge. The handlers share only the list, the output folder box and
 * the output file name box, and the file name is taken from the first file added. Each PDF
 * operation creates a new ViewModel, which holds no state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using PDF結合分割ソフト.MVVM.ViewModel;

//DataFormatsが同じ名前のため
using DataFormats = System.Windows.DataFormats;

namespace PDF結合分割ソフト.MVVM.View
{
    /// <summary>
    /// Page1.xaml の相互作用ロジック
    /// </summary>
    public partial class Page1 : Page
    {
        public Page1()
        {
            InitializeComponent();
            // The output folder starts at the current user's desktop, so a merge can run without
            // choosing a folder first.
            folderName.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
        }

        /// <summary>
        /// リストボックス外でドロップして、リストボックスに入ったときのイベント
        /// </summary>
        private void ListBox_PreviewDragOver(object sender, System.Windows.DragEventArgs e)
        {
            // The copy cursor is offered for any drag, but the event is marked handled only when
            // file-drop data is present, so other data is left to the list box's normal drag
            // handling.
            e.Effects = System.Windows.DragDropEffects.Copy;
            e.Handled = e.Data.GetDataPresent(DataFormats.FileDrop);
        }

        /// <summary>
        /// ドロップされたときのイベント
        /// </summary>
        private void ListBox_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // A drop that is not a list of files gives null here and is ignored.
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files == null) { return; } //データではない

            foreach (var fileName in files)
            {
                var extension = Path.GetExtension(fileName);
                // The comparison ignores case, so a file named ".PDF" is taken too.
                if (string.Equals(extension, ".pdf", StringComparison.OrdinalIgnoreCase))
                {
                    var PdfClass = new PDF結合分割ソフト.MVVM.ViewModel.ViewModel();
                    // FileOpenCheck returns the page count, or 0 when the file cannot be opened. A
                    // file that gives 0 is reported and skipped, and the remaining dropped files
                    // are still processed.
                    if (PdfClass.FileOpenCheck(fileName) == 0)
                    {
                        System.Windows.MessageBox.Show(fileName + "を開けません。" + System.Environment.NewLine + "保護がかかっていないか確認してください。");
                    }
                    else
                    {
                        listBox_1.Items.Add(fileName);

                        // Only the first item in the list sets the output name. Dropping
                        // report.pdf into an empty list sets it to report-1.pdf, keeping the
                        // extension exactly as dropped.
                        if (listBox_1.Items.Count == 1)
                        {
                            string tempFile = Path.GetFileNameWithoutExtension(fileName);
                            this.fileName.Text = tempFile + "-1" + extension;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// downボタンが押された時のイベント
        /// </summary>
        private void downButton_Click(object sender, RoutedEventArgs e)
        {
            if (listBox_1.SelectedItem == null) { return; }

            int selectedIndex = listBox_1.SelectedIndex;

            // The last item has nowhere to move down.
            if (selectedIndex == listBox_1.Items.Count - 1) { return; }

            object selectedItem = listBox_1.SelectedItem;
            // A move is a removal followed by an insert one slot further on. With A, B, C and B
            // selected at index 1, removal leaves A, C, inserting at index 2 gives A, C, B, and
            // the selection then follows B.
            listBox_1.Items.Remove(selectedItem);

            listBox_1.Items.Insert(selectedIndex + 1, selectedItem);
            listBox_1.SelectedIndex = selectedIndex + 1;
        }

        /// <summary>
        /// upボタンが押された時のイベント
        /// </summary>
        private void upButton_Click(object sender, RoutedEventArgs e)
        {
            if (listBox_1.SelectedItem == null) { return; }

            int selectedIndex = listBox_1.SelectedIndex;

            // The first item has nowhere to move up.
            if (selectedIndex == 0) { return; }

            object selectedItem = listBox_1.SelectedItem;
            listBox_1.Items.Remove(selectedItem);

            listBox_1.Items.Insert(selectedIndex-1, selectedItem);
            listBox_1.SelectedIndex = selectedIndex-1;
        }

        /// <summary>
        /// deleteボタンが押された時のイベント
        /// </summary>
        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (listBox_1.SelectedItems.Count == 0) { return; }

            // Only the item at SelectedIndex is removed.
            listBox_1.Items.RemoveAt(listBox_1.SelectedIndex);

            if (listBox_1.Items.Count == 0)
            {
                // Emptying the list clears the output name, so the next first file can set it
                // again.
                fileName.Text = null;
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
            if (openDlg.ShowDialog() == DialogResult.OK)
            {
                // Cancelling the dialog keeps the folder that was there before.
                folderName.Text = openDlg.SelectedPath;
            }

            //後処理
            openDlg.Dispose();
        }

        /// <summary>
        /// mergeButtonが押された時のイベント
        /// </summary>
        private void mergeButton_Click(object sender, RoutedEventArgs e)
        {
            // With no files there is nothing to merge and no output is written.
            if (listBox_1.Items.Count == 0) { return; }

            //コードによるオブジェクトの初期化
            var inputFiles = new List<string>();
            string outputFile;

            for (int index = 0; index < listBox_1.Items.Count; index++)
            {
                // Reading the items through the selection moves the highlight to each one in turn
                // and leaves the last item selected. The list order becomes the page order of the
                // merged file.
                listBox_1.SelectedIndex = index;
                inputFiles.Add((string)listBox_1.SelectedItem);
            }

            StringBuilder sb = new StringBuilder();
            // The output path is the folder, a backslash, and the typed name, for example the
            // desktop folder plus report-1.pdf.
            sb.Append(folderName.Text).Append(@"\").Append(fileName.Text);

            outputFile = sb.ToString();

            var PdfClass = new PDF結合分割ソフト.MVVM.ViewModel.ViewModel();
            // PDFmerge opens each listed file again and writes the combined document to
            // outputFile.
            PdfClass.PDFmerge(inputFiles, outputFile);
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
            //複数選択を可能にする
            openFileDlg.Multiselect = true;
            //何のファイルの種類を表示するか指定する
            openFileDlg.Filter = "PDFファイル(*.pdf)|*.pdf";

            //ダイアログを表示する
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                // A dialog selection replaces the whole list instead of adding to it.
                listBox_1.Items.Clear();
                //ファイル名を配列に登録
                foreach (var file in openFileDlg.FileNames)
                {
                    listBox_1.Items.Add(file);
                }

                // The output name comes from the first selected file, so choosing a.pdf and b.pdf
                // gives a-1.pdf.
                if (openFileDlg.FileNames.Length > 0)
                {
                    string firstFile = openFileDlg.FileNames[0];
                    fileName.Text = Path.GetFileNameWithoutExtension(firstFile) + "-1" + Path.GetExtension(firstFile);
                }
            }

            //後処理
            openFileDlg.Dispose();
        }

        /// <summary>
        /// 全消しボタンが押された時のイベント
        /// </summary>
        private void clearBtn_Click(object sender, RoutedEventArgs e)
        {
            listBox_1.Items.Clear();
            // Clearing the list also empties the output name, as deleting the last item does.
            fileName.Text = null;
        }

    }
}
