namespace sydaZo.Parametrage
{
    /// <summary>
    /// Genre d'un transporteur (si_transporteur.type_transporteur) : saisi à la main, ou joint par
    /// le service web que décrit sa configuration (webservicecfg).
    /// </summary>
    public enum TypeTransporteur
    {
        Manuel = 0,
        WebService = 1
    }
}
