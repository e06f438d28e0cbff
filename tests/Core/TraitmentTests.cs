using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DesignProgress;
using TemplateObjet;
using Xunit;

namespace Tests.Core
{
    public class TraitmentTests
    {
        /// <summary>
        /// A background job started from a form: it reports its steps through ProgressStats while
        /// a progress window is shown, then fails; TraitmentComplete gets the error on the form's
        /// thread and marks it handled.
        /// </summary>
        [Fact]
        public void BackgroundJobReportsProgressAndHandsItsErrorToComplete()
        {
            using (Form form = new Form())
            {
                form.Show();
                ProgressTraitment t = new ProgressTraitment(null);
                List<int> progression = new List<int>();
                t.Stats.ChangeGeneralProgression += delegate (ProgressStats s, int p) { lock (progression) progression.Add(p); };
                int s1 = t.Stats.AddStep(new ProgressStep("Lecture", "Lecture des lignes", false));
                int s2 = t.Stats.AddStep(new ProgressStep("Ecriture", "Ecriture des lignes", true));
                int uiThread = Thread.CurrentThread.ManagedThreadId;
                int procThread = 0, completeThread = 0;
                Exception recue = null;
                bool fini = false;
                bool fenetre = false;

                t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
                {
                    procThread = Thread.CurrentThread.ManagedThreadId;
                    Stats.ChangeToStep(s1, 4);
                    for (int i = 0; i < 4; i++) Stats.CurrentNbMade++;
                    Stats.ChangeToStep(s2, 2);
                    Stats.CurrentNbMade++;
                    Source.ContextReturnData = "partiel";
                    throw new InvalidOperationException("écriture impossible");
                };
                t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    completeThread = Thread.CurrentThread.ManagedThreadId;
                    recue = Error;
                    ExceptionHandled = true;
                    fini = true;
                };
                t.BeginExecute(form, "contexte");
                foreach (Form f in Application.OpenForms) if (f.Owner == form) fenetre = true;
                DateTime limite = DateTime.Now.AddSeconds(20);
                while (!fini && DateTime.Now < limite)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                Assert.True(fini);
                Assert.True(fenetre);
                Assert.NotEqual(uiThread, procThread);
                Assert.Equal(uiThread, completeThread);
                Assert.IsType<InvalidOperationException>(recue);
                Assert.Equal(ProgressStats.TEndResult.Erreur, t.Result);
                Assert.Equal("contexte", t.ContextDatas[0]);
                Assert.Equal("partiel", t.ContextReturnData);
                Assert.Equal(new[] { 0, 12, 25, 37, 50, 50, 75 }, progression.ToArray());
                Assert.True(t.CanUserCancel);
            }
        }

        /// <summary>
        /// A reader run with Execute inside a job shares the job's progress; its unhandled error
        /// goes up to the job's TraitmentComplete.
        /// </summary>
        [Fact]
        public void NestedExecuteSharesStatsAndRaisesItsErrorToTheParent()
        {
            ProgressTraitment parent = new ProgressTraitment(null);
            Exception recue = null;
            ProgressStats vue = null;
            parent.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
            {
                Traitment lecture = new Traitment();
                lecture.TraitmentProc += delegate (Traitment s, ProgressStats st) { vue = st; throw new FormatException("ligne 3"); };
                lecture.Execute(Source);
            };
            parent.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                recue = Error;
                ExceptionHandled = true;
            };
            parent.Execute(null);
            Assert.Same(parent.Stats, vue);
            Assert.IsType<FormatException>(recue);
        }

        /// <summary>A cancel request stops the job at its next CancelCheck, also inside a nested reader.</summary>
        [Fact]
        public void CancelStopsAtTheNextCancelCheck()
        {
            ProgressTraitment t = new ProgressTraitment(null);
            int faits = 0;
            ManualResetEvent fin = new ManualResetEvent(false);
            Exception recue = null;
            t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
            {
                for (int i = 0; i < 1000; i++)
                {
                    if (i == 5) Source.Cancel();
                    Traitment lecture = new Traitment();
                    lecture.TraitmentProc += delegate (Traitment s, ProgressStats st) { s.CancelCheck(); faits++; };
                    lecture.Execute(Source);
                }
            };
            t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                recue = Error;
                ExceptionHandled = true;
                fin.Set();
            };
            t.BeginExecute(null);
            Assert.True(fin.WaitOne(10000));
            Assert.Equal(5, faits);
            Assert.IsType<CancelException>(recue);
            Assert.Equal(ProgressStats.TEndResult.Annule, t.Result);
        }

        /// <summary>Execute without a handler that takes the error lets it out to the caller.</summary>
        [Fact]
        public void UnhandledErrorLeavesExecute()
        {
            Traitment t = new Traitment();
            t.TraitmentProc += delegate (Traitment s, ProgressStats st) { throw new ArgumentException("x"); };
            Assert.Throws<ArgumentException>(() => t.Execute(null));
        }
    }
}
