/*
 * Sex and account-kind enumerations, with sex values labeled in French.
 */
using System.ComponentModel;

namespace RepCommon {
	public enum Sexe { 
		[Description ("Inconnu")] Inconnu,
		[Description ("Homme")] Homme,
		[Description ("Femme")]Femme,
		/// <summary>
		/// Mme shares Femme's underlying value, so the two compare equal.
		/// </summary>
		Mme = Femme
	}

	public enum TypeCompte {Famille,Membre,Rabais}
}
