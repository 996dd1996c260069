/*
 * Hosts the merge and split pages in mainFrame, starting with the merge page. The split and merge
 * buttons swap the frame source and remove its back history. The window also serves as its own
 * title bar: dragging anywhere moves it, and a double click minimizes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PDF結合分割ソフト;



namespace PDF結合分割ソフト
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Title = "Simple PDF Free";
            // The merge page is shown on startup.
            mainFrame.Source = new Uri("/MVVM/View/Page1.xaml", UriKind.Relative);
        }

        /// <summary>
        /// 閉じるボタンが押された時のイベント
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            //アプリケーションを終了
            Application.Current.Shutdown();
        }

        /// <summary>
        /// ウィンドウ上でマウスの左ボタンが押されたときのイベント
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MenuToggleButton.IsChecked == true)
            {
                // A press anywhere in the window first closes an open menu, then starts the window
                // drag.
                MenuToggleButton.IsChecked = false;
            }

            //ウィンドウのドラッグ移動を開始
            DragMove();
        }

        private void btnSplit_Click(object sender, RoutedEventArgs e)
        {
            mainFrame.Source = new Uri("/MVVM/View/Page2.xaml", UriKind.Relative);

            //"戻る"の履歴をなくす
            if (mainFrame.CanGoBack)
            {
                // Removing the back entry stops the frame's back navigation from returning to the
                // previous page.
                mainFrame.RemoveBackEntry();
            }
        }

        private void btnMerge_Click(object sender, RoutedEventArgs e)
        {
            mainFrame.Source = new Uri("/MVVM/View/Page1.xaml", UriKind.Relative);

            //"戻る"の履歴をなくす
            if (mainFrame.CanGoBack)
            {
                mainFrame.RemoveBackEntry();
            }
        }

        private void Window_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click anywhere in the window minimizes it.
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }
    }
}
