using System;
using System.Text;
using IOLicence;
using logger;

namespace RepMetier.MsgLog
{
    /// <summary>
    /// Message de journal d'une action soumise à un droit : l'utilisateur, le droit et son profil,
    /// puis ce qu'ajoutent les sous-classes (GenerationString).
    /// </summary>
    public class UMsgLogCSTRights
    {
        public string Username = "";
        public CSTRights Droit;
        public string No_Profil = "";

        protected StringBuilder _Log = new StringBuilder();

        public UMsgLogCSTRights()
        {
        }

        public UMsgLogCSTRights(string Username, CSTRights Droit, string No_Profil)
        {
            this.Username = Username ?? "";
            this.Droit = Droit;
            this.No_Profil = No_Profil ?? "";
        }

        /// <summary>
        /// Compose le message dans _Log.
        /// </summary>
        protected virtual void GenerationString()
        {
            _Log.Append(Username);
            _Log.Append(" ");
            _Log.Append(Droit);
            _Log.Append(" ");
            _Log.Append(No_Profil);
        }

        /// <summary>
        /// Ecrit le message dans le journal, sous le nom donné (celui de la classe par défaut).
        /// </summary>
        public virtual void InsertLog(ULog ULog, string Name = null)
        {
            ULog.Info("{0} : {1}", Name ?? GetType().Name, ToString());
        }

        public override string ToString()
        {
            _Log = new StringBuilder();
            GenerationString();
            return _Log.ToString();
        }
    }
}
