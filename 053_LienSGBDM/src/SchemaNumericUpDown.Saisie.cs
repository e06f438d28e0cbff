namespace LienSGBDM.UIs
{
    public partial class SchemaNumericUpDown
    {
        private int _SelectionStart;
        private int _SelectionLength;

        /// <summary>Début du texte sélectionné dans la zone.</summary>
        public int SelectionStart
        {
            get { return _SelectionStart; }
            set { _SelectionStart = value; Select(_SelectionStart, _SelectionLength); }
        }

        /// <summary>Longueur du texte sélectionné dans la zone.</summary>
        public int SelectionLength
        {
            get { return _SelectionLength; }
            set { _SelectionLength = value; Select(_SelectionStart, _SelectionLength); }
        }
    }
}
