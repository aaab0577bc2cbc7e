using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOSI_Redigering
{
    /// <summary>
    /// Hjelp for testene: en UI-tråd med meldingsløkke, klikk gjennom kontrollenes egne hendelser,
    /// og svar på modale dialoger slik en bruker ville gitt dem.
    /// </summary>
    static class Hjelp
    {
        const BindingFlags Alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly SynchronizationContext ui;

        /// <summary>
        /// Starts one STA thread with a message loop that lasts for the whole test run. Every test
        /// shares it, and the form searches see every open form, which is why tests must not run in
        /// parallel.
        /// </summary>
        static Hjelp()
        {
            //Monos X-inndatametode er ikke trådsikker, og programmet lager dialoger på flere tråder
            Environment.SetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE", "disabled");
            var klar = new ManualResetEventSlim();
            SynchronizationContext kontekst = null;
            var tråd = new Thread(() =>
            {
                kontekst = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(kontekst);
                klar.Set();
                // Running without a form keeps the loop alive until the process ends; IsBackground
                // lets the process exit while it still runs.
                Application.Run();
            });
            tråd.SetApartmentState(ApartmentState.STA);
            tråd.IsBackground = true;
            tråd.Start();
            // ui must not be read until the thread has created its context.
            klar.Wait();
            ui = kontekst;
        }

        /// <summary>Kjører koden på UI-tråden og venter på svaret.</summary>
        public static T Ui<T>(Func<T> kode)
        {
            T svar = default;
            Exception feil = null;
            // Send blocks until the code has run on the UI thread. The exception is caught there
            // and rethrown on the calling thread.
            ui.Send(_ => { try { svar = kode(); } catch (Exception e) { feil = e; } }, null);
            if (feil != null)
            {
                // Reflection wraps exceptions in TargetInvocationException, so the inner one is
                // passed on and the test sees the real message.
                throw new InvalidOperationException(Pakk(feil).Message, Pakk(feil));
            }
            return svar;
        }

        public static void Ui(Action kode) => Ui<object>(() => { kode(); return null; });

        /// <summary>Starter koden på UI-tråden uten å vente, for kode som åpner modale dialoger.</summary>
        public static Task<T> Start<T>(Func<T> kode)
        {
            var ferdig = new TaskCompletionSource<T>();
            // Post returns at once; the task completes when the code returns, e.g. after a modal
            // dialog it opened is closed.
            ui.Post(_ => { try { ferdig.SetResult(kode()); } catch (Exception e) { ferdig.SetException(Pakk(e)); } }, null);
            return ferdig.Task;
        }

        public static Task Start(Action kode) => Start<object>(() => { kode(); return null; });

        /// <summary>Venter på oppgaven, med en øvre grense så en hengende dialog ikke stopper hele kjøringen.</summary>
        public static void Vent(Task oppgave)
        {
            if (!oppgave.Wait(TimeSpan.FromSeconds(60)))
            {
                throw new TimeoutException("Oppgaven ble ikke ferdig");
            }
        }

        static Exception Pakk(Exception e) => e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;

        public static object Kall(object obj, string navn, params object[] arg)
        {
            // Takes the first method with the right name and parameter count. Argument types are
            // not checked, so overloads with equal count are ambiguous. NonPublic lets protected
            // handlers such as OnClick be called.
            MethodInfo m = obj.GetType().GetMethods(Alle).First(x => x.Name == navn && x.GetParameters().Length == arg.Length);
            return m.Invoke(obj, arg);
        }

        public static T Felt<T>(object obj, string navn) => (T)obj.GetType().GetField(navn, Alle).GetValue(obj);

        public static void SettFelt(object obj, string navn, object verdi) => obj.GetType().GetField(navn, Alle).SetValue(obj, verdi);

        /// <summary>Et museklikk på kontrollen, med Click og MouseClick som et ekte klikk gir.</summary>
        public static void Klikk(Control kontroll, int x = 1, int y = 1)
        {
            // The handlers run on the calling thread, not through the message loop.
            Kall(kontroll, "OnClick", EventArgs.Empty);
            Kall(kontroll, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>Venter til betingelsen er oppfylt, for arbeid som fullføres på en annen tråd.</summary>
        public static void VentPå(Func<bool> betingelse)
        {
            DateTime stopp = DateTime.Now.AddSeconds(30);
            while (!betingelse())
            {
                if (DateTime.Now > stopp)
                {
                    throw new TimeoutException("Betingelsen ble ikke oppfylt");
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>Venter til et skjema som passer er åpent og synlig.</summary>
        public static Form VentPåSkjema(Func<Form, bool> passer, string hva)
        {
            DateTime stopp = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < stopp)
            {
                //leses på UI-tråden: Form.ActiveForm spør X-serveren, og Xlib tåler ikke kall fra testtråden samtidig
                Form funnet = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && !f.IsDisposed && f.Visible && passer(f)));
                if (funnet != null)
                {
                    return funnet;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("Fant ikke " + hva);
        }

        /// <summary>Lukker dialoger som en feilet test har latt stå åpne, så neste test får et aktivt vindu.</summary>
        public static void LukkDialoger(Form unntatt)
        {
            foreach (Form f in Ui(() => Application.OpenForms.Cast<Form>().Where(f => f != unntatt && f.IsHandleCreated && !f.IsDisposed && f.Visible).ToArray()))
            {
                // BeginInvoke runs Close on each form's own thread without waiting, so a form
                // inside a modal loop does not block the test thread.
                f.BeginInvoke(new Action(f.Close));
            }
        }

        /// <summary>Kjører koden på skjemaets egen tråd uten å vente, så den kan åpne en ny modal dialog.</summary>
        public static void Svar(string tittel, Action<Form> kode)
        {
            Form f = VentPåSkjema(x => x.Text == tittel && Form.ActiveForm == x, tittel); //brukeren svarer i den aktive dialogen
            f.BeginInvoke(new Action(() => kode(f)));
        }

        /// <summary>Svarer på Monos fildialog ("Open" eller "Save As") med en full filsti.</summary>
        public static void VelgFil(string tittel, string sti)
        {
            Svar(tittel, f =>
            {
                // The exact-type check skips ComboBox subclasses, and the top-most remaining one
                // is taken as the file-name box.
                ComboBox navn = f.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First();
                navn.Text = sti;
                f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            });
        }

        /// <summary>Trykker en knapp i en meldingsboks og gir tilbake meldingen.</summary>
        public static string SvarMelding(string knapp)
        {
            Form f = VentPåSkjema(x => x.GetType().Name == "MessageBoxForm", "meldingsboks");
            // The text is read before the button is pressed, while the box is still open.
            string melding = Felt<string>(f, "msgbox_text");
            f.BeginInvoke(new Action(() => f.Controls.OfType<Button>().First(b => b.Text == knapp).PerformClick()));
            return melding;
        }
    }
}
