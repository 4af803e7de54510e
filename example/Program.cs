/*
 * Builds a window with a 3D panel and a status strip holding a Check button, sends errors to the
 * strip's label, starts the 3D engine and loads a lab script, then drives it all from a timer.
 * Each tick steps the lab, moves the camera and redraws the lab's objects. Mouse events on the
 * panel and key events on the form go to InputManager.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Laborant;
using LaborantLib;
using LaborantLib.Errors;
using LaborantLib.Helpers;
using LaborantLib.Lab;
using LaborantLib.xz;

namespace Example
{
    /// <summary>The host's part: a window with the 3D panel, a status strip and a Check button that runs the lab given on the command line.</summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Resolved to a full path before the current directory moves to the application
            // folder, so a relative argument counts from where the program started.
            string labPath = args.Length > 0 ? Path.GetFullPath(args[0]) : null;
            FilesHelper.SetCurDirToAppFold();
            Config.LoadFromFile();

            // KeyPreview lets the form's key handlers see keys even while the panel has focus.
            Form form = new Form { Text = "Laborant", Width = 800, Height = 600, KeyPreview = true };
            Panel panel = new Panel { Dock = DockStyle.Fill };
            StatusStrip status = new StatusStrip();
            ToolStripButton check = new ToolStripButton("Check");
            ToolStripStatusLabel label = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            status.Items.Add(check);
            status.Items.Add(label);
            form.Controls.Add(panel);
            form.Controls.Add(status);

            ClientErrorProvider errorProvider = new ClientErrorProvider();
            errorProvider.SetOut(label);
            ErrorService.Provider = errorProvider;

            graph3d.Init(panel);
            ModelLoader.Init();
            LabManager.LoadScript(labPath ?? Path.Combine("Labs", "Sample.cs"));

            panel.Resize += delegate { graph3d.Reset(panel); };
            panel.MouseDown += InputManager.OnMouseDown;
            panel.MouseMove += InputManager.OnMouseMove;
            panel.MouseUp += InputManager.OnMouseUp;
            form.KeyDown += InputManager.OnKeyDownWF;
            form.KeyUp += InputManager.OnKeyUpWF;
            check.Click += delegate { label.Text = "Check: " + LabManager.CheckTable(); };
            form.FormClosed += delegate { LabManager.ReleaseLab(); };

            // 40 ms gives about 25 ticks a second, and a Windows Forms timer ticks on the UI
            // thread, between window events.
            Timer timer = new Timer { Interval = 40 };
            timer.Tick += delegate
            {
                LabManager.Step();
                Camera.Update();
                graph3d.PrepareDraw();
                graph3d.DrawAll(LabManager.on, Collisions.collisionRay);
            };
            timer.Start();
            Application.Run(form);
        }
    }
}
