/*
 * Checks that InvokeFromThread runs work on the thread that owns a form, both before any message
 * loop runs and from a worker thread while Application.Run is pumping messages. It also checks
 * that ShowErrorBox returns the clicked result and shows the expected caption. The box blocks the
 * thread that shows it, so a Forms timer on that same thread finds the box and clicks its only
 * button.
 */
namespace MivaDor.Extensions.Tests {
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// Tests of the Windows Forms calls of <see cref="Ext"/>, in real windows under Xvfb.
    /// </summary>
    public class FormsTests {
        [Fact]
        public void InvokeFromThreadRunsOnTheFormsThread() {
            var formThread = Thread.CurrentThread.ManagedThreadId;
            int fromWorker = 0, actionThread = 0, ownThread = 0;
            using(var form = new Form()) {
                // On the form's own thread, before Run, the delegate has to run inline, because no
                // message loop exists yet.
                form.InvokeFromThread(() => { ownThread = Thread.CurrentThread.ManagedThreadId; });
                Assert.Equal(formThread, form.InvokeFromThread(() => Thread.CurrentThread.ManagedThreadId));
                // The worker starts from Shown so that the message loop is already running when it
                // calls back. Its last call closes the form, which ends Application.Run.
                form.Shown += (sender, args) => new Thread(() => {
                    fromWorker = form.InvokeFromThread(() => Thread.CurrentThread.ManagedThreadId);
                    form.InvokeFromThread(() => {
                        actionThread = Thread.CurrentThread.ManagedThreadId;
                        form.Close();
                    });
                }).Start();
                Application.Run(form);
            }

            Assert.Equal(formThread, ownThread);
            Assert.Equal(formThread, fromWorker);
            Assert.Equal(formThread, actionThread);
        }

        [Fact]
        public void ShowErrorBoxIsAnswered() {
            Assert.Equal(Tuple.Create(DialogResult.OK, "Error"), Answer(() => Ext.ShowErrorBox("Something failed")));
            Assert.Equal(Tuple.Create(DialogResult.OK, "Oops"), Answer(() => Ext.ShowErrorBox("Something failed", "Oops")));
        }

        /// <summary>
        /// Shows a box, clicks its button from a timer, and returns what the box returned with the box's caption.
        /// </summary>
        private static Tuple<DialogResult, String> Answer(Func<DialogResult> show) {
            String caption = null;
            // This timer ticks through the thread's message loop, which keeps running while the
            // box is open, so the tick fires while show() is still blocked.
            using(var timer = new System.Windows.Forms.Timer { Interval = 100 }) {
                timer.Tick += (sender, args) => {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault();
                    if(box != null) {
                        // The timer is stopped before clicking so that a later tick cannot click
                        // again.
                        timer.Stop();
                        caption = box.Text;
                        box.Controls.OfType<Button>().Single().PerformClick();
                    }
                };
                timer.Start();
                // Arguments are evaluated left to right, so caption is read only after show() has
                // returned, by which time the tick has set it.
                return Tuple.Create(show(), caption);
            }
        }
    } // END class
} // END namespace
