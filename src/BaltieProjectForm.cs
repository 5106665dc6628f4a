/*
 * Sets up a Baltie scene in a Windows Forms window and plays one scripted animation. Main runs the
 * form. The Animation override creates four extra figures beside the form's own, resets every
 * figure to the origin facing 0, and runs the script. The script places the four figures five
 * units apart, shows them, recolors each to baltie8's color and moves it five steps in turn. It
 * then waits for a key.
 */
namespace BaltieProject
{
    using SGP;
    using SGP.Baltie;
    using SGP.XSpace;
    using SGP.XUtility;
    using System;
    using System.Drawing;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;

    public class BaltieProjectForm : BaltieForm
    {
        private Baltie baltie8;
        private Baltie baltie5;
        private Baltie baltie1;
        private Baltie baltie2;
        private Baltie baltie0;

        public BaltieProjectForm()
        {
            this.InitializeInstance();
        }

        [DebuggerHidden]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.DoEvents();
            Application.Run(new BaltieProjectForm());
        }

        [DebuggerHidden]
        protected override void Animation(IXThread thisThread)
        {
            // This must run before the reset loop, so that the four new figures are already in
            // BaltieSpace and get reset too.
            this.InitializeBalties();
            foreach (Baltie item in this.BaltieSpace.Balties)
            {
                item.SetPosition(0, 0, 0);
                item.Direction = 0f;
            }
            // When a debugger is attached, exceptions are left uncaught so the debugger stops
            // where they are thrown.
            if (Debugger.IsAttached)
            {
                this.MainAnimationThread();
            }
            else
            {
                try
                {
                    this.MainAnimationThread();
                }
                catch (ThreadAbortException)
                {
                }
                catch (XThreadAbortException)
                {
                }
                catch (Exception ex)
                {
                    // Only exceptions other than thread aborts reach this dialog; aborts end the
                    // script silently.
                    new XRtlExceptionDialog().ShowDialog(ex);
                }
            }
            // Waits for the other animation threads before the application is closed.
            XSpace.JoinAnimationThreads();
            Application.Exit();
        }

        [DebuggerHidden]
        private void InitializeInstance()
        {
            base.PrepareBaltieSprite();
            this.Text = "Vlastnosti Baltie - SGP Baltie 4 C#";
        }

        [DebuggerHidden]
        private void InitializeBalties()
        {
            // baltie0 reuses the figure the base form already owns instead of creating one.
            this.baltie0 = base.Baltie;
            this.baltie1 = new Baltie(Color.FromArgb(0xff, 0x24, 0));
            base.BaltieSpace.Add(this.baltie1);
            this.baltie2 = new Baltie(Color.FromArgb(0xff, 0xff, 0));
            base.BaltieSpace.Add(this.baltie2);
            this.baltie5 = new Baltie(Color.FromArgb(0xff, 0xff, 0xff));
            base.BaltieSpace.Add(this.baltie5);
            this.baltie8 = new Baltie(Color.FromArgb(0, 0xda, 0xff));
            base.BaltieSpace.Add(this.baltie8);
        }

        private void MainAnimationThread()
        {
            // The four start positions differ only in the first and third arguments, which take
            // the values 0 and 5.
            this.baltie8.SetPosition(0, 0, 0);
            this.baltie5.SetPosition(5, 0, 0);
            this.baltie1.SetPosition(5, 0, 5);
            this.baltie2.SetPosition(0, 0, 5);
            this.baltie2.Direction = 180f;
            this.baltie8.Direction = 90f;
            this.baltie1.Direction = -90f;
            this.baltie8.Show();
            this.baltie5.Show();
            this.baltie1.Show();
            this.baltie2.Show();
            this.baltie8.Go(5);
            // Figures move one at a time, each after taking baltie8's color, so all four end up in
            // the same color.
            this.baltie5.Color = this.baltie8.Color;
            this.baltie5.Go(5);
            this.baltie1.Color = this.baltie8.Color;
            this.baltie1.Go(5);
            this.baltie2.Color = this.baltie8.Color;
            this.baltie2.Go(5);
            ((XViewportInputPanel)this.Panel).WaitForKey();
        }
    }
}
