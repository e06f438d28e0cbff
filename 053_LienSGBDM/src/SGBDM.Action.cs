/*
 * Runs Travail inside a ProgressTraitment with a fresh ContexteFrontEnd that is disposed once
 * Travail returns, then passes the outcome to Termine on success or to Erreur on failure. The work
 * runs in the background on the parent's form only when that form is shown and Synchrone is false.
 */
using System;
using System.Windows.Forms;
using DesignProgress;
using TemplateObjet;

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>
        /// Même exécution que Action ; Erreur rend vrai quand elle a traité l'exception, sinon
        /// l'exception suit son cours.
        /// </summary>
        public static void Action(Control Parent, Action<ContexteFrontEnd> Travail, Action<Traitment> Termine, Func<Traitment, Exception, bool> Erreur, bool Synchrone = false)
        {
            ProgressTraitment t = new ProgressTraitment();
            t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                using (ContexteFrontEnd c = new ContexteFrontEnd(Source))
                    Travail(c);
            };
            // When Erreur is null, ExceptionHandled keeps the value it came with.
            t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null)
                {
                    if (Termine != null)
                        Termine(Source);
                }
                else if (Erreur != null)
                    ExceptionHandled = Erreur(Source, Error);
            };
            // A control that is not a form is resolved to its containing form. A null Parent falls
            // through to the synchronous Execute(null).
            Form f = Parent == null ? null : (Parent as Form ?? Parent.FindForm());
            if (!Synchrone && f != null && f.IsHandleCreated && f.Visible)
                t.BeginExecute(f);
            else
                t.Execute(null);
        }
    }
}
