using RepGestionSQL;

namespace LienSGBDM
{
    /// <summary>
    /// Lecture de la base sur les connexions du front end (SGBDM.ListeConnexions) : le résultat
    /// de la requête est passé à DatasTraitment puis à DatasReady, avec ce lecteur pour émetteur.
    /// </summary>
    public class SQLReader : SQLDirectReader
    {
        public delegate void DataTraitmentEventHandler(SQLReader Reader, SQLReaderResult SqlDataResult);
        public delegate void DataReadyEventHandler(SQLReader Reader, SQLReaderResult SqlDataResult);

        /// <summary>
        /// Reçoit le résultat de la requête.
        /// </summary>
        public new event DataTraitmentEventHandler DatasTraitment;

        /// <summary>
        /// Reçoit le résultat de la requête (après DatasTraitment).
        /// </summary>
        public event DataReadyEventHandler DatasReady;

        public SQLReader(string SQL) : base(SGBDM.ListeConnexions, SQL)
        {
            base.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                if (DatasTraitment != null) DatasTraitment(this, SqlDataResult);
                if (DatasReady != null) DatasReady(this, SqlDataResult);
            };
        }
    }
}
