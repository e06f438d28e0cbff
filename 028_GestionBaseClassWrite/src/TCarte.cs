using System;
using RepCommon;
using RepGestionBase.Replication;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Cartes d'un membre.
    /// </summary>
    public class TCartes : TClassWrites<TCarte>
    {
    }

    /// <summary>
    /// Carte d'un membre, écrite avec lui.
    /// </summary>
    public class TCarte : LCarte
    {
        /// <summary>
        /// Une carte nouvelle, émise aujourd'hui, avec un code barre de membre à calculer.
        /// </summary>
        public static TCarte CreateCarte()
        {
            TCarte carte = new TCarte();
            carte.Date_Emit = DateTime.Today;
            carte.CodeCartes.Add(new TCodeCarte());
            return carte;
        }
    }
}
