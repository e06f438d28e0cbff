/*
 * Holds the header data of a reception movement and loads it from the database. LoadDataEnteteRec
 * runs an SQLDirectReader whose raw-processing callback fills _EntMvts, either by Entmulti or by
 * header number. The callback then copies the first header's fields into this class's fields and
 * into the fields inherited from DatasContainer, and finally calls Invalidate.
 * OnComputeListeMagasins reports the store number of every header that was loaded.
 */
using System;
using System.Collections.Generic;
using DesignProgress;
using GestionBase.ClassWrite;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;

namespace Mouvements
{
    /// <summary>
    /// Marked obsolete. It fills protected fields of DatasContainer such as _CodeEnt,
    /// _No_Fournisseur and _DateMvt, and sets the entete type to RECEPTION.
    /// </summary>
    [Obsolete]
    internal class DatasRec : DatasContainer
    {
        /// <summary>
        /// Starts as an empty collection, so EntMvts returns an empty list rather than null before
        /// any load.
        /// </summary>
        private TEntMvts _EntMvts = new TEntMvts();
        /// <summary>
        /// Stays RECEPTION until a load replaces it with the first header's Flag_Type.
        /// </summary>
        private TypeMvt _Flag_TypeRec = TypeMvt.RECEPTION;
        private decimal _Frais;
        private string _No_Entcde = "";
        private string _No_Entech = "";
        private decimal _Parite;
        private string _Entmulti = "";

        public DatasRec()
        {
            _TypeEntete = MetierMvt.TypeRealMvt.RECEPTION;
        }

        public TEntMvts EntMvts
        {
            get { return _EntMvts; }
        }

        public string No_Entcde
        {
            get
            {
                return _No_Entcde;
            }
            set
            {
                _No_Entcde = value;
            }
        }
        public string No_Entech
        {
            get
            {
                return _No_Entech;
            }
            set
            {
                _No_Entech = value;
            }
        }

        public decimal Parite
        {
            get
            {
                return _Parite;
            }
            set
            {
                _Parite = value;
            }
        }

        public TypeMvt Flag_TypeRec
        {
            get
            {
                return _Flag_TypeRec;
            }
            set
            {
                _Flag_TypeRec = value;
            }
        }

        public decimal Frais
        {
            get
            {
                return _Frais;
            }
            set
            {
                _Frais = value;
            }
        }

        public String Entmulti
        {
            get
            {
                return _Entmulti;
            }
            set
            {
                _Entmulti = value;
            }
        }


        /// <summary>
        /// Adds one store number per loaded header to the caller's list, duplicates included.
        /// Nothing is added when _EntMvts is null.
        /// </summary>
        protected override void OnComputeListeMagasins(List<string> NoMagasins)
        {
            if (_EntMvts != null)
            {
                foreach (TEntMvt ent in _EntMvts)
                {
                    NoMagasins.Add(ent.No_Magasin);
                }
            }
        }

        public void LoadDataEnteteRec(Traitment LoadingTraitment, string Reference, bool UseMulti)
        {
            SQLDirectReader reader = new SQLDirectReader(SGBDM.ListeConnexions);
            reader.ContextData = LoadingTraitment.ContextData;
            reader.RawTraitement += readLoadDataEnteteRec_RawTraitement;
            // The callback reads this two-element array, reference first and then the UseMulti
            // flag, so the order must stay as it is.
            reader.ContextData = new object[] {Reference, UseMulti};
            reader.Execute(LoadingTraitment);
            // Hands the reader's returned context back to the caller's traitement once Execute has
            // finished.
            LoadingTraitment.ContextReturnData = reader.ContextReturnData;
        }

        /// <summary>
        /// UseMulti chooses between loading by Entmulti and by header number. When no header comes
        /// back, EntMvts is left empty and the other fields keep their values.
        /// </summary>
        private void readLoadDataEnteteRec_RawTraitement(SQLDirectReader Reader)
        {
            object[] args = (object[]) Reader.ContextData;
            string reference = Convert.ToString(args[0]);
            if (Convert.ToBoolean(args[1]))
            {
                _EntMvts = TEntMvts.CreateOnEntMulti(reference, Reader);
            }
            else
            {
                _EntMvts = TEntMvts.CreateOnNo_EntMvt(reference, Reader);
            }
            // On an empty result Invalidate is not called either.
            if (_EntMvts.Count == 0) return;
            _No_Collection = _EntMvts[0].No_Collection;
            // "%nil%" is handled like null. The header value is copied only when it is neither, so
            // otherwise the current field value survives.
            if (EntMvts[0].Code_Ent != null && EntMvts[0].Code_Ent != "%nil%")
            {
                _CodeEnt = EntMvts[0].Code_Ent;
            }
            if (_EntMvts[0].No_Fournisseur != null && EntMvts[0].No_Fournisseur != "%nil%")
            {
                _No_Fournisseur = _EntMvts[0].No_Fournisseur;
            }
            if (_EntMvts[0].No_Double_Monnaie != null && EntMvts[0].No_Double_Monnaie != "%nil%")
            {
                _No_Double_Monnaie = _EntMvts[0].No_Double_Monnaie;
            }
            if (_EntMvts[0].No_Entcde != null && EntMvts[0].No_Entcde != "%nil%")
            {
                _No_Entcde = _EntMvts[0].No_Entcde;
            }
            if (_EntMvts[0].No_Entech != null && EntMvts[0].No_Entech != "%nil%")
            {
                _No_Entech = _EntMvts[0].No_Entech;
            }
            if (_EntMvts[0].Entmulti != null && EntMvts[0].Entmulti != "%nil%")
            {
                _Entmulti = _EntMvts[0].Entmulti;
            }

            // These fields are copied unconditionally and only from the first header, even when
            // loading by Entmulti returns several headers.
            _Flag_TypeRec = _EntMvts[0].Flag_Type;
            _Libelle = _EntMvts[0].Libelle;
            _CoefPA = _EntMvts[0].Coef_Pa;
            _DateMvt = _EntMvts[0].Date_Ent;
            _Frais = _EntMvts[0].Frais;
            _Parite = _EntMvts[0].Parite;
            _FlagMAJ = _EntMvts[0].MAJ;
            // Unlike the other string fields, this one is overwritten unconditionally. A null or
            // empty value becomes the "%nil%" marker, so after a load it is never null or empty.
            _No_Double_Monnaie = _EntMvts[0].No_Double_Monnaie;
            if (_No_Double_Monnaie == null || _No_Double_Monnaie == "")
            {
                _No_Double_Monnaie = "%nil%";
            }
            // Reached only when at least one header was loaded.
            Invalidate();
        }
    }
}
