using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CustomControl.OrientAbleTextControls;
using CustomTools2;
using ShellBasics;
using SurferBuddy;
using Orientation = CustomControl.OrientAbleTextControls.Orientation;

namespace CustomToolsExample
{
    /// <summary>
    /// One window with the CustomTools controls: oriented text, the VT100 emulator, a search
    /// button, a shell name mapping and the shell icons of a file.
    /// </summary>
    static class Program
    {
        const string Vt100Text =
            "\x1b[2J\x1b[1;1H\x1b[0mVT100 example, \x1b[1mbold" +
            "\x1b[3;5H\x1b[0;31mred\x1b[3;12H\x1b[0;32mgreen\x1b[3;21H\x1b[0;33;44myellow on blue" +
            "\x1b[5;5H\x1b[0;4munderlined\x1b[5;20H\x1b[0;7mreverse\x1b[0m" +
            "\x1b[8;30H\x1b[0;35mrow 8, column 30\x1b[10;1H\x1b[0mcursor here >";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form { Text = "CustomTools example", ClientSize = new Size(1220, 760) };

            // OrientedTextLabel0: each orientation in both directions.
            int x = 10;
            foreach (Orientation orientation in new[] { Orientation.Rotate, Orientation.Arc, Orientation.Circle })
                foreach (Direction direction in new[] { Direction.Clockwise, Direction.AntiClockwise })
                {
                    form.Controls.Add(new Label { Text = orientation + ", " + direction, Location = new Point(x, 35), Size = new Size(190, 16) });
                    form.Controls.Add(new OrientedTextLabel0
                    {
                        Text = orientation == Orientation.Rotate ? "Rotated text" : "Text round a circle",
                        TextOrientation = orientation,
                        TextDirection = direction,
                        RotationAngle = orientation == Orientation.Rotate ? 30 : 0,
                        Font = new Font("Tahoma", 11f),
                        BorderStyle = BorderStyle.FixedSingle,
                        Location = new Point(x, 55),
                        Size = new Size(190, 190)
                    });
                    x += 200;
                }

            // Vt100Emulator fed a string with cursor moves, colours, bold, underline and reverse.
            Vt100Emulator.Vt100Emulator vt100 = new Vt100Emulator.Vt100Emulator { Location = new Point(10, 260), Size = new Size(780, 460) };
            form.Controls.Add(vt100);

            // ToolStripSearchButton: searches its Url for the text beside it.
            ToolStripTextBox query = new ToolStripTextBox { Text = "CustomTools" };
            ToolStripSearchButton search = new ToolStripSearchButton { Text = "Search", Url = "https://duckduckgo.com/?q=" };
            ToolStripStatusLabel status = new ToolStripStatusLabel();
            search.Click += (sender, e) =>
            {
                string url = search.Url + Uri.EscapeDataString(query.Text);
                status.Text = "Opening " + url;
                try
                {
                    // Mono's shell start never reaches xdg-open, so there it is called, as the program's Open does.
                    if (Type.GetType("Mono.Runtime") != null) Process.Start("xdg-open", "\"" + url + "\"");
                    else Process.Start(url);
                }
                catch (Win32Exception ex)
                {
                    // No program here opens web addresses.
                    status.Text += ": " + ex.Message;
                }
            };
            ToolStrip tools = new ToolStrip();
            tools.Items.AddRange(new ToolStripItem[] { query, search });
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);

            // ShellNameMapping: an old path and the path it was renamed to.
            ShellNameMapping mapping = new ShellNameMapping("/tmp/parts/bracket.stl", "/tmp/parts/bracket (2).stl");
            form.Controls.Add(new Label
            {
                Text = "ShellNameMapping:\n" + mapping.DestinationPath + "\n-> " + mapping.RenamedDestinationPath,
                Location = new Point(810, 260), Size = new Size(400, 60)
            });

            // ShellIcon: the small and large icon of this program's file.
            string file = Application.ExecutablePath;
            form.Controls.Add(new Label { Text = "ShellIcon of " + file, Location = new Point(810, 340), Size = new Size(400, 34) });
            form.Controls.Add(new PictureBox { Image = ShellIcon.GetSmallIcon(file).ToBitmap(), Location = new Point(810, 380), Size = new Size(16, 16) });
            form.Controls.Add(new PictureBox { Image = ShellIcon.GetLargeIcon(file).ToBitmap(), Location = new Point(840, 380), Size = new Size(32, 32) });

            form.Controls.Add(tools);
            form.Controls.Add(statusStrip);
            form.Shown += (sender, e) =>
            {
                vt100.processInputString(Vt100Text);
                vt100.richTextBox1.Focus();
            };
            Application.Run(form);
        }
    }
}
