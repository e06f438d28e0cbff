namespace Mouvements.Mvt
{
	partial class SaisieMvt
    {
    }
}
