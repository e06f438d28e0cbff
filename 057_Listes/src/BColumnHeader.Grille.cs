namespace Listes
{
    public partial class BColumnHeader
    {
        private string _Select;

        /// <summary>Champs SQL lus pour l'objet de la colonne (ChampSQL tant qu'il n'est pas donné).</summary>
        public string Select
        {
            get { return string.IsNullOrEmpty(_Select) ? ChampSQL : _Select; }
            set { _Select = value; }
        }
    }
}
