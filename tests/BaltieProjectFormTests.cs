/*
 * Shows the form with one simulated key press, lets Application.Run return, then checks where
 * robots 1 to 4 ended and their colour.
 */
namespace BaltieProject.Tests
{
    using SGP.Baltie;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    public class BaltieProjectFormTests
    {
        [Fact]
        public void EachRobotWalksToTheNextCornerInCyanAndAKeyEndsTheProgram()
        {
            BaltieProjectForm form = new BaltieProjectForm();
            MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
            // OnKeyDown is protected, so reflection calls it; the stub's AutoResetEvent keeps the
            // press until WaitForKey takes it.
            form.Shown += (sender, e) => onKeyDown.Invoke(form.Panel, new object[] { new KeyEventArgs(Keys.Space) });
            Application.Run(form);
            // X,Z pairs: Balties[1] at (0,5), Balties[4] at (5,0).
            int[] corners = { 0, 5, 0, 0, 5, 5, 5, 0 };
            for (int i = 0; i < 4; i++)
            {
                Baltie baltie = form.BaltieSpace.Balties[i + 1];
                Assert.Equal(new[] { corners[i * 2], corners[(i * 2) + 1] }, new[] { baltie.X, baltie.Z });
                Assert.Equal(Color.FromArgb(0, 0xda, 0xff), baltie.Color);
            }
        }
    }
}
