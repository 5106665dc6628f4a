// Stand-in for the SGP.* library, which no registry serves: instead of its 3D renderer it draws
// the space seen from above, each shown robot a square in its colour on a grid of steps.
namespace SGP.Baltie
{
    using SGP.XSpace;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public class BaltieForm : Form
    {
        public BaltieForm()
        {
            this.ClientSize = new Size(280, 280);
            this.Panel = new XViewportInputPanel(this.BaltieSpace);
            this.Controls.Add(this.Panel);
        }

        public Baltie Baltie { get; private set; }

        public BaltieSpace BaltieSpace { get; } = new BaltieSpace();

        public Control Panel { get; }

        protected void PrepareBaltieSprite()
        {
            this.Baltie = new Baltie(Color.Gray);
            this.BaltieSpace.Add(this.Baltie);
        }

        protected virtual void Animation(IXThread thisThread)
        {
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.Panel.Focus();
            new XThread(this.Animation);
        }

        // Mono closes forms on the thread that exits, racing the painting: hand the exit to the UI.
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.InvokeRequired)
            {
                e.Cancel = true;
                this.BeginInvoke((Action)Application.Exit);
            }
            base.OnFormClosing(e);
        }
    }

    public class Baltie
    {
        public Baltie(Color color)
        {
            this.Color = color;
        }

        public Color Color { get; set; }

        public float Direction { get; set; }

        public int X { get; private set; }

        public int Z { get; private set; }

        public bool Visible { get; private set; }

        // Height is not drawn.
        public void SetPosition(int x, int y, int z)
        {
            this.X = x;
            this.Z = z;
        }

        public void Show()
        {
            this.Visible = true;
        }

        public void Go(int steps)
        {
            double angle = this.Direction * Math.PI / 180;
            for (int i = 0; i < steps; i++)
            {
                Thread.Sleep(100);
                this.X += (int)Math.Round(Math.Sin(angle));
                this.Z += (int)Math.Round(Math.Cos(angle));
            }
        }
    }

    public class BaltieSpace
    {
        public List<Baltie> Balties { get; } = new List<Baltie>();

        public void Add(Baltie baltie)
        {
            this.Balties.Add(baltie);
        }
    }
}

namespace SGP.XSpace
{
    using SGP.Baltie;
    using System;
    using System.Collections.Concurrent;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public interface IXThread
    {
    }

    public class XThreadAbortException : Exception
    {
    }

    public class XThread : IXThread
    {
        public XThread(Action<IXThread> body)
        {
            Thread thread = new Thread(() => body(this));
            thread.IsBackground = true;
            XSpace.Threads.Enqueue(thread);
            thread.Start();
        }
    }

    public static class XSpace
    {
        internal static readonly ConcurrentQueue<Thread> Threads = new ConcurrentQueue<Thread>();

        public static void JoinAnimationThreads()
        {
            foreach (Thread thread in Threads)
            {
                if (thread != Thread.CurrentThread)
                {
                    thread.Join();
                }
            }
        }
    }

    public class XViewportInputPanel : Control
    {
        private const int Step = 40;
        private readonly AutoResetEvent key = new AutoResetEvent(false);
        private readonly BaltieSpace space;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public XViewportInputPanel(BaltieSpace space)
        {
            this.space = space;
            this.Dock = DockStyle.Fill;
            this.BackColor = Color.Black;
            this.DoubleBuffered = true;
            this.timer.Interval = 50;
            this.timer.Tick += (sender, e) => this.Invalidate();
            this.timer.Start();
        }

        public void WaitForKey()
        {
            this.key.WaitOne();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.key.Set();
            base.OnKeyDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            for (int i = Step / 2; i < this.Width || i < this.Height; i += Step)
            {
                e.Graphics.DrawLine(Pens.DimGray, i, 0, i, this.Height);
                e.Graphics.DrawLine(Pens.DimGray, 0, i, this.Width, i);
            }
            // Robots are added on the animation thread, so they are read by index.
            for (int i = 0; i < this.space.Balties.Count; i++)
            {
                Baltie baltie = this.space.Balties[i];
                if (baltie.Visible)
                {
                    using (SolidBrush brush = new SolidBrush(baltie.Color))
                    {
                        e.Graphics.FillRectangle(brush, 25 + (baltie.X * Step), this.Height - 55 - (baltie.Z * Step), 30, 30);
                    }
                }
            }
        }
    }
}

namespace SGP.XUtility
{
    using System;
    using System.Windows.Forms;

    public class XRtlExceptionDialog
    {
        public void ShowDialog(Exception ex)
        {
            MessageBox.Show(ex.ToString());
        }
    }
}
