// Example of WelteVik's PlayerThread, which aktool does not use: plays a built theme folder
// (meta.xml, layout.xml, resource.xml and their zips, as aktool's preview writes them) in a window,
// with mouse input and the home/drawer, trash box and lock screen modes.
// Start: mono WelteVikExample.exe <theme folder>
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WelteVik;

namespace WelteVikExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
            Application.EnableVisualStyles();
            var form = new Form { Text = "WelteVik example", FormBorderStyle = FormBorderStyle.FixedSingle };
            var toolStrip = new ToolStrip { Dock = DockStyle.Top };
            var screen = new PictureBox { Dock = DockStyle.Fill };
            form.Controls.Add(screen);
            form.Controls.Add(toolStrip);

            PlayerThread player = null;
            player = new PlayerThread(screen,
                loaded =>
                {
                    if (!loaded) return;
                    form.ClientSize = new Size(player.Width, player.Height + toolStrip.Height);
                    player.IndicatorPos = Player.EnumIndicatorPos.TOP;
                    player.Start();
                },
                updated => screen.Invalidate(),
                param => MessageBox.Show(form, param, "System exec"),
                screen, message => Console.Write(message), 480, 800);

            foreach (Player.EnumMode mode in Enum.GetValues(typeof(Player.EnumMode)))
            {
                Player.EnumMode m = mode;
                toolStrip.Items.Add(mode.ToString(), null, (s, e) => player.Mode = m);
            }
            screen.Paint += (s, e) => player.Paint(e.Graphics);
            screen.MouseDown += (s, e) => player.LButtonDown(e.X, e.Y);
            screen.MouseUp += (s, e) => player.LButtonUp(e.X, e.Y);
            screen.MouseMove += (s, e) => player.MouseMove(e.X, e.Y);
            screen.MouseLeave += (s, e) => player.MouseLeave();
            form.FormClosed += (s, e) => player.Dispose();

            player.Load(Path.Combine(folder, "meta.xml"), Path.Combine(folder, "layout.xml"), Path.Combine(folder, "resource.xml"));
            Application.Run(form);
        }
    }
}
