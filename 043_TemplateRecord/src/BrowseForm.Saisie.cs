namespace TemplateRecord
{
    public partial class BrowseForm
    {
        /// <summary>Numéro interne de l'enregistrement ouvert (la référence).</summary>
        protected object _No_Interne
        {
            get { return _Reference; }
            set { _Reference = value; }
        }

        /// <summary>L'enregistrement a réussi (GetIfRecordValidated le rend).</summary>
        protected bool _EngOk
        {
            get { return _RecordValidated; }
            set { _RecordValidated = value; }
        }
    }
}
