using System.Net;

namespace sydaZo.PrestaShop
{
    /// <summary>
    /// HttpClient specialise pour PrestaShop
    /// </summary>
    /// <remarks>
    /// Cette classe permet d'afficher en cas d'erreur au dev les elements de la requete
    /// </remarks>
    public class PrestaShopHttpClient : NetworkLayer.Utilitaires.HttpClient
    {
        /// <summary>
        /// Donne l'URL de la derniere requete envoyée
        /// </summary>
        public string LastQuery { get { return this._LastQuery; } }
        /// <summary>
        /// Stays null until the first request has been initialised.
        /// </summary>
        private string _LastQuery = null;

        /// <summary>
        /// surcharge pour enregistrer l'url complete
        /// </summary>
        /// <param name="request">requete web</param>
        protected override void OnInitWebRequest(HttpWebRequest request)
        {
            // Saved before the base call, so the URL is kept even if the base step throws and can
            // be shown in the error.
            _LastQuery = request.RequestUri.ToString();
            base.OnInitWebRequest(request);
        }
    }
}
