using System;

namespace AvForm
{
    public partial class VForm
    {
        /// <summary>Levé quand l'entrée de plug-in qui ouvre la fenêtre lui passe ses paramètres (ParamPlug).</summary>
        public event EventHandler EvPlugIn;

        /// <summary>Paramètres passés par l'entrée de plug-in (liste de sélection : { TypeParam, filtre }).</summary>
        public object ParamPlug { get; set; }

        /// <summary>Faux : la position de la fenêtre n'est ni relue ni gardée.</summary>
        public bool SauvePos { get; set; } = true;

        /// <summary>Donne à la fenêtre les paramètres de son entrée de plug-in et lève EvPlugIn.</summary>
        public void RunPlugIn(object Param)
        {
            ParamPlug = Param;
            if (EvPlugIn != null) EvPlugIn(this, EventArgs.Empty);
        }
    }
}
