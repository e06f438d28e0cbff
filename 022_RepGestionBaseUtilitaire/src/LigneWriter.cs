/*
 * Represents one log detail line (its text, level, message kind, reference and time) and turns it
 * into CSV rows. When a message kind is set, the text is read as serialized XML and the rendering
 * is handed to the loaded message object. When no kind is set, or the XML cannot be loaded or
 * rendered, a single plain "T" row is built from the text itself.
 */
using System;
using System.Collections.Generic;
using RepGestionBase.Utilitaire.MessageLog;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// OBSOLETE
    /// </summary>
    [Obsolete]
    public class LigneWriter : IMsgHtml
    {
        #region Variables
        public Typeligne Typeligne;
        public long RefSolution;
        public TypeMessage TypeMessage;
        /// <summary>
        /// Stays at MinValue only with the parameterless constructor. The two text constructors
        /// stamp the current UTC time, and the full constructor takes the given time as is.
        /// </summary>
        public DateTime DateTime = DateTime.MinValue;
        public string Donnees = "";
        #endregion

        #region Construteurs

        public LigneWriter()
        {
        }

        public LigneWriter(string Donnees)
        {
            this.Donnees = Donnees;
            DateTime = DateTime.UtcNow;
        }

        public LigneWriter(string Donnees, Typeligne Typeligne)
        {
            this.Donnees = Donnees;
            this.Typeligne = Typeligne;
            DateTime = DateTime.UtcNow;
        }

        public LigneWriter(string Donnees, Typeligne Typeligne, DateTime DateTime, long RefSolution, TypeMessage TypeMessage)
        {
            this.Donnees = Donnees;
            this.Typeligne = Typeligne;
            this.DateTime = DateTime;
            this.RefSolution = RefSolution;
            this.TypeMessage = TypeMessage;
        }

        #endregion

        #region Fonctions

        public List<string> ToStringForCSV(IParamsValues UserParams, string entete)
        {
            // The default message kind means plain text. The row is "T;", then the local date and
            // time, then the first character of the level's enum name, then the prefix and the
            // text with its bold open and close tags removed.
            if (TypeMessage == default(TypeMessage))
            {
                return new List<string>
                {
                    String.Format("T;{0:yyyyMMdd} {0:T};{1};", DateTime.ToLocalTime(), Typeligne.ToString()[0]) + entete + Donnees.Replace("<b>", "").Replace("</b>", "")
                };
            }
            try
            {
                return SerializableXml<MsgSerialliseur>.LoadFromXML(Donnees).ToStringForCSV(UserParams, DateTime, Typeligne, entete);
            }
            catch
            {
                // Any exception while loading or rendering the XML falls back to the same plain
                // row, so a malformed message still yields exactly one row.
                return new List<string>
                {
                    String.Format("T;{0:yyyyMMdd} {0:T};{1};", DateTime.ToLocalTime(), Typeligne.ToString()[0]) + entete + Donnees.Replace("<b>", "").Replace("</b>", "")
                };
            }
        }

        #endregion
    }
}
