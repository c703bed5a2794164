/*
 * Starts the Windows Forms application on an STA thread with visual styles and GDI text rendering,
 * and runs AKToolForm as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace aktool
{
    /// <summary>
    /// AndroidKisekaeComposerプログラムのエントリーポイント
    /// </summary>
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new aktool.AKToolForm());
        }
    }
}
