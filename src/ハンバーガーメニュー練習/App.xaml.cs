using System.Windows;

namespace ハンバーガーメニュー練習
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public class App : Application
    {
    }
}
