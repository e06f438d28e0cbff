namespace AvForm
{
    public partial class VForm
    {
        private bool _AutoVisible = true;

        /// <summary>
        /// Faux : la fenêtre s'ouvre sans se montrer (transparente, hors de la barre des tâches) ;
        /// ses événements (Shown ...) ont lieu comme pour une fenêtre visible.
        /// </summary>
        public bool AutoVisible
        {
            get { return _AutoVisible; }
            set
            {
                _AutoVisible = value;
                Opacity = value ? 1.0 : 0.0;
                ShowInTaskbar = value;
            }
        }
    }
}
